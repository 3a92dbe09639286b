/*
 * Drives the level map through GameTest's text commands. A save is written in the callback given
 * to LaunchOnTheMap, and the dump from the "screen" command is searched for node paths, sprites
 * and texts. Clicks followed by Engine.Run move time forward so that scene switches can finish.
 * The obsolete list types are reached by name through reflection on the game assembly, and that
 * test passes as long as no exception is logged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MapTest : GameTest
{
    static string Scene() { return SceneManager.GetActiveScene().name; }

    /// <summary>Level 1 completed with two stars, level 2 open, level 3 locked, as LevelCompleted saves them.</summary>
    [Fact]
    public void TheMapShowsTheSavedProgressAndAnOpenPodStartsItsLevelWhereALockedOneDoesNot()
    {
        LaunchOnTheMap(() =>
        {
            // One value per level, in level order; the pods, stars and glow asserted below all
            // follow from these three values.
            SaveLevels(4, 2, 1);
            // The key is the world-info prefix plus world index 0, and the top bar's
            // StarsCollected text must read back this same 2.
            PlayerPrefs.SetInt(UserManager.WORLD_INFO_PREF + "0_TotalStarsCollected", 2);
        });
        string screen = Do("screen");
        Assert.Contains("Content/Level_1: [pod_unlocked]", screen);
        Assert.Contains("Content/Level_1/Stars: [stars_2]", screen);
        Assert.DoesNotContain("Content/Level_1/Glow", screen);
        Assert.Contains("Content/Level_2: [pod_unlocked]", screen);
        Assert.Contains("Content/Level_2/Glow: [pod_glow]", screen);
        Assert.Contains("Content/Level_3: [pod_locked]", screen);
        Assert.DoesNotContain("Content/Level_3/Stars", screen);
        Assert.Contains("TopBar/StarsCollected: \"2\"", screen);
        Assert.Contains("TopBar/StarsTotal: \"9\"", screen);
        Assert.Contains("TopBar/StagesCompleted: \"1\"", screen);
        Assert.Contains("TopBar/StagesTotal: \"3\"", screen);

        Do("click Level_3");
        // Three seconds of engine time is enough for a scene switch to finish had the locked pod
        // started one, so staying on Level_Menu shows that it did not.
        Engine.Run(3);
        Assert.Equal("Level_Menu", Scene());

        Do("click Level_2");
        Engine.Run(4);
        Assert.Equal("game", Scene());
        Assert.Equal(2, LevelManager.Instance.CurrentLevel().id);

        // Back on the map, the scroll centres on the level just played.
        LoadingManager.Instance.SwitchToScene("Level_Menu");
        Engine.Run(5);
        RectTransform pod = (RectTransform)Commands.Find("Level_2").transform;
        // With precision 0, both values are rounded to whole units before they are compared, so
        // the pod's world y must round to 640.
        Assert.Equal(640, pod.TransformPoint(Vector3.zero).y, 0);
    }

    /// <summary>The old map list (obsolete, so built by name) rescans while a child has no marker, and skips a marker with no level.</summary>
    [Fact]
    public void TheOldLevelListSkipsAMapLevelWithoutALevelEveryFrame()
    {
        GameObject list = new GameObject("List"), level = new GameObject("Level");
        list.AddComponent(typeof(LevelManager).Assembly.GetType("LevelList"));
        level.AddComponent<SpriteRenderer>();
        level.AddComponent(typeof(LevelManager).Assembly.GetType("MapLevel"));
        // The marker child has no level assigned and the Decoration child has no marker at all,
        // which keeps the list rescanning on every frame of the run below.
        level.transform.SetParent(list.transform);
        new GameObject("Decoration").transform.SetParent(list.transform);
        Engine.Run(0.1f);
        Assert.DoesNotContain(Debug.History, line => line.Key == LogType.Exception);
    }

    [Fact]
    public void WithEveryStageCompletedTheEndPanelShowsOnceAndItsStoryButtonSwitchesToTheComic()
    {
        LaunchOnTheMap(() =>
        {
            SaveLevels(4, 4, 4);
            PlayerPrefs.SetInt(UserManager.WORLD_INFO_PREF + "0_TotalStarsCollected", 1);
        });
        Assert.Contains("Popups/EndGamePanel/Explained", Do("screen"));
        // The flag is saved as 1 once the panel has been shown.
        Assert.Equal(1, PlayerPrefs.GetInt("player_info_EndGamePanelWasShown"));

        Do("click MapCanvas/Popups/EndGamePanel/Story");
        Engine.Run(4);
        Assert.Equal("Motion_Comix", Scene());
    }
}
