using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTest : GameTest
{
    [Fact]
    public void AFirstLaunchSavesANewProfileAndShowsTheComicALaterOneGoesToTheMap()
    {
        Launch(6);
        Assert.Equal("Motion_Comix", SceneManager.GetActiveScene().name);
        Assert.Contains("player_info_DataSaves = 1", Do("prefs"));

        PlayerPrefs.SetInt("player_info_SawMotionComix", 1);
        Restart();
        Launch(6);
        Assert.Equal("Level_Menu", SceneManager.GetActiveScene().name);
        Assert.DoesNotContain(Debug.History, line => line.Value.Contains("No Player Found"));
    }
}
