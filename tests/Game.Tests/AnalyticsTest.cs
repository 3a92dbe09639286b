using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AnalyticsTest : GameTest
{
    [Fact]
    public void ALevelStartLogsItsEventWithTheLevelsValues()
    {
        Launch(1);
        PlayerPrefs.SetInt("player_info_SawMotionComix", 1);
        PlayerPrefs.SetInt("FirstRun", 1);
        int[] status = { 4, 4, 2 };
        for (int i = 0; i < status.Length; i++)
        {
            PlayerPrefs.SetInt(UserManager.WORLD_INFO_PREF + i + "_ID", i + 1);
            PlayerPrefs.SetInt(UserManager.WORLD_INFO_PREF + i + "_Status", status[i]);
        }
        // Two map lives left: starting a level takes at most three.
        PlayerPrefs.SetInt("LivesSystemCurrentPlayerLives", 2);
        PlayerPrefs.SetString("LivesSystemLastLifeAcquisition", DateTime.Now.ToString());
        Restart();
        Launch(6);

        Do("click Level_3");
        Engine.Run(4);
        Assert.Equal("game", SceneManager.GetActiveScene().name);
        Assert.Contains(Debug.History, line => line.Value == "Analytics LevelStart 3 MainWorld.Level_3 {levelValue: 300, lives: 2, levelStatus: 2, timesPlayed: 0}");
    }
}
