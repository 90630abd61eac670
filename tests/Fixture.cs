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
    }

    public void Dispose() => File.Delete(prefs);
}
