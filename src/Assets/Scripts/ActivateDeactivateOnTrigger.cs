/*
 * Fires when a Player-tagged collider enters this trigger. It plays a clip through the SFX-tagged
 * audio source, deactivates one list of objects and activates another. It then disables its own
 * BoxCollider so that box raises no further trigger events.
 */
using UnityEngine;

public class ActivateDeactivateOnTrigger : MonoBehaviour
{
    public GameObject[] gameObjectsToDeactivate;
    public GameObject[] gameObjectsToActivate;

    private AudioSource soundPlayer;
    public AudioClip clip;
    private BoxCollider boCol;
    // Start is called before the first frame update
    void Start()
    {
        soundPlayer = GameObject.FindGameObjectWithTag("SFX").GetComponent<AudioSource>();
        boCol = GetComponent<BoxCollider>();
    }
    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            // The pitch is set on the shared source itself and stays at that value after this
            // call.
            soundPlayer.pitch = Random.Range(0.6f, 1.2f);
            soundPlayer.PlayOneShot(clip);

            for (int i = 0; i < gameObjectsToDeactivate.Length; i++)
            {
                gameObjectsToDeactivate[i].SetActive(false);
            }

            for (int i = 0; i < gameObjectsToActivate.Length; i++)
            {
                gameObjectsToActivate[i].SetActive(true);
            }

            boCol.enabled = false;
        }
    }
}
