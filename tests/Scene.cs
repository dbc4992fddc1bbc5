using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, as Unity's is, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh boat scene with a home folder of its own, driven by the example's commands.</summary>
public class Scene
{
    public readonly string Home = Path.Combine(Path.GetTempPath(), "boat-tests", Guid.NewGuid().ToString("N"));

    public Scene()
    {
        Directory.CreateDirectory(Home);
        Environment.SetEnvironmentVariable("HOME", Home);
        Directory.SetCurrentDirectory(Home);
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

    public GameObject this[string name]
    {
        get { return BoatScene.Find(name); }
    }

    public T Get<T>(string name) where T : class
    {
        return BoatScene.Find(name).GetComponent<T>();
    }
}
