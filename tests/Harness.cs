using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program anew on an empty save in a file of its own, and drives the
/// example's scenes with the typed commands.
/// </summary>
public abstract class Harness
{
    static Harness() => Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), $"mine-tests-{Environment.ProcessId}.json"));

    protected Harness()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Billing.answerPaid = false;
        TJCfg.adOpen = true;
        TJApp.channel = "";
    }

    protected static GameManager.SaveData Save => GameManager.Instance.saveData;

    protected static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Starts the program again: what was saved stays, all else is gone.
    /// </summary>
    protected static void Start(GameManager.RunMode mode = GameManager.RunMode.Normal)
    {
        Engine.Reset();
        Scenes.Start(mode);
    }

    /// <summary>
    /// A new game in the first level, entered as the intro's end enters it.
    /// </summary>
    protected static void Level(long money = 0, GameManager.RunMode mode = GameManager.RunMode.Normal)
    {
        PlayerPrefs.DeleteAll();
        Start(mode);
        Do("click Start");
        Find<Game0Process>("Intro").GameBegin();
        Engine.Run(0.2f);
        Save.Money = money;
    }

    /// <summary>
    /// Runs typed commands and returns what they printed.
    /// </summary>
    protected static string Do(params string[] lines)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (var line in lines)
                Commands.Run(line);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static T Find<T>(string path) => Commands.Find(path).GetComponent<T>();

    protected static bool Shown(string path) => Commands.Find(path) != null;

    protected static string Text(string path) => Find<Text>(path).text;
}
