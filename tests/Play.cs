using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one world per process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, with a seeded Random, and keeps what it prints.</summary>
static class Play
{
    public static StringWriter Output;

    /// <summary>Fresh prefs (set by setPrefs), then the Loading scene, run by default until GameScene is up.</summary>
    public static Player Boot(Action setPrefs = null, float wait = 1.1f)
    {
        Begin();
        Scenes.Register();
        setPrefs?.Invoke();
        Engine.LoadScene("Loading");
        Player player = new Player();
        player.Wait(wait);
        return player;
    }

    /// <summary>A scene of a test's own, for the parts that GameScene doesn't start.</summary>
    public static void Scene(Action build)
    {
        Begin();
        Engine.AddScene("Test", build);
        Engine.LoadScene("Test");
    }

    static void Begin()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(7);
        Console.SetOut(Output = new StringWriter());
    }

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static bool Up(string name) => GameObject.Find(name) != null;

    public static string Text(string name) => Find<UnityEngine.UI.Text>(name).text;

    public static Vector3 Head => GameObject.Find("Arrow_Head").transform.position;

    public static Vector3 ArrowPosition => GameObject.Find("Arrow").transform.position;

    /// <summary>Taps a world point, offset by pixels on the screen.</summary>
    public static void Tap(this Player player, Vector3 world, float dy = 0)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(world);
        player.Run($"tap {p.x} {p.y + dy}");
    }

    /// <summary>Runs frames until the arrow moves; false if it stays still that long.</summary>
    public static bool FliesWithin(this Player player, float seconds)
    {
        for (float t = 0; t < seconds; t += Player.FrameTime)
        {
            Vector3 before = ArrowPosition;
            player.Wait(Player.FrameTime);
            if (Vector3.Distance(before, ArrowPosition) > 0.01f) return true;
        }
        return false;
    }

    /// <summary>From the title to the arrow frozen under the tutorial's marker.</summary>
    public static void StartTutorial(this Player player)
    {
        player.Wait(1);
        player.Run("click Btn_Start");
        player.Wait(1.2f);
    }

    /// <summary>From the title, with the tutorial done, through the countdown.</summary>
    public static void StartRun(this Player player)
    {
        player.Wait(1);
        player.Run("click Btn_Start");
        player.Wait(2.2f);
    }
}
