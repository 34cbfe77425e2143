using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game as the start builds it, from a fresh save in its own folder, with the
/// console's lines kept; a script error logged on the way fails the test.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly Host host = new Host();
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());

    protected GameTest()
    {
        ObscuredPrefs.folder = folder;
        Console.SetOut(log);
        Debug.isDebugBuild = false;
        UnityEngine.Random.InitState(1);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Debug.isDebugBuild = false;
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
        Assert.DoesNotContain("error: ", Log);
    }

    protected string Log => log.ToString();
    protected void ClearLog() => log.GetStringBuilder().Clear();
    protected void Start(string notification = null) => host.Start(notification);
    protected void Run(params string[] commands) { foreach (var c in commands) host.Run(c); }
    protected static string Label(string name) => GameObject.Find(name).GetComponent<UILabel>().text;
    protected static csData Data => csData.Inst;
    protected static csGameController Game => csGameController.Inst;
    protected static csSpawn Road => csSpawn.Inst;
    protected static csBossManager Boss => Game.moveSc.GetComponent<csBossManager>();

    /// <summary>Saves a value, then starts the game again on that save.</summary>
    protected void Restart(string key, int value)
    {
        Data.Set(key, value);
        host.Start();
    }

    /// <summary>Walks through the town; leaving the Helper box at 7 m starts the battle.</summary>
    protected void ToBattle() => Run("tap 7");

    /// <summary>An enemy one slot ahead of the front one, summoned as a boss summons its follower.</summary>
    protected static csEnemy Enemy()
    {
        Boss.SummonFollower("follower", 1);
        return Road.enemyList[0];
    }

    /// <summary>Seeds Random so that its next Range(0, 1) satisfies the wanted roll.</summary>
    protected static void Roll(Func<float, bool> wanted)
    {
        int seed = 0;
        for (; ; seed++)
        {
            UnityEngine.Random.InitState(seed);
            if (wanted(UnityEngine.Random.Range(0f, 1f))) break;
        }
        UnityEngine.Random.InitState(seed);
    }
}
