using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts with an empty engine and empty PlayerPrefs in a file of its own.</summary>
public abstract class EngineTest : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected EngineTest()
    {
        Host.Quiet = true;
        Host.Reset();
        PlayerPrefs.File = prefs;
        Environment.SetEnvironmentVariable("ADS_NO_REWARDED_VIDEO", null);
    }

    public void Dispose() => File.Delete(prefs);
}

/// <summary>A test that plays a scene as example/ builds it, driven by the player's commands.</summary>
public abstract class SceneTest : EngineTest
{
    protected SceneTest() => Program.RegisterScenes();

    protected static void Load(string scene) => Program.Run(new[] { "load", scene });
    protected static void Do(string command) => Program.Run(Program.Words(command));
    protected static GameObject Obj(string name) => Program.Any(name);
    protected static T Get<T>(string name) => Program.Any(name).GetComponent<T>();
    protected static bool Shown(string name) => Program.Any(name).activeInHierarchy;
    /// <summary>Plays level n as the level screen chose it, past the intro and the level's animation.</summary>
    protected static void Level(int n, int weapon = 0)
    {
        PlayerPrefs.SetInt("WeaponPicked", weapon > 0 ? 1 : 0);
        PlayerPrefs.SetInt("FirstAnim", 1);
        PlayerPrefs.SetInt("FirstTime", 1);
        PlayerPrefs.SetInt("SecFirstTime", 1);
        PlayerPrefs.SetInt("Weapon", weapon);
        PlayerPrefs.SetInt("Level", n);
        Load("Gameplay");
        if (n == 1) Do("send Level1_Cutscene StartGameplay");
        Do("wait 1");
    }

    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
}
