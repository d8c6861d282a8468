/*
 * When a collider tagged Pellet leaves this trigger, its object is reparented under
 * temporaryParent.
 */
using UnityEngine;

public class ResetPelletParent : MonoBehaviour
{
    public Transform temporaryParent;
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Pellet")
        {
            other.gameObject.transform.parent = temporaryParent;
        }
    }
}
