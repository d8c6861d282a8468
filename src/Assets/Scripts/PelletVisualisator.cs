/*
 * Tracks whether a player carries a pellet. Touching a Pellet-tagged trigger picks one up, and
 * entering YourZone drops it as a new pellet under `pelletHolder`. The carried state is mirrored
 * in a visual object and in PlayerManager.
 */
using UnityEngine;

public class PelletVisualisator : MonoBehaviour
{
    public bool isHolding;
    public GameObject pelletVisual;
    public Transform pelletHolder;
    public PlayerManager pm;

    public GameObject newPellet;
    public AudioSource audioSrc;
    public AudioClip collectSound;
    // Start is called before the first frame update
    void Start()
    {
        pelletVisual.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Pellet")
        {
            // While holding, a touched pellet is left in place with no sound, so the player
            // carries at most one.
            if (!isHolding)
            {
                audioSrc.pitch = Random.Range(1.1f, 1.3f);
                audioSrc.PlayOneShot(collectSound);
                Destroy(other.gameObject);
            }
            pm.isHoldingPellet = true;
            isHolding = true;
            pelletVisual.SetActive(true);
        }

        if (other.tag == "YourZone")
        {
            if (isHolding)
            {
                audioSrc.pitch = Random.Range(0.7f, 0.9f);
                audioSrc.PlayOneShot(collectSound);

                // The pellet is recreated, not moved, because the touched one was destroyed on
                // pickup.
                Instantiate(newPellet, this.gameObject.transform.position,
                Quaternion.Euler(-90, 0, 0), pelletHolder);
            }
            // Entering the zone empty-handed also runs these lines, leaving the state already
            // cleared.
            pm.isHoldingPellet = false;
            isHolding = false;
            pelletVisual.SetActive(false);
        }
    }
}
