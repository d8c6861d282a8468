/*
 * Each test loads a scene through Host, holds keys for whole 0.02 s frames, and then checks texts,
 * audio clips, animator flags and positions. Until, Near and Find are the polling, rounding and
 * lookup helpers the tests share. Parallel runs are disabled because every test reads the same
 * static active scene and object list, and one test resets Application.hasQuit.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/jobs.md, played in the example's own scenes with held keys; then the rules they rest on.
public class JobTests
{
    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Steps one frame at a time until done holds or about seconds / 0.02 frames have passed (15 s
    /// gives about 750). done is checked once more at the end, so a condition first met on the last
    /// frame still counts.
    /// </summary>
    static bool Until(System.Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += Host.frame)
        {
            Host.Play(Host.frame);
        }
        return done();
    }

    /// <summary>
    /// Each axis is rounded to one decimal before the tuple compare, so 4.96 passes for 5 but 4.94
    /// fails, and a failure shows all three axes.
    /// </summary>
    static void Near(float x, float y, float z, Vector3 actual)
    {
        Assert.Equal((x, y, z), (System.MathF.Round(actual.x, 1), System.MathF.Round(actual.y, 1), System.MathF.Round(actual.z, 1)));
    }

    static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    [Fact]
    public void MenuStartLoadsTheTutorialAndQuitQuitsAfterWaitTime()
    {
        Host.Load("Menu");
        var menu = Object.FindObjectOfType<MenueManager>();
        menu.StartGame();
        // The transition flag and the Click clip are set at once, but the scene changes only
        // between 1.9 s and 2.1 s, about frames 95 to 105.
        Assert.True(menu.anim.GetBool("transition"));
        Assert.Equal("Click", menu.GetComponent<AudioSource>().played.Single().name);
        Host.Play(1.9f);
        Assert.Equal("Menu", Scene);
        Host.Play(0.2f);
        Assert.Equal("Tutorial 1", Scene);

        Host.Load("Menu");
        // The flag is static and keeps its value across loads, so it is cleared before QuitGame is
        // checked against the same two-second wait.
        Application.hasQuit = false;
        Object.FindObjectOfType<MenueManager>().QuitGame();
        Host.Play(1.9f);
        Assert.False(Application.hasQuit);
        Host.Play(0.2f);
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void WalkingMovesBothPlayersAtMoveSpeedAndTurnsTheirModels()
    {
        Host.Load("Level 1");
        Host.Play(1, "d");
        // Player (1) starts at the origin (it stays there at 298), so 50 frames of d at 5 units a
        // second bring it to x 5, and Player (2) to x 9.
        Near(5, 0, 0, GameObject.Find("Player (1)").transform.position);
        Near(9, 0, 0, GameObject.Find("Player (2)").transform.position);
        // Turning the model's forward axis (0,0,1) by its rotation gives (1,0,0), so the model
        // faces +x, the way d walks.
        Near(1, 0, 0, Find<SimpleMovement>("Player (1)").playerModel.rotation * new Vector3(0, 0, 1));
    }

    [Fact]
    public void CameraKeepsItsOffsetToTheMidpointThatRisesWhenThePlayersAreFarApart()
    {
        Host.Load("Level 1");
        Host.Play(1, "w");
        // With the players at x 0 and 4, the midpoint sits at x 2. The camera is 10 above it and 8
        // behind it.
        Near(2, 0, 5, GameObject.Find("Midpoint").transform.position);
        Near(2, 10, -3, GameObject.Find("Main Camera").transform.position);
        // Moving Player (2) to x 8 makes the gap 8, and the midpoint rises to y 4. The camera
        // follows within one frame and keeps its offset, reaching (4,14,-3).
        GameObject.Find("Player (2)").transform.position = new Vector3(8, 0, 5);
        Host.Play(Host.frame);
        Near(4, 4, 5, GameObject.Find("Midpoint").transform.position);
        Near(4, 14, -3, GameObject.Find("Main Camera").transform.position);
    }

    [Fact]
    public void RoundCountsDownFadesToBlackWithItsMessageAndRLoadsItAgain()
    {
        Host.Load("Level 1");
        var ui = Object.FindObjectOfType<UIVisualisations>();
        Host.Play(1.1f);
        // The timer reads 24 after 1.1 s, and after 27.1 s it reads 0 with the loss text and full
        // black.
        Assert.Equal("24", ui.timeText.text);
        Host.Play(26);
        Assert.Equal("0", ui.timeText.text);
        Assert.Equal("TRY AGAIN?", ui.gameState.text);
        Assert.Equal(1, ui.GetComponent<ScreenFader>().blackScreen.alpha);
        Host.Play(Host.frame, "r");
        Host.Play(1.1f);
        // The text is found again instead of read through ui, so the check reads the reloaded
        // scene's timer.
        Assert.Equal("24", Object.FindObjectOfType<UIVisualisations>().timeText.text);
    }

    [Fact]
    public void PelletTakenFromTheConveyorIsCarriedIntoTheZoneAndScored()
    {
        Host.Load("Level 1");
        var carrier = Find<PelletVisualisator>("Player (2)");
        // Player (2) walks north to the conveyor for 0.8 s. Until then waits up to 15 s for a
        // pellet to reach it.
        Host.Play(0.8f, "w");
        Assert.True(Until(() => carrier.isHolding, 15));
        Assert.True(carrier.pelletVisual.activeSelf);
        Assert.Equal("Collect", carrier.audioSrc.played.Last().name);
        // Walking south for 1.8 s carries the pellet into the zone, which hides it and scores 1 of
        // 3.
        Host.Play(1.8f, "s");
        Assert.False(carrier.pelletVisual.activeSelf);
        Assert.Equal("1 / 3", Object.FindObjectOfType<UIVisualisations>().yourScoreTxt.text);
    }

    [Fact]
    public void ContainersSpawnAndCarryTheirPelletsLeftToTheEnd()
    {
        BehaelterMovement first = null;
        // A load is retried up to 50 times until the first container holds at least two pellets,
        // so the first and last pellets below are different ones.
        for (int i = 0; i < 50 && (first == null || first.pelletAmounts < 2); i++)
        {
            Host.Load("Level 1");
            Host.Play(Host.frame);
            first = Object.FindObjectOfType<BehaelterMovement>();
        }
        Assert.Same(first.gameObject, first.movingObject);
        Assert.Same(first.transform, first.pelletHolder.parent);
        // The pellets are sorted by x, so pellets[0] is the leftmost and the last one is the
        // rightmost.
        var pellets = first.GetComponentsInChildren<PelletKiller>().OrderBy(p => p.transform.position.x).ToArray();
        Assert.Equal(first.pelletAmounts, pellets.Length);
        Assert.All(pellets, p => Assert.Same(first.transform, p.transform.parent));

        var last = pellets.Last().transform;
        // A pellet put at x 4 is moved to the holder and drifts 2 units left in one second. A
        // pellet put at (2,0,10) adds to their score.
        last.position = new Vector3(4, 0, 4);
        Host.Play(1);
        Assert.Same(first.pelletHolder, last.parent);
        Near(2, 0, 4, last.position);
        last.position = new Vector3(2, 0, 10);
        Host.Play(Host.frame);
        Assert.Equal("THEIR SCORE: 1", Object.FindObjectOfType<UIVisualisations>().theirScoreTxt.text);

        // After 2 s a second container has spawned. The leftmost pellet is removed within 3.5 s
        // more, and the container itself within 0.6 s after that.
        Host.Play(2);
        Assert.Equal(2, GameObject.all.Count(g => g.GetComponent<BehaelterMovement>() != null));
        Host.Play(3.5f);
        Assert.DoesNotContain(pellets[0].gameObject, GameObject.all);
        Assert.Contains(first.gameObject, GameObject.all);
        Host.Play(0.6f);
        Assert.DoesNotContain(first.gameObject, GameObject.all);
    }

    [Fact]
    public void OpenEyesTurnEvilAndDrainHealthFromTheCarrierUntilTheRoundIsOver()
    {
        Host.Load("Level 1");
        var eyes = Object.FindObjectOfType<EyeManager>().eyes.Select(e => e.GetComponent<SingleEye>()).ToArray();
        var health = Object.FindObjectOfType<Health>();
        var hurt = health.GetComponent<AudioSource>();
        Assert.True(eyes[0].GetComponent<Animator>().GetBool("opening"));
        // Holding d for 0.4 s turns the first eye to face (0.7,0,0.7), halfway between +z and +x.
        // Then a walks the player back.
        Host.Play(0.4f, "d");
        Near(0.7f, 0, 0.7f, eyes[0].transform.rotation * new Vector3(0, 0, 1));
        Host.Play(0.4f, "a");
        Host.Play(0.8f, "w");
        Assert.True(Until(() => Find<PlayerManager>("Player (2)").isHoldingPellet, 15));
        Host.Play(1, "s");
        Assert.True(Until(() => health.GetComponent<Countdown>().gameOver, 25));
        // A positive round length means the health ran out before the timer did.
        Assert.True(health.GetComponent<Countdown>().rundenLaenge > 0);
        Assert.Equal(0, health.healthBar.value);
        Assert.True(hurt.played.Count > 1);
        // Each hurt sound lowers the pitch by 0.1, so three plays give 0.7. The check uses three
        // decimals.
        Assert.Equal(1 - 0.1f * hurt.played.Count, hurt.pitch, 3);
        Assert.True(eyes[1].GetComponent<Animator>().GetBool("isOpen"));
        Assert.True(eyes[1].GetComponent<Animator>().GetBool("isEvil"));
        Assert.NotEqual(1, eyes[1].objectToChangeMat.transform.localScale.x);
        Assert.Equal("Evil", eyes[1].objectToChangeMat.GetComponent<MeshRenderer>().material.name);
        Assert.False(eyes[0].GetComponent<Animator>().GetBool("isEvil"));
        Assert.Equal("Lighted Up", eyes[0].objectToChange2.GetComponent<MeshRenderer>().material.name);
    }

    [Fact]
    public void TutorialHintPelletAndExitLeadIntoTheLevel()
    {
        Host.Load("Tutorial 1");
        var swap = Object.FindObjectOfType<ActivateDeactivateOnTrigger>();
        var collected = Object.FindObjectOfType<ActivateAfterCollected>();
        var sound = GameObject.FindGameObjectWithTag("SFX").GetComponent<AudioSource>();
        // The first 0.7 s of w crosses the hint trigger. The next 0.5 s picks up the pellet, the
        // 0.6 s after that opens the exit, and the last 0.7 s reaches the exit and starts the
        // fade.
        Host.Play(0.7f, "w");
        Assert.False(swap.gameObjectsToDeactivate[0].activeSelf);
        Assert.True(swap.gameObjectsToActivate[0].activeSelf);
        Assert.Equal("Hint", sound.played.Last().name);
        Host.Play(0.5f, "w");
        Assert.True(Find<PlayerManager>("Player (1)").isHoldingPellet);
        Host.Play(0.6f, "w");
        Assert.All(collected.gameObjectsToActivate, g => Assert.True(g.activeSelf));
        Assert.Equal("Exit", sound.played.Last().name);
        Host.Play(0.7f, "w");
        Assert.True(Object.FindObjectOfType<ScreenFader>().screenIsBlack);
        Host.Play(1);
        Assert.True(Object.FindObjectOfType<EyeManager>().eyesOpen);
        Host.Play(1.1f);
        Assert.Equal("Level 1", Scene);
    }

    [Fact]
    public void EnterFadesToBlackAndLoadsTheNextScene()
    {
        Host.Load("Level 1");
        Host.Play(1.1f);
        // Return is held for one frame after the round has begun. The fade and the load of Menu
        // follow about 2 s later.
        Host.Play(Host.frame, "return");
        Assert.True(Object.FindObjectOfType<ScreenFader>().screenIsBlack);
        Host.Play(1.9f);
        Assert.Equal("Level 1", Scene);
        Host.Play(0.2f);
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void RoundIsWonOnceTheScoreReachesMinAmount()
    {
        Host.Load("Level 1");
        var countdown = Object.FindObjectOfType<Countdown>();
        // Setting minAmount to 0 makes a score of 0 enough, and forcing gameOver ends the round on
        // the next frame.
        countdown.minAmount = 0;
        countdown.gameOver = true;
        Host.Play(Host.frame);
        Assert.Equal("YOU WON!", countdown.GetComponent<UIVisualisations>().gameState.text);
    }

    [Fact]
    public void NothingMovesOrSpawnsOnceTheRoundIsOver()
    {
        Host.Load("Level 1");
        // The round is ended before any timed frame, so the player, the container at (10,0,4) and
        // the closed eyes all stay as they were loaded.
        Object.FindObjectOfType<Countdown>().gameOver = true;
        var container = Object.FindObjectOfType<BehaelterMovement>().transform;
        Host.Play(4, "d");
        Near(0, 0, 0, GameObject.Find("Player (1)").transform.position);
        Near(10, 0, 4, container.position);
        Assert.Single(GameObject.all, g => g.GetComponent<BehaelterMovement>() != null);
        Assert.False(Object.FindObjectOfType<EyeManager>().eyesOpen);
    }

    [Fact]
    public void CarryingPlayerTakesNoSecondPelletAndPelletKillerSparesIt()
    {
        Host.Load("Tutorial 1");
        Host.Play(1.2f, "w");
        Assert.True(Find<PlayerManager>("Player (1)").isHoldingPellet);
        // Once Player (1) holds the pellet, no Pellet-tagged object remains. After it steps back
        // and forth a Pellet-tagged object exists again, yet Collect has played only once.
        Assert.Null(GameObject.FindGameObjectWithTag("Pellet"));
        Host.Play(0.4f, "s");
        Host.Play(0.4f, "w");
        Assert.NotNull(GameObject.FindGameObjectWithTag("Pellet"));
        Assert.Single(GameObject.FindGameObjectWithTag("SFX").GetComponent<AudioSource>().played, c => c.name == "Collect");
    }

    [Fact]
    public void HintTriggerIgnoresTheNeedleAndSwapsOnlyOnce()
    {
        Host.Load("Tutorial 1");
        var swap = Object.FindObjectOfType<ActivateDeactivateOnTrigger>();
        // 0.36 s of w stops short of the trigger and 0.34 s more reaches it. Walking back and
        // across again must add no second sound.
        Host.Play(0.36f, "w");
        Assert.True(swap.gameObjectsToDeactivate[0].activeSelf);
        Host.Play(0.34f, "w");
        Host.Play(0.7f, "s");
        Host.Play(0.7f, "w");
        Assert.Single(GameObject.FindGameObjectWithTag("SFX").GetComponent<AudioSource>().played);
    }
}
