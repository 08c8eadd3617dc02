using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays Unity's part: registers the scenes, loads MainMenu (or the scene named as the argument),
/// then runs the commands read from standard input, one a line, until the input ends.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.Register(Environment.GetEnvironmentVariable("BILLBOARD_URL"));
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "MainMenu");
        Engine.Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Commands.Run(line);
        }
        return 0;
    }
}
