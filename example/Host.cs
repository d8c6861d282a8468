using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part: loads a scene, steps the frames with held keys and tells what a player would see.
public static class Host
{
    public const float frame = 0.02f;

    // loads the scene, and a frame of no time wakes and starts it
    public static void Load(string scene)
    {
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Engine.Step(0);
        Engine.Step(0);
    }

    // holds the keys for these seconds, one frame at least
    public static void Play(float seconds, params string[] keys)
    {
        for (int i = 0; i < Math.Max(1, (int)MathF.Round(seconds / frame)); i++)
        {
            Engine.Step(frame, keys);
        }
    }

    public static string Show()
    {
        var seen = GameObject.all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Text>()?.text).Where(t => !string.IsNullOrEmpty(t)).ToList();
        var health = UnityEngine.Object.FindObjectOfType<Health>();
        if (health != null)
        {
            seen.Add("health " + health.health.ToString("0"));
        }
        var fader = UnityEngine.Object.FindObjectOfType<ScreenFader>();
        if (fader != null)
        {
            seen.Add("black " + fader.blackScreen.alpha.ToString("0.00"));
        }
        foreach (var player in new[] { GameObject.Find("Player (1)"), GameObject.Find("Player (2)") }.Where(p => p != null))
        {
            var position = player.transform.position;
            seen.Add(player.name + " at " + position.x.ToString("0.0") + ", " + position.z.ToString("0.0") + (player.GetComponent<PlayerManager>().isHoldingPellet ? " carries a pellet" : ""));
        }
        return "[" + SceneManager.GetActiveScene().name + "] " + string.Join(" | ", seen);
    }
}
