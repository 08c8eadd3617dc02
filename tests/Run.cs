using System;
using System.IO;
using GooglePlayGames;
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
    /// <summary>While set, the character is kept invincible, so that a long run isn't ended by an obstacle.</summary>
    public static bool Shielded;

    public static void Start(string scene, params (string key, object value)[] prefs) { StartServing(scene, null, prefs); }

    public static void StartServing(string scene, string billboardUrl, params (string key, object value)[] prefs)
    {
        Engine.Reset();
        Shielded = false;
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "runner-tests", Guid.NewGuid().ToString("N"));
        foreach ((string key, object value) in prefs)
        {
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else if (value is float f) PlayerPrefs.SetFloat(key, f);
            else PlayerPrefs.SetString(key, (string)value);
        }
        PlayGamesPlatform.Instance?.achievements.Clear();
        PlayGamesPlatform.Instance?.scores.Clear();
        Screen.SetResolution(1920, 1080, true);
        UnityEngine.Random.InitState(1);
        Scenes.Register(billboardUrl);
        Load(scene);
        Debug.unityLogger.logEnabled = false;
    }

    /// <summary>From the main menu (where sign-in and stats live) into a Game run, the first-run tutorial behind it.</summary>
    public static void Game(params (string key, object value)[] prefs)
    {
        var all = new (string, object)[prefs.Length + 4];
        all[0] = ("GameInstructions", 1f); all[1] = ("SwipeUpInstructions", 1); all[2] = ("SwipeDownInstructions", 1);
        all[3] = ("PowerUpgradeInstruction", 1);
        prefs.CopyTo(all, 4);
        Start("MainMenu", all);
        Load("Game");
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    public static void Wait(float seconds) { Until(() => false, seconds); }

    /// <summary>Steps frames until the condition holds; false when the time runs out first.</summary>
    public static bool Until(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 60f; i++)
        {
            if (Shielded && PlayableCharacter.pcinstance != null) PlayableCharacter.pcinstance.GetComponent<CharacterReborn>().IsInvinsible = true;
            if (condition()) return true;
            Engine.Step();
        }
        return condition();
    }

    public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    public static string Text(string name) { return Find<UnityEngine.UI.Text>(name).text; }

    public static GameObject Player { get { return PlayableCharacter.pcinstance.gameObject; } }

    public static string Pose { get { return PlayableCharacter.pcinstance.GetComponentInChildren<SwitchColliders>().GetComponent<Animator>().state; } }

    public static string Sound { get { return Find<AudioSource>("OtherSounds").clip?.name; } }

    /// <summary>What the commands print on standard output.</summary>
    public static string Output(Action action)
    {
        TextWriter original = Console.Out;
        StringWriter captured = new StringWriter();
        Console.SetOut(captured);
        try { action(); }
        finally { Console.SetOut(original); }
        return captured.ToString();
    }

    /// <summary>The character meets a thing, as the physics step reports a contact.</summary>
    public static void Touch(GameObject thing)
    {
        Player.GetComponent<CollisionEvents>().OnTriggerEnter2D(thing.GetComponent<Collider2D>());
    }
}
