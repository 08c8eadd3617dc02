using System;
using System.IO;
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the player's scenes on clean saved data of the test's own, and steps them as the player does.
/// </summary>
public static class Run
{
    public static void Start(string scene, params (string key, object value)[] prefs)
    {
        Engine.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "runner-tests", Guid.NewGuid().ToString("N"));
        foreach ((string key, object value) in prefs)
        {
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else if (value is float f) PlayerPrefs.SetFloat(key, f);
            else PlayerPrefs.SetString(key, (string)value);
        }
        UnityEngine.Random.InitState(1);
        Debug.unityLogger.logEnabled = false;
        Scenes.Register(null);
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    /// <summary>From the main menu (where the sign-in and stats live) into a Game run, the first-run tutorial behind it.</summary>
    public static void Game(params (string key, object value)[] prefs)
    {
        var all = new (string, object)[prefs.Length + 3];
        all[0] = ("GameInstructions", 1f); all[1] = ("SwipeUpInstructions", 1); all[2] = ("SwipeDownInstructions", 1);
        prefs.CopyTo(all, 3);
        Start("MainMenu", all);
        Load("Game");
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    public static void Wait(float seconds) { Commands.Wait(seconds); }

    public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
