/*
 * Creates a new pellet, rotated -90 degrees about x, where a PlayerNeedle-tagged collider enters
 * this trigger.
 */
using UnityEngine;

public class DropPellet : MonoBehaviour
{
    public GameObject newPellet;
    public ContactPoint[] contacts;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PlayerNeedle")
        {
            Instantiate(newPellet, other.gameObject.transform.position,
                Quaternion.Euler(-90, 0, 0));

        }

    }
}
