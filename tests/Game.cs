using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The game runs on static singletons (Host, Main, PersistenceManager), so scene tests must never
/// run in parallel.
/// </summary>
[CollectionDefinition("Scene", DisableParallelization = true)]
public class SceneCollection
{
}

/// <summary>The game launched from the example's scene in a data folder of its own, as a player starts it.</summary>
public sealed class Game : IDisposable
{
    public readonly string Data;

    public Game(bool tutorialDone = true, int seed = 1)
    {
        // A fresh data folder per game keeps saves from leaking between tests.
        Data = Directory.CreateTempSubdirectory("msu").FullName;
        // Unload comes before the data path is set, so no singleton from an earlier test survives.
        Host.Unload();
        Host.DataPath = Data;
        if (tutorialDone)
        {
            PersistenceManager save = PersistenceManager.Instance;
            // The tutorial state is saved and the host unloaded, so Launch reads it from disk as a
            // returning player's data.
            save.GameData.TutorialDone = true;
            save.GameData.TutorialLevel = 4;
            save.SaveGameData();
            Host.Unload();
        }
        // Seeded before Launch so boards and random draws repeat from run to run.
        UnityEngine.Random.InitState(seed);
        Launch();
    }

    public Main Main
    {
        get { return global::Main.Instance; }
    }

    /// <summary>The player's commands, one after the other; answers what the last one printed.</summary>
    public string Do(params string[] commands)
    {
        // With no commands the answer is empty.
        string answer = "";
        foreach (string command in commands)
            answer = Player.Do(command);
        return answer;
    }

    /// <summary>Quits and launches again on the same data folder.</summary>
    public void Relaunch()
    {
        // Quit comes before Unload; tests that set values on the running game expect them to come
        // back after the relaunch.
        Host.Quit();
        Host.Unload();
        Launch();
    }

    private void Launch()
    {
        Program.Launch(Data);
    }

    /// <summary>Closes the game; a script that threw during the test (Unity would only log it) fails it.</summary>
    public void Dispose()
    {
        // Copied first, so the assertion can come last and the folder is deleted even when it
        // fails.
        List<Exception> thrown = new List<Exception>(Host.Exceptions);
        Host.Unload();
        Directory.Delete(Data, true);
        Assert.Empty(thrown);
    }

    /// <summary>What the game writes to its log (Debug, standard error) while it does that.</summary>
    public static string Log(Action action)
    {
        // Only standard error is captured. The old writer is put back in finally even if the
        // action throws.
        TextWriter error = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetError(error);
        }
        return log.ToString();
    }
}
