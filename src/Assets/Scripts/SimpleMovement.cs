/*
 * Moves the player with a CharacterController from the Horizontal and Vertical axes, scaled by
 * `moveSpeed` per second. It turns `playerModel` toward the input direction by at most `step`
 * degrees per frame. Movement stops on game over; with `noCountdown` set, no Countdown is looked
 * up and movement always runs.
 */
using UnityEngine;

public class SimpleMovement : MonoBehaviour
{
    public float moveSpeed = 1.0f;
    public float step = 1.0F;

    public Transform playerModel, lookPivot;
    private float x;
    private float z;
    private Rigidbody rb;
    private CharacterController character;
    private Countdown countdownScr;
    private bool gameOver;

    public bool noCountdown;
    // Start is called before the first frame update
    void Start()
    {
        if (!noCountdown)
        {
            countdownScr = FindObjectOfType<Countdown>().GetComponent<Countdown>();
        }


        rb = GetComponent<Rigidbody>();
        character = GetComponent<CharacterController>();

    }

    // Update is called once per frame
    void Update()
    {
        if (!noCountdown)
        {
            gameOver = countdownScr.gameOver;
        }

        if (!gameOver)
        {
            // Turning requires one of the WASD keys to be held, while the move below reads the
            // axes every frame regardless.
            if (Input.GetKey("a") || Input.GetKey("d") || Input.GetKey("w") || Input.GetKey("s"))
            {
                x = Input.GetAxis("Horizontal");
                z = Input.GetAxis("Vertical");

                Vector3 target = new Vector3(x, 0, z);

                // LookRotation needs a non-zero direction, so the turn is skipped while both axes
                // are zero.
                if(x != 0 || z != 0 )
                {
                    playerModel.transform.rotation = Quaternion.RotateTowards(playerModel.transform.rotation,
                    Quaternion.LookRotation(target), step);
                }            
            }

            // Input is not normalised, so full diagonal input moves about 1.41 times faster than
            // one axis.
            Vector3 moving = new Vector3(moveSpeed * Input.GetAxis("Horizontal") * Time.deltaTime, 0.0f,
                moveSpeed * Input.GetAxis("Vertical") * Time.deltaTime);
            character.Move(moving);
        }
    }
}
