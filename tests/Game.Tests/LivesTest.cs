/*
 * Checks the lives counter: lives regenerate one per period from a saved timestamp, including
 * across a restart; a full count rewrites the timestamp to now; and the counter follows lives
 * taken and given. Lives() reads LivesSystem's field directly, and RunGameSeconds advances game
 * time in quarter-second frames.
 */
using System;
using UnityEngine;
using Xunit;

public class LivesTest : GameTest
{
    const string LivesKey = "LivesSystemCurrentPlayerLives", StampKey = "LivesSystemLastLifeAcquisition";

    static int Lives() { return LivesSystem.Instance.m_currentLives; }

    static void RunGameSeconds(float seconds)
    {
        // Time advances in fixed 0.25 s frames, so 470 s is 1880 frames.
        for (float t = 0; t < seconds; t += 0.25f) Engine.Frame(0.25f);
    }

    [Fact]
    public void LostLivesComeBackOnePerPeriodEvenAcrossARestart()
    {
        LaunchOnTheMap(() =>
        {
            PlayerPrefs.SetInt(LivesKey, 7);
            // A stamp 1300 s in the past brings two lives back on launch, 7 → 9.
            PlayerPrefs.SetString(StampKey, DateTime.Now.AddSeconds(-1300).ToString());
        });
        Assert.Equal(9, Lives());
        Assert.Contains("LivesCount: \"9\"", Do("screen"));

        Restart();
        Launch(6);
        Assert.Equal(9, Lives());
        // The next life is 500 s away, give or take the real seconds the launches took.
        RunGameSeconds(470);
        Assert.Equal(9, Lives());
        RunGameSeconds(50);
        Assert.Equal(10, Lives());
        Assert.Contains("LivesCount: \"10\"", Do("screen"));
    }

    [Fact]
    public void AFullCountRewritesTheStampToNow()
    {
        // No lives key is saved, so the count is full at 10 and the three-day-old stamp is
        // replaced.
        LaunchOnTheMap(() => PlayerPrefs.SetString(StampKey, DateTime.Now.AddDays(-3).ToString()));
        Assert.Equal(10, Lives());
        Assert.True((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString(StampKey))).TotalSeconds < 5);
    }

    [Fact]
    public void TheCounterFollowsLivesTakenAndGiven()
    {
        LaunchOnTheMap();
        // RemoveLives returns how many lives it took: three of the ten.
        Assert.Equal(3, LivesSystem.Instance.RemoveLives(3));
        Assert.Contains("LivesCount: \"7\"", Do("screen"));
        LivesSystem.Instance.AddLives(1);
        Assert.Contains("LivesCount: \"8\"", Do("screen"));
    }
}
