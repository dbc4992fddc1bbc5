using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is static, as Unity's is, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh boat scene with a home folder of its own, driven by the example's commands.</summary>
public class Scene
{
    public readonly string Home;
    readonly StringWriter log = new StringWriter();

    /// <summary>A new run; with a home folder given, a later run of the same player.</summary>
    public Scene(string home = null)
    {
        Home = home ?? Path.Combine(Path.GetTempPath(), "boat-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Home);
        Environment.SetEnvironmentVariable("HOME", Home);
        Directory.SetCurrentDirectory(Home);
        Console.SetOut(log);
        Commands.Launch();
    }

    /// <summary>Runs the commands, one a line.</summary>
    public void Run(string lines)
    {
        foreach (string line in lines.Split('\n'))
            Commands.Run(line);
    }

    /// <summary>Starts the game from the main menu.</summary>
    public void Play()
    {
        Run("press Space\nsend FadeCanvas gameState\nframes 1");
    }

    /// <summary>How many lines the game has logged that contain this text.</summary>
    public int Logged(string text)
    {
        return Regex.Matches(log.ToString(), Regex.Escape(text)).Count;
    }

    public GameObject this[string name]
    {
        get { return BoatScene.Find(name); }
    }

    public T Get<T>(string name) where T : class
    {
        return BoatScene.Find(name).GetComponent<T>();
    }
}
