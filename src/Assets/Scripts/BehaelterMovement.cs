/*
 * On start, spawns a random number of pellets under `pelletHolder`. It then slides `movingObject`
 * along its local negative x axis each physics step until `lifetime` runs out, when this object
 * destroys itself. Movement and the lifetime clock pause while the Countdown reports game over.
 */
using UnityEngine;

public class BehaelterMovement : MonoBehaviour
{
    public int maxAmount = 5;
    public int pelletAmounts;
    public Transform pelletHolder;
    public GameObject pellet;
    public GameObject movingObject;
    public float speed = 2.0f;
    public float lifetime = 7.0f;
    private bool gameOver;
    private Countdown countdownScr;
    void Start()
    {
        countdownScr = FindObjectOfType<Countdown>().GetComponent<Countdown>();
        // Integer Random.Range excludes its maximum, so with `maxAmount` 5 this yields 0 to 4
        // pellets.
        pelletAmounts = Random.Range(0, maxAmount);
        for (int i = 1; i <= pelletAmounts; i++)
        {
            Instantiate(pellet, pelletHolder.position + new Vector3(i, 0, (Random.Range(-1.0f, 1.0f))),
                Quaternion.Euler(-90, 0, 0), pelletHolder);
        }

    }

    void FixedUpdate()
    {
        gameOver = countdownScr.gameOver;
        if (!gameOver)
        {
            movingObject.transform.Translate(-speed * Time.deltaTime, 0, 0);
            lifetime -= Time.deltaTime;
            if (lifetime <= 0f)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
