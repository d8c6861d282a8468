/*
 * Destroys each Pellet-tagged object whose collider enters this trigger.
 */
using UnityEngine;

public class DeletePelletsOnCollision : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Pellet")
        {
            Debug.Log("Deleted");
            Destroy(other.gameObject);
        }
    }
}
