using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Every test starts from a clean world: the engine reset, saved data in a temp folder,
/// and the Menu scene loaded as the program loads it.</summary>
public abstract class World : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected World()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder);
        Engine.Echo = false;
        UnityEngine.Random.InitState(7);
        Program.Boot();
    }

    /// <summary>Runs the program's own commands.</summary>
    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static bool Logged(string text) => Engine.Logs.Any(l => l.Contains(text));

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
    }
}
