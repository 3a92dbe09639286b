using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LoadingManagerTest : GameTest
{
    readonly List<string> m_events = new List<string>();

    void Listen()
    {
        LoadingManager.BeforeExitingScene += () => m_events.Add("BeforeExiting " + LoadingManager.CurrentLoadState);
        LoadingManager.ExitingScene += () => m_events.Add("Exiting " + LoadingManager.CurrentLoadState);
        LoadingManager.AfterExitingScene += () => m_events.Add("AfterExiting " + LoadingManager.CurrentLoadState);
        LoadingManager.BeforeEnteringScene += () => m_events.Add("BeforeEntering " + LoadingManager.CurrentLoadState + " in " + SceneManager.GetActiveScene().name);
        LoadingManager.EnteringScene += () => m_events.Add("Entering " + LoadingManager.CurrentLoadState);
        LoadingManager.AfterEnteringScene += () => m_events.Add("AfterEntering " + LoadingManager.CurrentLoadState);
        LoadingManager.SceneIsReady += () => m_events.Add("Ready " + LoadingManager.CurrentLoadState);
    }

    [Fact]
    public void EscapeGoesBackToTheLastSceneAndAButtonSwitchesWithTheEventsInOrderWhilePaused()
    {
        LaunchOnTheMap();
        Assert.Equal("Logo", LoadingManager.lastScene);
        Do("key Escape");
        Engine.Run(3.5f);
        Assert.Equal("Logo", SceneManager.GetActiveScene().name);
        // The managers the logo makes again destroy themselves: the kept ones go on.
        Assert.Single(Object.FindObjectsOfType<GameManager>());
        Engine.Run(6);
        Assert.Equal("Level_Menu", SceneManager.GetActiveScene().name);

        // The side menu pauses the map; Settings' Comics button switches.
        Listen();
        OpenComicsFromSettings();
        Assert.Equal("Level_Menu", LoadingManager.lastScene);
        Assert.Equal(new[]
        {
            "BeforeExiting PRE_EXITING_SCENE", "Exiting EXITING_SCENE", "AfterExiting POST_EXITING_SCENE",
            "BeforeEntering PRE_ENTERING_SCENE in Motion_Comix", "Entering ENTERING_SCENE",
            "AfterEntering POST_ENTERING_SCENE", "Ready RUNNING_SCENE",
        }, m_events);

        // Five fingers held ask SkipIntro for the map on every frame: one switch is made.
        m_events.Clear();
        Do("touches 5 1");
        Engine.Run(5);
        Assert.Equal("Level_Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(7, m_events.Count);
    }

    [Fact]
    public void ASceneLoadedStraightThroughSceneManagerStillEnters()
    {
        Launch(1.5f);
        Listen();
        SceneManager.LoadScene("Level_Menu");
        Engine.Run(3);
        Assert.Equal(new[]
        {
            "BeforeEntering PRE_ENTERING_SCENE in Level_Menu", "Entering ENTERING_SCENE",
            "AfterEntering POST_ENTERING_SCENE", "Ready RUNNING_SCENE",
        }, m_events);
    }

    /// <summary>
    /// A group on the map goes off with its objects as the map is left. Of two panels kept across the
    /// switch, the one that only fades ends faded out after the next scene is entered, and the one that
    /// does not fade out keeps its colour while it slides away.
    /// </summary>
    [Fact]
    public void GroupsAndKeptPanelsFollowTheSceneEventsAsTheyAreSet()
    {
        LaunchOnTheMap();
        GameObject shown = Wiring.Child(null, "Shown");
        ActivatableGroup group = Wiring.Add<ActivatableGroup>(null, "Group").Set("activatableObjects", new[] { shown });
        LoadableInterface fading = KeptPanel("Fading");
        fading.shiftIn = fading.shiftOut = false;
        LoadableInterface sliding = KeptPanel("Sliding");
        sliding.FadeOut = false;
        sliding.InvisiblePosition = new Vector3(0, 1280, 0);
        Engine.Run(0);

        LoadingManager.Instance.SwitchToScene("Level_Menu");
        Engine.Run(0.1f);
        Assert.False(group.gameObject.activeSelf);
        Assert.False(shown.activeSelf);
        RunUntil(SceneLoadState.RUNNING_SCENE);
        Engine.Run(0.5f);
        Assert.Equal(1, sliding.image.color.a);
        Assert.InRange(sliding.transform.localPosition.y, 100, 1200);
        Engine.Run(1);
        Assert.Equal(0, fading.image.color.a);
    }

    /// <summary>A UI image loaded with its scene fades in as the scene is entered and out as it is left.</summary>
    [Fact]
    public void AnImageThatLoadsWithItsSceneFadesInAndOut()
    {
        LaunchOnTheMap();
        Image image = null;
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (image != null) return;
            GameObject fader = new GameObject("Fader");
            fader.SetActive(false);
            image = fader.AddComponent<Image>();
            fader.AddComponent<LoadableObject>().LoadMode = LoadMode.FADE_FROM;
            fader.SetActive(true);
        };
        LoadingManager.Instance.SwitchToScene("Level_Menu");
        RunUntil(SceneLoadState.ENTERING_SCENE);
        Engine.Run(0.5f);
        Assert.InRange(image.color.a, 0.3f, 0.7f);

        RunUntil(SceneLoadState.RUNNING_SCENE);
        Assert.Equal(1, image.color.a);
        LoadingManager.Instance.SwitchToScene("Level_Menu");
        RunUntil(SceneLoadState.EXITING_SCENE);
        Engine.Run(0.5f);
        Assert.InRange(image.color.a, 0.3f, 0.7f);
    }

    static void RunUntil(SceneLoadState state)
    {
        while (LoadingManager.CurrentLoadState != state) Engine.Run(0);
    }

    static LoadableInterface KeptPanel(string name)
    {
        LoadableInterface panel = Wiring.Add<Image>(null, name).gameObject.AddComponent<LoadableInterface>();
        Object.DontDestroyOnLoad(panel.gameObject);
        return panel;
    }
}
