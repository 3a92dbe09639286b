using UnityEngine;
using Xunit;

public class TutorialTest : GameTest
{
    const string RequiredSeen = "player_info_CompletedRequiredBrickTutorial";

    /// <summary>Level 2 has a required brick in its second layer (and an explosive one in the first).</summary>
    [Fact]
    public void ARequiredBrickTutorialShowsOncePausesUntilOkAndIsSaved()
    {
        PlayFromTheMap(2, new[] { 4, 2 }, "player_info_CompletedExplosiveBrickTutorial");
        float time = LevelManager.Instance.TimeElapsed;
        Do("wait 3");
        string screen = Do("screen");
        Assert.Contains("Tutorials/RequiredBrick: [tutorial_requiredbrick]", screen);
        Assert.True(TimeManager.Instance.IsPaused);
        Assert.Equal(time, LevelManager.Instance.TimeElapsed);

        Do("click Tutorials/OK");
        Do("wait 2.5");
        screen = Do("screen");
        Assert.DoesNotContain("Tutorials/RequiredBrick", screen);
        Assert.DoesNotContain("Tutorials/OK", screen);
        Assert.False(TimeManager.Instance.IsPaused);

        Do("click Pause");
        Do("click Quit");
        Do("wait 4");
        Assert.Equal(1, PlayerPrefs.GetInt(RequiredSeen));
        Do("click Level_2");
        Do("wait 5");
        Assert.DoesNotContain("Tutorials/RequiredBrick", Do("screen"));
        Assert.False(TimeManager.Instance.IsPaused);
    }

    /// <summary>The hands hinting at moving slide away after more than five taps and moves.</summary>
    [Fact]
    public void TheKickOffHintShowsByTheKneeUntilThePlayerIsTappedAndTheHandsUntilHeMoves()
    {
        PlayFromTheMap(1, new[] { 2 });
        Do("wait 3");
        string screen = Do("screen");
        Assert.Contains("Player/KickHint: [hand_kick]", screen);
        Assert.Contains("Tutorials/Hands/HandLeft: [hand_left]", screen);
        Do(PlayTest.KickOffTap);
        Assert.DoesNotContain("Player/KickHint", Do("screen"));

        for (int i = 0; i < 5; i++) Do("key D");
        Assert.Contains("Tutorials/Hands/HandRight: [hand_right]", Do("screen"));
        Do("wait 0.5");
        Assert.DoesNotContain("Tutorials/Hands/Hand", Do("screen"));
    }

    /// <summary>
    /// Level 1 before its tutorial is done: holding the ball is followed by the kick-off page under the same
    /// pause; OK works only after the page's minimum time, and the last one marks the kick-off as seen.
    /// </summary>
    [Fact]
    public void AChainedTutorialKeepsThePauseUntilTheOkOfItsLastPage()
    {
        LaunchOnTheMap(() => SaveLevels(2));
        Play(1);
        Assert.Contains("Tutorials/Hold: [tutorial_hold]", Do("screen"));
        Do("wait 3");
        Do("click Tutorials/OK");
        string screen = Do("screen");
        Assert.DoesNotContain("Tutorials/Hold", screen);
        Assert.Contains("Tutorials/KickOff: [tutorial_kickoff]", screen);
        Assert.Contains("Tutorials/OK: [ok] (button, not interactable)", screen);
        Assert.True(TimeManager.Instance.IsPaused);
        Do("click Tutorials/OK");
        Assert.Contains("Tutorials/KickOff", Do("screen"));

        Do("wait 3");
        Do("click Tutorials/OK");
        Do("wait 2.5");
        Assert.DoesNotContain("Tutorials/KickOff", Do("screen"));
        Assert.False(TimeManager.Instance.IsPaused);
        Assert.True(UserManager.PlayerInfo.CompletedKickoffTutorial);
    }

    /// <summary>A second tutorial canvas waking beside the level's own is the one removed.</summary>
    [Fact]
    public void ASecondTutorialCanvasGoesAndTheLevelsOwnStays()
    {
        PlayFromTheMap(1, new[] { 2 });
        TutorialManagerUI first = TutorialManagerUI.Instance;
        Object.Instantiate(first.gameObject);
        Engine.Run(0.1f);
        Assert.True(first != null);
        Assert.Single(Object.FindObjectsOfType<TutorialManagerUI>());
    }
}
