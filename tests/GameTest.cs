/*
 * Base for the game's xUnit facts: each instance gets its own temporary save folder and a captured
 * Console.Out, and Dispose restores the console and deletes the folder. Launch clears the game's
 * static state first: menu flags, both enemy lists, the purchasing flag, the IAP store controller
 * (through reflection) and the random seed. Only then does it start the scene through Host. The
 * helpers find live components by name through World, click, and step frames. Parallel runs are
 * turned off for the assembly because all of this state is static.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Launches the example's scene with saves in a fresh folder and drives it as a player would.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string saves = Path.Combine(Path.GetTempPath(), "zombie-test-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        if (Directory.Exists(saves))
            Directory.Delete(saves, true);
    }

    protected string Log => log.ToString();

    protected void Launch(bool debug = false)
    {
        Menu.GameStarted = Menu.PlayerDown = Menu.GameOver = false;
        Manager.ListOfEnemiesLeft.Clear();
        Manager.ListOfEnemiesRight.Clear();
        UnityPurchasing.answersPaid = false;
        typeof(IAPManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        UnityEngine.Random.InitState(7);
        Host.Launch(saves, debug);
    }

    protected static T Find<T>(string name) where T : Component => World.All<T>().First(c => c.name == name);

    protected static string Text(string name) => Find<Text>(name).text;

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static void Click(string name) => Assert.Null(Host.Click(name));

    protected static Player Player => Menu.player;

    protected static Statistics Stats => Statistics.Stats;

    /// <summary>Runs frames until the condition holds; fails after the given seconds.</summary>
    protected static void Until(Func<bool> condition, float seconds = 60)
    {
        // Allows seconds × 60 frames, so the default of 60 gives at most 3600 Host.Frame calls.
        // The condition is asserted again after the loop, so a timeout fails.
        for (int i = 0; i < seconds * 60 && !condition(); i++)
            Host.Frame();
        Assert.True(condition());
    }

    protected static void StartGame()
    {
        Click("Play");
        Host.Frame();
    }

    protected static void GoDown()
    {
        Until(() => Menu.PlayerDown);
        Host.Frame();
    }
}
