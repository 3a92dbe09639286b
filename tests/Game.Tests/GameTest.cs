using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh process would: a fresh engine, the game's static state back to its
/// initial values, and a fresh PlayerPrefs file.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string PrefsFile = Path.GetTempFileName();

    protected GameTest()
    {
        File.Delete(PrefsFile);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
        Debug.WriteToConsole = false;
        Engine.Reset();
        ResetStatics();
    }

    /// <summary>Quits the game as the device would; the next start reads the same saved file.</summary>
    protected void Restart()
    {
        Application.Quit();
        Engine.Reset();
        ResetStatics();
    }

    /// <summary>Starts the program as the host does and runs frames for the given seconds.</summary>
    protected static void Launch(float seconds = 0)
    {
        Game.Start();
        if (seconds > 0) Engine.Run(seconds);
    }

    /// <summary>Runs a host command and gives back what it prints.</summary>
    protected static string Do(string command) { return Commands.Execute(command); }

    /// <summary>Clears the static fields of the game's own classes and runs their static initializers again.</summary>
    static void ResetStatics()
    {
        foreach (Type type in typeof(LevelManager).Assembly.GetTypes())
        {
            if (type.Namespace != null || type.ContainsGenericParameters || type.IsEnum) continue;
            FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            foreach (FieldInfo f in fields)
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (fields.Length > 0 && type.TypeInitializer != null) type.TypeInitializer.Invoke(null, null);
        }
    }

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(PrefsFile);
    }
}
