/*
 * Counts the pellets under a holder each frame and reacts once, the first time the count equals
 * `toCollectAmount`. It then plays a sound and turns one set of objects off and another on. After
 * that, `switcheroo` stays true and Update does nothing more.
 */
using UnityEngine;

public class ActivateAfterCollected : MonoBehaviour
{
    public int toCollectAmount;
    private int currentAmount;
    public Transform pelletHolder;
    private bool switcheroo;
    public GameObject[] gameObjectsToDeactivate;
    public GameObject[] gameObjectsToActivate;

    private AudioSource audioSrc;
    public AudioClip clip;
    void Start()
    {
        audioSrc = GameObject.FindGameObjectWithTag("SFX").GetComponent<AudioSource>();
    }

    void Update()
    {
        if (!switcheroo)
        {
            // GetComponentsInChildren also returns the holder's own Transform, so subtracting one
            // counts only its descendants. For example, a holder with 3 pellets returns 4, giving
            // 3.
            currentAmount = pelletHolder.GetComponentsInChildren<Transform>().Length - 1;

            if (currentAmount == toCollectAmount)
            {
                switcheroo = true;
                audioSrc.PlayOneShot(clip);
                for (int i = 0; i < gameObjectsToDeactivate.Length; i++)
                {
                    gameObjectsToDeactivate[i].SetActive(false);
                }

                for (int i = 0; i < gameObjectsToActivate.Length; i++)
                {
                    gameObjectsToActivate[i].SetActive(true);
                }
            }
        }
    }
}
