/*
 * Starts level 3 from the map with two saved lives and checks the exact LevelStart analytics line
 * logged for it, saved lives included.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AnalyticsTest : GameTest
{
    [Fact]
    public void ALevelStartLogsItsEventWithTheLevelsValues()
    {
        LaunchOnTheMap(() =>
        {
            SaveLevels(4, 4, 2);
            // Two map lives left: starting a level takes at most three.
            PlayerPrefs.SetInt("LivesSystemCurrentPlayerLives", 2);
            PlayerPrefs.SetString("LivesSystemLastLifeAcquisition", DateTime.Now.ToString());
        });

        Do("click Level_3");
        Engine.Run(4);
        Assert.Equal("game", SceneManager.GetActiveScene().name);
        Assert.Contains(Debug.History, line => line.Value == "Analytics LevelStart 3 MainWorld.Level_3 {levelValue: 300, lives: 2, levelStatus: 2, timesPlayed: 0}");
    }
}
