using System;
using System.IO;
using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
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

    /// <summary>Sets saved values while in the menu, then starts offline play.</summary>
    protected static void EnterGameplay(params (int slot, int value)[] saves)
    {
        Do("click OfflineButton");
        foreach (var (slot, value) in saves) GameManager.instance.VarSaves[slot] = value;
        Do("click PlayButton", "wait 1");
    }

    /// <summary>Wave 0: zombie, runner, golem, shaman; wave 1: fire head; wave 2: golem, green shaman.</summary>
    protected static Transform Prefab(int wave, int index) => Find<SpawnerMobs>("Spawner").waves[wave].enemy[index];

    /// <summary>An enemy of the spawner's waves, placed on the ground.</summary>
    protected static GameObject Spawn(int wave, int index, float x, float z) =>
        UnityEngine.Object.Instantiate(Prefab(wave, index), new Vector3(x, 0, z), Quaternion.identity).gameObject;

    protected static bool Playing(string sound) =>
        AudioManager.instance.sfx.Concat(AudioManager.instance.music).First(s => s.name == sound).source.isPlaying;

    /// <summary>The logged-in player's statistic, as the server answers.</summary>
    protected static int Stat(string name)
    {
        int value = -1;
        PlayFabClientAPI.GetPlayerStatistics(new GetPlayerStatisticsRequest(), r => value = r.Statistics.Single(s => s.StatisticName == name).Value, null);
        return value;
    }

    protected static bool Logged(string text) => Engine.Logs.Any(l => l.Contains(text));

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
    }
}
