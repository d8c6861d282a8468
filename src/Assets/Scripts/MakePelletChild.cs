/*
 * Parents Pellet-tagged objects to this object while they are inside its trigger, so they move
 * with it. When they leave, they are handed back to `pelletHolder`.
 */
using UnityEngine;

public class MakePelletChild : MonoBehaviour
{
    public Transform pelletHolder;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Pellet")
        {
            other.gameObject.transform.parent = this.gameObject.transform;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Pellet")
        {
            other.gameObject.transform.parent = pelletHolder;
        }
    }
}
