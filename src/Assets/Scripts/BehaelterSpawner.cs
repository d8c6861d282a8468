/*
 * Creates `objectToSpawn` once at start and then every `spawnIntervall` seconds at this object's
 * position and rotation. The timer is held while the Countdown reports game over.
 */
using UnityEngine;

public class BehaelterSpawner : MonoBehaviour
{
    public float spawnIntervall = 3f;
    public float currentTime;
    public GameObject objectToSpawn;
    private bool gameOver;
    private Countdown countdownScr;
    // Start is called before the first frame update
    void Start()
    {
        countdownScr = FindObjectOfType<Countdown>().GetComponent<Countdown>();
        currentTime = spawnIntervall;

        // This first copy is parented to the spawner, while the timed copies in Update are created
        // without a parent.
        Instantiate(objectToSpawn, this.transform.position, this.transform.rotation, gameObject.transform);
    }

    // Update is called once per frame
    void Update()
    {
        gameOver = countdownScr.gameOver;
        if (!gameOver)
        {
            currentTime -= Time.deltaTime;
            if (currentTime <= 0f)
            {
                Instantiate(objectToSpawn, this.transform.position, this.transform.rotation);
                // Resetting to the full interval, rather than adding it, drops any time by which
                // the frame overshot zero.
                currentTime = spawnIntervall;
            }
        }
    }
}
