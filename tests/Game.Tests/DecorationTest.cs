/*
 * Runs the map and level 1 with their decoration and checks the moving parts, fitting, cloud
 * replacement and the debug panel. The other tests cover brick fading by stage, a hidden Star, the
 * curtain clouds carried across a scene switch, and SmartPrefs round trips. Most tests start from
 * a save where level 1 is done, and the checks read transforms, colors and the screen dump.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DecorationTest : GameTest
{
    static GameObject Find(string path) { return Commands.Find(path); }

    /// <summary>
    /// Compares x and y only, because the Vector3 converts to a Vector2, within 0.001; a failure
    /// message shows both values.
    /// </summary>
    static void Near(Vector2 expected, Vector3 actual) { Assert.True(Vector2.Distance(expected, actual) < 0.001f, expected + " " + actual); }

    /// <summary>The save for a later launch on the map: 250 candy, level 1 completed with a score of 420.</summary>
    static void LevelOneDone()
    {
        PlayerPrefs.SetInt("player_info_CompletedTutorial", 1);
        PlayerPrefs.SetInt("player_info_Candy", 250);
        SaveLevels(4);
        // This score is what the debug panel later shows as Sc(00420), padded to five digits.
        PlayerPrefs.SetInt(UserManager.WORLD_INFO_PREF + "0_Score", 420);
    }

    [Fact]
    public void TheMapAndALevelRunWithTheirDecorationWithoutAnErrorAndDebugShowsTheSavedValues()
    {
        LaunchOnTheMap(LevelOneDone);
        Transform windmill = Find("Windmill").transform;
        float turned = windmill.localEulerAngles.z;
        Engine.Run(0.5f);
        // Any change of angle shows that the windmill is turning.
        Assert.NotEqual(turned, windmill.localEulerAngles.z);
        Assert.Equal(2, Find("Bushes").GetComponentsInChildren<Image>().Length);
        Transform curtain = Find("SwitchCurtain").transform;
        // The switch curtain waits raised at y 1280 and is down at 0 once a level has been picked.
        Assert.Equal(1280, curtain.localPosition.y);

        Do("click Level_1");
        Engine.Run(2);
        Assert.Equal(0, curtain.localPosition.y);
        Engine.Run(5);
        Assert.Equal("game", SceneManager.GetActiveScene().name);
        // The level asset's own background, which ContentManager puts up, fitted to the view.
        Assert.Contains("LevelBackground: [bg_level_1]", Do("screen"));
        Near(new Vector2(3 / 7.2f, 16 / 3f / 12.8f), Find("LevelBackground").transform.localScale);
        Assert.Equal(100 / 240f, Find("LevelArt").transform.localScale.x, 3);
        Near(new Vector2(2.55f, 4.8f), Find("Sun").transform.position);
        Assert.Equal(16 / 3f - 0.15f, Find("TopTrim").transform.position.y, 3);
        Color sun = Find("Sun").GetComponent<Renderer>().material.color;
        Engine.Run(0.5f);
        Assert.NotEqual(sun, Find("Sun").GetComponent<Renderer>().material.color);
        Assert.Equal(3, Find("Sky").GetComponentsInChildren<Cloud>().Length);
        // A cloud drifted past the edge is replaced, not kept off screen.
        Find("Sky").GetComponentInChildren<Cloud>(false).transform.position = new Vector3(5.5f, 4, 0);
        Engine.Run(0.1f);
        // The count stays at three after the replacement.
        Assert.Equal(3, Find("Sky").GetComponentsInChildren<Cloud>().Length);
        Assert.DoesNotContain(Debug.History, line => line.Key == LogType.Error || line.Key == LogType.Exception);

        // With --debug, from a folder of its own, as the dump writes into LevelData there.
        string cwd = Directory.GetCurrentDirectory();
        // A new random folder under the temp path, so the dump's LevelData folder starts empty and
        // Assert.Single sees only this run's file.
        string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        Directory.SetCurrentDirectory(folder);
        try
        {
            Restart();
            // true starts the game with debugging on.
            Game.Start(true);
            Engine.Run(6);
            string screen = Do("screen");
            Assert.Contains("DebugPanel/PlayerInfo_CASH: \"Cash: 250\"", screen);
            Assert.Contains("ID(1) gSt(---) gC(N) Sc(00420)", screen);
            Assert.Contains("\"http://itween.pixelplacement.com\" (button)", screen);
            // Parsed with the invariant culture so that the decimal point does not depend on the
            // current culture.
            Assert.InRange(float.Parse(Find("MapCanvas/DebugPanel/FPS").GetComponent<Text>().text, System.Globalization.CultureInfo.InvariantCulture), 59, 61);
            Do("click DumpLevelData");
            Assert.Contains("Sc(00420)", File.ReadAllText(Assert.Single(Directory.GetFiles("LevelData"))));

            // The comic book in the side menu wiggles, and the wiggle's end replays the comic.
            Do("click MenuButton");
            Do("click ComicBook");
            Engine.Run(4);
            Assert.Equal("Motion_Comix", SceneManager.GetActiveScene().name);
        }
        finally
        {
            // Restored before the recursive delete, so later tests do not run in a removed folder.
            Directory.SetCurrentDirectory(cwd);
            Directory.Delete(folder, true);
        }
    }

    /// <summary>The floating bricks start fading at 0 stages and are gone at all 3.</summary>
    [Fact]
    public void TheMapsFloatingBricksFadeOutAsStagesAreCompleted()
    {
        LaunchOnTheMap(() => SaveLevels(4, 2, 1));
        // An alpha of 2/3 is a third of the way from fully shown to gone.
        Assert.Equal(2 / 3f, Find("MapCanvas/Map/Content/FloatingBricks/Brick_1").GetComponent<Image>().color.a, 3);
    }

    [Fact]
    public void AStarSetHiddenStaysHiddenWhenItStartsAndIsTurnedOn()
    {
        Star star = new GameObject("Star").AddComponent<Star>();
        GameObject on = new GameObject("On"), off = new GameObject("Off");
        // Set before the first frame, so the Star is already hidden when it first runs.
        star.Set("starOn", on).Set("starOff", off).Set("isVisible", false);
        Engine.Frame();
        star.SetOn(true);
        // Turned on while hidden, neither child becomes active.
        Assert.False(on.activeSelf || off.activeSelf);
        star.SetVisible(true);
        // Only once it is made visible does the on child show, while the off child stays inactive.
        Assert.True(on.activeSelf && !off.activeSelf);
    }

    [Fact]
    public void TheCloudsCloseOverTheViewWhenALevelIsLeftAndPartInTheNextScene()
    {
        LaunchOnTheMap(LevelOneDone);
        Do("click Level_1");
        Engine.Run(6);
        Transform cloud = Find("CurtainCloudLeft").transform;
        // Inside the level the left curtain cloud sits at local x -4.
        Assert.Equal(-4, cloud.localPosition.x, 3);

        LoadingManager.Instance.SwitchToScene("Level_Menu");
        Engine.Run(1.2f);
        // Partway through the switch the cloud has been taken out of its parent, which lets it
        // outlive the level scene.
        Assert.Null(cloud.parent);
        Near(new Vector2(0.7f, 8 / 3f), cloud.position);
        Engine.Run(1.5f);
        Assert.Equal("Level_Menu", SceneManager.GetActiveScene().name);
        // Unity's == treats a destroyed object as null, so this shows the cloud survived the scene
        // change, and the next check shows it was destroyed later.
        Assert.True(cloud != null);
        Engine.Run(2.5f);
        Assert.True(cloud == null);
    }

    /// <summary>What a developer might keep through SmartPrefs: a negative long, a string left unset, a bool array.</summary>
    struct Record { public long Id; public string Name; public bool[] Flags; }

    [Fact]
    public void SmartPrefsReadsBackARecordWithANegativeLongAnUnsetStringAndABoolArray()
    {
        SmartPrefs.SetStruct("record", new Record { Id = -42, Name = null, Flags = new[] { true, false, true } });
        Record read = SmartPrefs.GetStruct<Record>("record");
        Assert.Equal(-42, read.Id);
        // The unset string comes back empty, not null.
        Assert.Equal("", read.Name);
        Assert.Equal(new[] { true, false, true }, read.Flags);

        SmartPrefs.SetArray("flags", new[] { false, true });
        Assert.Equal(new[] { false, true }, SmartPrefs.GetArray<bool>("flags"));
    }

    /// <summary>A curtain cloud switched off before the level is entered is destroyed there, not animated.</summary>
    [Fact]
    public void ACloudInactiveWhenTheLevelIsEnteredDoesNotStopTheNextSwitch()
    {
        LaunchOnTheMap(LevelOneDone);
        // Deactivates the cloud as soon as the level scene loads, before the level is entered.
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "game") Find("CurtainCloudLeft").SetActive(false); };
        Play(1);
        LoadingManager.Instance.SwitchToScene("Level_Menu");
        // Reaching Level_Menu shows that the inactive cloud did not hold up the switch.
        Engine.Run(5);
        Assert.Equal("Level_Menu", SceneManager.GetActiveScene().name);
    }
}
