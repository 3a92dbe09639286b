using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine and a fresh PlayerPrefs file.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string PrefsFile = Path.GetTempFileName();

    protected GameTest()
    {
        File.Delete(PrefsFile);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
        Debug.WriteToConsole = false;
        Engine.Reset();
    }

    /// <summary>Quits the game as the device would and starts the engine again on the same saved file.</summary>
    protected void Restart()
    {
        Application.Quit();
        Engine.Reset();
    }

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(PrefsFile);
    }
}
