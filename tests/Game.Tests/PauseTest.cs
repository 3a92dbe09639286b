/*
 * Plays level 1 from the map and checks the pause menu, the resume countdown, a pause requested by
 * another caller, and quitting. Freezing is proven with Time.timeScale and with snapshots of the
 * lowest ball's position and of LevelManager.TimeElapsed, taken a second apart. The menu's state
 * is read by comparing its transform with the MenuVisible and MenuHidden marker objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PauseTest : GameTest
{
    [Fact]
    public void PauseFreezesAndContinueResumesAfterTheCountdown()
    {
        PlayFromTheMap(1, new[] { 2 });
        Do(PlayTest.KickOffTap);
        Do("wait 0.5");
        Do("click Pause");
        // The snapshot is taken one second after the click and the comparison a second after that,
        // so any motion in that span would show.
        Do("wait 1");
        Vector3 ball = Ball.GetLowestHeightBall().transform.position;
        float time = LevelManager.Instance.TimeElapsed;
        Do("wait 1");
        string screen = Do("screen");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(ball, Ball.GetLowestHeightBall().transform.position);
        Assert.Equal(time, LevelManager.Instance.TimeElapsed);
        Assert.Equal(Commands.Find("GameMenu/MenuVisible").transform.position, Commands.Find("GameMenu/Menu").transform.position);
        Assert.Contains("\nOverlay: [overlay]", screen);
        Assert.DoesNotContain("GameMenu/Pause", screen);

        Do("click Continue");
        Do("wait 1");
        Assert.Contains("TimeManager/Countdown: [countdown_", Do("screen"));
        // One second into the countdown, time is still stopped; the 1.5 s wait below runs past the
        // countdown's end.
        Assert.Equal(0, Time.timeScale);
        Do("wait 1.5");
        screen = Do("screen");
        Assert.Equal(1, Time.timeScale);
        Assert.NotEqual(ball, Ball.GetLowestHeightBall().transform.position);
        Assert.Contains("GameMenu/Pause: [pause] (button)", screen);
        Assert.DoesNotContain("TimeManager/Countdown", screen);
        Assert.Equal(Commands.Find("GameMenu/MenuHidden").transform.position, Commands.Find("GameMenu/Menu").transform.position);
    }

    /// <summary>With levels 1 and 2 completed a level takes three lives from the lives system.</summary>
    [Fact]
    public void QuittingRefundsTheRemainingLivesAndReturnsToTheMap()
    {
        PlayFromTheMap(1, new[] { 4, 4, 2 });
        // 7 lives remain after the three taken for the level. Losing one ball and quitting brings
        // the count to 9, so 2 come back: the three taken minus the one lost.
        Assert.Equal(7, PlayerPrefs.GetInt("LivesSystemCurrentPlayerLives"));
        EndOfLevelTest.LoseABall();
        Do("click Pause");
        Do("click Quit");
        // The loading banner takes a second tap while the scene unloads.
        Assert.Equal("nothing to click on Quit", Do("click Quit"));
        // Four seconds let the unload and the map load finish before the scene and the saved lives
        // are read.
        Do("wait 4");
        Assert.Equal("Level_Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(9, PlayerPrefs.GetInt("LivesSystemCurrentPlayerLives"));
        Assert.Contains("Lives/LivesCount: \"9\"", Do("screen"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(TimeManager.Instance.IsPaused);
        Assert.True(EndOfLevelTest.Logged("Analytics LevelQuit", "livesLost: 1"));
    }

    /// <summary>A pause asked for during the countdown holds until it is released, and then play resumes.</summary>
    [Fact]
    public void APauseDuringTheCountdownHoldsUntilReleased()
    {
        PlayFromTheMap(1, new[] { 2 });
        Do("click Pause");
        Do("click Continue");
        Do("wait 1");
        // Pause and UnPause take the requester, here the player. The pause holds until that same
        // object releases it, and the countdown does not show while it holds.
        TimeManager.Instance.Pause(Player.Instance);
        Do("wait 2");
        Assert.Equal(0, Time.timeScale);
        Assert.True(TimeManager.Instance.IsPaused);
        Assert.DoesNotContain("TimeManager/Countdown", Do("screen"));

        TimeManager.Instance.UnPause(Player.Instance);
        Do("wait 1.5");
        Assert.Equal(1, Time.timeScale);
        Assert.False(TimeManager.Instance.IsPaused);
    }
}
