/*
 * Destroys this object when a Player-tagged collider enters, but only while the PlayerManager
 * found at start holds no pellet.
 */
using UnityEngine;

public class PelletKiller : MonoBehaviour
{
    PlayerManager pm;
    void Start()
    {
        pm = FindObjectOfType<PlayerManager>().GetComponent<PlayerManager>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && pm.isHoldingPellet == false)
        {
            Debug.Log("killed Pellet"); 
            Destroy(this.gameObject);
        }
    }
}
