using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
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
    protected static void Restart()
    {
        Application.Quit();
        Engine.Reset();
        ResetStatics();
    }

    /// <summary>
    /// A later launch on the map: a first launch creates the profile, the comic is marked as seen and the
    /// first-run overlay as done, changeSave changes the save further, and the game starts again until the
    /// map is ready.
    /// </summary>
    protected static void LaunchOnTheMap(Action changeSave = null)
    {
        Launch(1);
        PlayerPrefs.SetInt("player_info_SawMotionComix", 1);
        PlayerPrefs.SetInt("FirstRun", 1);
        if (changeSave != null) changeSave();
        Restart();
        Launch(6);
        Assert.Equal("Level_Menu", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// A later launch on the map with the saved flags set and the levels' saved status (1 locked, 2 open,
    /// 4 completed); then the level's pod is tapped.
    /// </summary>
    protected static void PlayFromTheMap(int level, int[] status, params string[] flags)
    {
        LaunchOnTheMap(() =>
        {
            PlayerPrefs.SetInt("player_info_CompletedTutorial", 1);
            foreach (string flag in flags) PlayerPrefs.SetInt(flag, 1);
            SaveLevels(status);
        });
        Play(level);
    }

    /// <summary>On the map: the level's pod is tapped and the level runs until it has started.</summary>
    protected static void Play(int level)
    {
        Do("click Level_" + level);
        Engine.Run(5);
        Assert.Equal("game", SceneManager.GetActiveScene().name);
    }

    /// <summary>On the map: the side menu's Settings, then Comics, and the comic scene is running.</summary>
    protected static void OpenComicsFromSettings()
    {
        Do("click MenuButton");
        Do("click MapCanvas/Menu/Settings");
        Do("click MapCanvas/Popups/Settings/Comics");
        Engine.Run(4);
        Assert.Equal("Motion_Comix", SceneManager.GetActiveScene().name);
    }

    /// <summary>On the map: candy is credited as a reward is, and the assists named are unlocked in the assist store.</summary>
    protected static void UnlockInTheAssistStore(int candy, params string[] assists)
    {
        CandyManager.Instance.AddCandyFree(candy, true);
        Do("click AssistStore");
        foreach (string assist in assists)
        {
            Do("click MapCanvas/Popups/AssistStorePanel/" + assist + "/Buy");
            Do("click MapCanvas/Popups/AssistConfirm/OK");
        }
        Do("click MapCanvas/Popups/AssistStorePanel/Close");
    }

    /// <summary>
    /// Saves levels 1, 2... with the statuses given (1 locked, 2 open, 4 completed), each where the game
    /// saved it last, or else in a slot of its own.
    /// </summary>
    protected static void SaveLevels(params int[] status)
    {
        for (int id = 1; id <= status.Length; id++)
        {
            int slot = Enumerable.Range(0, 100).FirstOrDefault(i => PlayerPrefs.GetInt(UserManager.WORLD_INFO_PREF + i + "_ID") == id, id - 1);
            PlayerPrefs.SetInt(UserManager.WORLD_INFO_PREF + slot + "_ID", id);
            PlayerPrefs.SetInt(UserManager.WORLD_INFO_PREF + slot + "_Status", status[id - 1]);
        }
    }

    /// <summary>Starts the program as the host does and runs frames for the given seconds.</summary>
    protected static void Launch(float seconds = 0)
    {
        Game.Start();
        if (seconds > 0) Engine.Run(seconds);
    }

    /// <summary>Runs a host command and gives back what it prints.</summary>
    protected static string Do(string command) { return Commands.Execute(command); }

    static Dictionary<FieldInfo, object> s_initialStatics;

    /// <summary>
    /// Puts the static fields of the game's own classes back to the values they had before any test ran
    /// (collections and arrays as fresh copies), as a new process would have them.
    /// </summary>
    static void ResetStatics()
    {
        if (s_initialStatics == null)
        {
            s_initialStatics = new Dictionary<FieldInfo, object>();
            foreach (Type type in typeof(LevelManager).Assembly.GetTypes())
                if (type.Namespace == null && !type.ContainsGenericParameters)
                    foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) s_initialStatics[f] = f.GetValue(null);
            return;
        }
        foreach (KeyValuePair<FieldInfo, object> pair in s_initialStatics) pair.Key.SetValue(null, Fresh(pair.Value));
    }

    static object Fresh(object value)
    {
        if (value is Array) return ((Array)value).Clone();
        if (value == null || value is string || value is Delegate || value.GetType().IsValueType) return value;
        try { return Activator.CreateInstance(value.GetType(), value); }
        catch (MissingMethodException) { return value; }
    }

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(PrefsFile);
    }
}
