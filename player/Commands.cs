/*
 * Turns each text line from the player's input into simulated touches, frame steps, a reflective
 * method call or a printout of the scene. Run splits a line into words and dispatches on the first
 * one. Wait, Swipe and Hold advance the engine by whole frames through Frame, which sets one touch
 * and then calls Engine.Step. Swipe and Hold clear the touches when they finish, so later frames
 * see no finger down.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's commands: wait S, swipe up|down, hold S, tap OBJECT METHOD [ARG], pause, resume,
/// screen.
/// </summary>
public static class Commands
{
    public static void Run(string line)
    {
        // Runs of spaces count as one separator, so "wait   2" gives the two words "wait" and "2".
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines whose first word starts with '#' are skipped as comments.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        switch (words[0])
        {
            // The argument words are read by index without a length check, so a command that is
            // missing its argument throws.
            case "wait": Wait(Seconds(words[1])); break;
            // Only the exact word "up" gives +300; any other word swipes down by 300.
            case "swipe": Swipe(words[1] == "up" ? 300f : -300f); break;
            case "hold": Hold(Seconds(words[1])); break;
            case "tap": Tap(words[1], words[2], words.Length > 3 ? words[3] : null); break;
            case "pause": Engine.ApplicationPause(true); break;
            case "resume": Engine.ApplicationPause(false); break;
            case "screen": Screen(); break;
            default: Console.WriteLine("Unknown command: " + line); break;
        }
    }

    /// <summary>
    /// Parsing uses the invariant culture, so "0.5" reads as half a second whatever the machine's
    /// locale.
    /// </summary>
    static float Seconds(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    public static void Wait(float seconds)
    {
        // The frame count is seconds / FrameTime rounded to the nearest whole number; with a
        // FrameTime of 0.02, "wait 1.5" steps 75 frames.
        for (int i = 0; i < Mathf.RoundToInt(seconds / Engine.FrameTime); i++) Engine.Step();
    }

    static void Frame(TouchPhase phase, float y)
    {
        // Every touch is at x 500 and lasts one frame; only its phase and y change.
        Input.SetTouches(new Touch { phase = phase, position = new Vector2(500f, y), deltaTime = Engine.FrameTime });
        Engine.Step();
    }

    /// <summary>A touch that begins and, a frame later, ends as a vertical swipe.</summary>
    public static void Swipe(float distance)
    {
        Frame(TouchPhase.Began, 500f);
        Frame(TouchPhase.Ended, 500f + distance);
        // Called with no touches, this clears the ended touch so the following frames see none.
        Input.SetTouches();
    }

    /// <summary>A touch held for the time, then lifted.</summary>
    public static void Hold(float seconds)
    {
        Frame(TouchPhase.Began, 500f);
        // The count matches Wait's, so a hold takes two more frames than a wait of the same
        // length: one for Began and one for Ended.
        for (int i = 0; i < Mathf.RoundToInt(seconds / Engine.FrameTime); i++) Frame(TouchPhase.Stationary, 500f);
        Frame(TouchPhase.Ended, 500f);
        Input.SetTouches();
    }

    /// <summary>A button's click: the public method on the named active object's behaviours.</summary>
    public static void Tap(string objectName, string method, string arg)
    {
        // GameObject.Find returns only active objects, so a hidden button reports as not found.
        GameObject target = GameObject.Find(objectName);
        if (target == null)
        {
            Console.WriteLine("No active object named " + objectName);
            return;
        }
        bool found = false;
        foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
        {
            foreach (MethodInfo m in behaviour.GetType().GetMethods())
            {
                ParameterInfo[] parameters = m.GetParameters();
                // A method matches on name and on parameter count: none without an argument,
                // exactly one with one.
                if (m.Name != method || parameters.Length != (arg == null ? 0 : 1)) continue;
                // The single argument word is converted to the parameter's type in the invariant
                // culture, e.g. "3" for an int parameter.
                object[] args = arg == null ? new object[0] : new[] { Convert.ChangeType(arg, parameters[0].ParameterType, CultureInfo.InvariantCulture) };
                found = true;
                // An exception thrown inside the called method is printed, and the remaining
                // behaviours are still tried.
                try { m.Invoke(behaviour, args); }
                catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException.GetType().Name + " in " + method + ": " + e.InnerException.Message); }
                // Only the first match on each behaviour is called, but every behaviour on the
                // object that has a match is called.
                break;
            }
        }
        if (!found) Console.WriteLine("No method " + method + " on " + objectName);
    }

    /// <summary>What a player would see: each active text, and each active animator's state.</summary>
    public static void Screen()
    {
        Console.WriteLine("-- screen: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            if (text.enabled) Console.WriteLine("text " + text.name + ": " + text.text.Replace("\n", " / "));
        foreach (Animator animator in UnityEngine.Object.FindObjectsOfType<Animator>())
            if (animator.enabled) Console.WriteLine("animator " + animator.name + ": " + animator.state);
    }
}
