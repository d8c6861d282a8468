/*
 * Holds the player's health, shows it on a slider and drains it on each CheckIfIsHurting(true)
 * call. When health reaches zero, Update sets `gameOver` on the Countdown on the same object. A
 * hurt clip plays whenever the audio source is idle, and each play lowers the pitch by 0.1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Health : MonoBehaviour
{ 
    public float health;
    private Countdown countdown;
    public float subtractionAmount;
    public bool isHurting;
    public Slider healthBar;

    public float startPitch = 1.0f;
    private AudioSource audioSrc;
    public AudioClip clip;

    // Start is called before the first frame update
    void Start()
    {
        countdown = GetComponent<Countdown>();
        healthBar.maxValue = health;
        healthBar.value = health;
        audioSrc = GetComponent<AudioSource>();
        audioSrc.pitch = startPitch;
    }

    // Update is called once per frame
    void Update()
    {
        if(health <= 0)
        {
            countdown.gameOver = true;
        }
    }

    public void CheckIfIsHurting(bool yes)
    {

        if (yes)
        {

            isHurting = true;
            if (health > 0)
            {
                // Each call removes frame time × 0.1 × `subtractionAmount`. With
                // `subtractionAmount` 10 and one call per frame, that is 1 health per second. The
                // final step can take health slightly below zero.
                health -= Time.deltaTime * 0.1f * subtractionAmount;
                healthBar.value = health;
            }

            Debug.Log("playing");
            if (!audioSrc.isPlaying && health > 0)
            {

                audioSrc.PlayOneShot(clip);
                // Pitch only resets in Start, so it keeps dropping with each clip played.
                audioSrc.pitch -= 0.1f;
            }

        }
        else
        {
            Debug.Log("notplaying");
        }
    }
}
