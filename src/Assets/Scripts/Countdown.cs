/*
 * Runs the round timer and the end state. While `hasCountdown` is set, it lowers `rundenLaenge` by
 * one each second and passes it to UIVisualisations. Once `gameOver` is set (here or by Health) or
 * the time reaches zero, game over latches. It then fades to black, lets R reload the active scene
 * and shows the win or lose message. Other scripts poll `gameOver` to stop their own updates.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Countdown : MonoBehaviour
{
    public int rundenLaenge = 25;
    /// <summary>
    /// This holds the seconds left until the next tick. Starting at 1 puts the first decrement one
    /// second in.
    /// </summary>
    private float currentTime = 1f;
    private int currentAmount;
    public bool gameOver;
    public int minAmount = 3;
    public string gameState = "isPlaying";
    UIVisualisations uiv;
    private ScreenFader fader;
    public bool hasCountdown;

    [TextArea]
    public string gameOverMessage = "TRY AGAIN?";

    [TextArea]
    public string winMessage = "YOU WON!";
    // Start is called before the first frame update
    void Start()
    {
        fader = GetComponent<ScreenFader>();
        if (hasCountdown)
        {
            uiv = GetComponent<UIVisualisations>();
            uiv.TimeUpdater(rundenLaenge);
            uiv.GameStateTextUpdater("");
            uiv.GoalTextDisplay(minAmount);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // After this sets `gameOver`, the timer branch never runs again, so the time freezes at
        // its last value.
        if (gameOver || rundenLaenge <= 0)
        {
            gameOver = true;

            if (Input.GetKeyDown("r"))
            {

                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }
            fader.FadeInBlackScreen();

            if(hasCountdown)
            { 
            // Reaching the target exactly counts as a win. For example, with `minAmount` 3, a
            // score of 3 shows `winMessage`.
            if (GetComponent<UIVisualisations>().yourScore >= minAmount)
            {
                uiv.GameStateTextUpdater(winMessage);
                gameState = winMessage;
            }
            else
            {
                uiv.GameStateTextUpdater(gameOverMessage);
                gameState = gameOverMessage;
            }
        }
        }
        else
        {
            if (hasCountdown)
            {
                currentTime -= Time.deltaTime;

                if (currentTime <= 0)
                {
                    rundenLaenge -= 1;
                    uiv.TimeUpdater(rundenLaenge);
                    // Resetting to exactly 1 drops the fraction by which this frame overshot.
                    currentTime = 1;
                }
            }
        }
    }
}
