/*
 * Runs one open/close cycle that the SingleEye components under it read each frame. The cycle
 * moves from an anticipation phase with `openingEyes` set, to `eyesOpen` for `openEyeTime`, to
 * closed for `closedEyeTime`, and back to anticipation. Outside the tutorial it looks up Health
 * and Countdown and freezes once game over is reported. HurtPlayer passes damage from an eye on to
 * Health.
 */
using UnityEngine;


public class EyeManager : MonoBehaviour
{
    public float eyeOpeningAnticipation = 3f;
    public float openEyeTime = 10f;
    public float closedEyeTime = 3f;
    public bool eyesOpen;
    public bool openingEyes;

    /// <summary>
    /// True during the open phase of the interval and false during the closed phase.
    /// </summary>
    private bool switchState;
    public GameObject[] eyes;

    private float currentOpeningTime = 0;
    private float currentIntervalTime = 0;

    private Health healthManager;
    private Countdown countdown;
    public bool isTutorial;

    
    void Start()
    {
        if (!isTutorial)
        {
            healthManager = FindObjectOfType<Health>().GetComponent<Health>();
            countdown = FindObjectOfType<Countdown>().GetComponent<Countdown>();
        }
        switchState = true;
        openingEyes = true;
        eyesOpen = false;
        currentOpeningTime = eyeOpeningAnticipation;
        // With the defaults 3, 10 and 3, the eyes wait 3 s, stay open 10 s and stay closed 3 s, so
        // one full cycle takes 16 s.
        currentIntervalTime = openEyeTime;
    }

    void Update()
    {
        if (!isTutorial && countdown.gameOver)
        {
            return;
        }
        // The anticipation timer only counts while it is non-negative. Once it drops below zero it
        // stays there until the closed phase rearms it, which keeps the interval phases running.
        if (currentOpeningTime >= 0)
        {
            currentOpeningTime -= Time.deltaTime;
        }

        if ( currentOpeningTime < 0)
        {
            if (switchState)
            {

                currentIntervalTime -= Time.deltaTime;
                openingEyes = false;
                eyesOpen = true;
                if (currentIntervalTime < 0)
                {
                    currentIntervalTime = closedEyeTime;
                    switchState = false;
                } 
            }
            else if (!switchState)
            {
                currentIntervalTime -= Time.deltaTime;
   
                // `openingEyes` stays false through this phase and is only set again when
                // anticipation restarts.
                eyesOpen = false;
                if (currentIntervalTime < 0)
                {
                    currentOpeningTime = eyeOpeningAnticipation;
                    currentIntervalTime = openEyeTime;
                    openingEyes = true;
                    switchState = true;
                }
            }
        }
    }

    /// <summary>
    /// Health drains per call, so eyes call this every frame the damage should apply.
    /// </summary>
    public void HurtPlayer()
    {
        healthManager.CheckIfIsHurting(true);
    }
}
