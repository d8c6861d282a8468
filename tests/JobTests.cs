using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/jobs.md, played in the example's own scenes with held keys.
public class JobTests
{
    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void MenuStartLoadsTheTutorialAndQuitQuitsAfterWaitTime()
    {
        Host.Load("Menu");
        var menu = Object.FindObjectOfType<MenueManager>();
        menu.StartGame();
        Assert.True(menu.anim.GetBool("transition"));
        Assert.Equal("Click", menu.GetComponent<AudioSource>().played.Single().name);
        Host.Play(1.9f);
        Assert.Equal("Menu", Scene);
        Host.Play(0.2f);
        Assert.Equal("Tutorial 1", Scene);

        Host.Load("Menu");
        Application.hasQuit = false;
        Object.FindObjectOfType<MenueManager>().QuitGame();
        Host.Play(1.9f);
        Assert.False(Application.hasQuit);
        Host.Play(0.2f);
        Assert.True(Application.hasQuit);
    }
}
