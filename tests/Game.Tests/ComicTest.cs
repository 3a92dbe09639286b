/*
 * Plays the Motion_Comix scene to check its final state and the return to the map, that a second
 * controller leaves the first in charge, that the strip ignores presses while entering, the touch
 * counts that leave early, and replays from settings. Scene and load state are polled frame by
 * frame under caps, so a stuck comic fails the test instead of hanging it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ComicTest : GameTest
{
    static string Scene() { return SceneManager.GetActiveScene().name; }

    static int SawComic() { return PlayerPrefs.GetInt("player_info_SawMotionComix"); }

    /// <summary>Runs the comic until its end starts the switch to the next scene.</summary>
    static void RunToTheEnd()
    {
        // Capped at 60 * 20 = 1200 frames; it stops as soon as the load state leaves
        // RUNNING_SCENE.
        for (int i = 0; i < 60 * 20 && LoadingManager.CurrentLoadState == SceneLoadState.RUNNING_SCENE; i++) Engine.Frame();
    }

    [Fact]
    public void AFirstLaunchPlaysEveryFrameToTheEndSavesThatItWasSeenAndTheNextLaunchGoesToTheMap()
    {
        Launch(6);
        Assert.Equal("Motion_Comix", Scene());
        Assert.Null(Do("click ComicStrip"));
        // A new player's skip button is locked: the tap does nothing.
        Assert.Contains("Main Camera/SkipButton: [comic_skip_locked]", Do("screen"));
        Do("click SkipButton");
        RunToTheEnd();

        // Once the comic ends no ABEvent object is left, and each frame's animated objects are
        // checked at their final values.
        Assert.Empty(Object.FindObjectsOfType<ABEvent>());
        Assert.Equal(new Vector3(0, -30, -10), Camera.main.transform.position);
        Transform kid = Commands.Find("Frame1/Kid").transform, ball = Commands.Find("Frame2/Ball").transform;
        Assert.Equal(0, kid.localPosition.x, 3);
        Assert.Equal(1, kid.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(180, ball.localEulerAngles.z, 3);
        Assert.Equal(1.5f, ball.localScale.x, 3);
        Assert.Equal(1, ball.localPosition.y, 3);
        Assert.Equal(new Vector3(0, 1, 0), Commands.Find("Frame3/Wall").transform.localPosition);
        Assert.True(Commands.Find("Frame3/Wall/sfx_comic_crash").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, Commands.Find("Frame3/Dust").GetComponent<SpriteRenderer>().color.a);

        Engine.Run(4);
        Assert.Equal("Level_Menu", Scene());
        Assert.Equal(1, SawComic());
        Restart();
        Launch(6);
        Assert.Equal("Level_Menu", Scene());
    }

    /// <summary>The kid's walk (the street frame's last, locking event) ends before the next frame comes.</summary>
    [Fact]
    public void ASecondControllerLeavesTheFirstInChargeAndTheNextFrameWaitsForTheLastLockingEvent()
    {
        Launch(5);
        ABController controller = ABController.Instance;
        new GameObject("Duplicate").AddComponent<ABController>();
        Engine.Frame();
        // The duplicate, added while the first controller is running, does not take over the
        // instance.
        Assert.Same(controller, ABController.Instance);

        Transform kid = Commands.Find("Frame1/Kid").transform;
        // Capped at 600 frames; it stops once the controller's current frame is no longer Frame1.
        for (int i = 0; i < 60 * 10 && controller.CurrentFrame.name == "Frame1"; i++) Engine.Frame();
        Assert.Equal("Frame2", controller.CurrentFrame.name);
        Assert.Equal(0, kid.localPosition.x, 3);
    }

    /// <summary>The comic strip's press answers only once the comic has entered.</summary>
    [Fact]
    public void TheComicStripDoesNotAnswerWhileTheComicIsEntering()
    {
        Launch();
        // Waits, under a 600-frame cap, until the comic scene is loaded and still in
        // ENTERING_SCENE, which is when the press must be ignored.
        for (int i = 0; i < 60 * 10 && (Scene() != "Motion_Comix" || LoadingManager.CurrentLoadState != SceneLoadState.ENTERING_SCENE); i++) Engine.Frame();
        Do("click ComicStrip");
        // The strip's line ends right after its sprite name, so the press added nothing to it.
        Assert.Contains("Main Camera/ComicStrip: [comic_strip]\n", Do("screen"));
    }

    [Fact]
    public void FiveTouchesGoToTheMapWithoutSavingAndSixEndTheComicEarly()
    {
        Launch(6);
        Do("touches 5");
        Engine.Run(4);
        Assert.Equal("Level_Menu", Scene());
        // Five touches leave without marking the comic as seen.
        Assert.Equal(0, SawComic());

        Restart();
        Launch(6);
        Assert.Equal("Motion_Comix", Scene());
        Do("touches 6");
        // The sixth touch saves the flag at once, before the scene has switched.
        Assert.Equal(1, SawComic());
        Engine.Run(4);
        Assert.Equal("Level_Menu", Scene());
    }

    [Fact]
    public void AReplayFromSettingsReturnsToTheMapAndOnceSmudgeIsUnlockedItsSkipButtonSkipsIt()
    {
        Launch(6);
        Do("touches 6");
        Engine.Run(4);
        Assert.Equal("Level_Menu", Scene());

        OpenComicsFromSettings();
        RunToTheEnd();
        Engine.Run(4);
        Assert.Equal("Level_Menu", Scene());
        // The replay flag is cleared once the map is back.
        Assert.False(SettingsManager.PLAYING_COMICS);
        Assert.Equal(1, SawComic());

        // Once Smudge is unlocked, the skip button in a replay returns straight to the map.
        UnlockInTheAssistStore(500, "Smudge");
        OpenComicsFromSettings();
        Do("click SkipButton");
        Engine.Run(4);
        Assert.Equal("Level_Menu", Scene());
    }
}
