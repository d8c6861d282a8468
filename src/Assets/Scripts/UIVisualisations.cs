/*
 * Shows round information. Each frame it counts the descendants under `yourZone` and `sourceZone`
 * as the two scores and writes them to text. Countdown calls its setters for the time, the state
 * message and the goal.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIVisualisations : MonoBehaviour
{
    public GameObject yourZone;
    public GameObject sourceZone;
    public Text yourScoreTxt;
    /// <summary>
    /// Public because Countdown reads it to decide win or loss.
    /// </summary>
    public int yourScore;
    public Text theirScoreTxt;
    private int theirScore;
    public Text timeText;
    public Text gameState;
    private int amountScore;
    public Text goalText;

    // Update is called once per frame
    void Update()
    {
        // 1 ist der collider, deshalb -1
        yourScore = yourZone.GetComponentsInChildren<Transform>().Length - 1;
        // `amountScore` stays 0 until GoalTextDisplay runs, so before then the label reads, for
        // example, "2 / 0".
        yourScoreTxt.text = "" + yourScore + " / " + amountScore;

        theirScore = sourceZone.GetComponentsInChildren<Transform>().Length - 1;
        theirScoreTxt.text = "THEIR SCORE: " + theirScore;
    }

    public void TimeUpdater(int time)
    {
        timeText.text = "" + time;
    }

    public void GameStateTextUpdater(string stateText)
    {
        gameState.text = stateText;
    }

    public void GoalTextDisplay(int amountToCollect)
    {
        goalText.text = "GOAL: " + amountToCollect;

        // Stored so the per-frame score label can show the goal as its denominator.
        amountScore = amountToCollect;
    }
}
