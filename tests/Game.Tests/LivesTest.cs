using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LivesTest : GameTest
{
    const string LivesKey = "LivesSystemCurrentPlayerLives", StampKey = "LivesSystemLastLifeAcquisition";

    static LivesSystem StartLives()
    {
        LivesSystem lives = null;
        Engine.Deferred(() =>
        {
            lives = Wiring.Add<LivesSystem>(null, "Lives");
            LivesTimer timer = Wiring.Add<LivesTimer>(lives.transform, "Timer");
            timer.Set("m_timerText", timer.gameObject.AddComponent<Text>());
            lives.Set("m_timer", timer);
        });
        Engine.Frame();
        return lives;
    }

    static void RunGameSeconds(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.25f) Engine.Frame(0.25f);
    }

    [Fact]
    public void LostLivesComeBackOnePerPeriodEvenAcrossARestart()
    {
        PlayerPrefs.SetInt(LivesKey, 7);
        PlayerPrefs.SetString(StampKey, DateTime.Now.AddSeconds(-1300).ToString());

        Assert.Equal(9, StartLives().m_currentLives);
        Assert.Equal(9, PlayerPrefs.GetInt(LivesKey));

        Restart();
        LivesSystem lives = StartLives();
        Assert.Equal(9, lives.m_currentLives);
        RunGameSeconds(498);
        Assert.Equal(9, lives.m_currentLives);
        RunGameSeconds(3);
        Assert.Equal(10, lives.m_currentLives);
    }

    [Fact]
    public void AFullCountRewritesTheStampToNow()
    {
        PlayerPrefs.SetString(StampKey, DateTime.Now.AddDays(-3).ToString());
        Assert.Equal(10, StartLives().m_currentLives);
        Assert.True((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString(StampKey))).TotalSeconds < 5);
    }
}
