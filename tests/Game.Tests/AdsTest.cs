using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AdsTest : GameTest
{
    /// <summary>The given number of levels completed and the next one open, the comic seen, and the game started again on the map.</summary>
    void LaunchOnTheMap(int completed, bool removedAds)
    {
        Launch(1);
        PlayerPrefs.SetInt("player_info_SawMotionComix", 1);
        PlayerPrefs.SetInt("FirstRun", 1);
        PlayerPrefs.SetInt("player_info_RemovedAds", removedAds ? 1 : 0);
        for (int id = 1; id <= completed + 1; id++)
        {
            // Where the game saved the level last, or a slot of its own.
            int slot = Enumerable.Range(0, 100).FirstOrDefault(i => PlayerPrefs.GetInt(UserManager.WORLD_INFO_PREF + i + "_ID") == id, id - 1);
            PlayerPrefs.SetInt(UserManager.WORLD_INFO_PREF + slot + "_ID", id);
            PlayerPrefs.SetInt(UserManager.WORLD_INFO_PREF + slot + "_Status", id <= completed ? 4 : 2);
        }
        Restart();
        Launch(6);
        Assert.Equal("Level_Menu", SceneManager.GetActiveScene().name);
    }

    /// <summary>Starts the open level from its pod and counts the interstitials shown on the way.</summary>
    static int InterstitialsAtLevelStart(string pod)
    {
        int before = Debug.History.Count;
        Do("click " + pod);
        Engine.Run(4);
        Assert.Equal("game", SceneManager.GetActiveScene().name);
        return Debug.History.Skip(before).Count(line => line.Value == "Analytics CustomEvent interstitial_banner_shown");
    }

    [Fact]
    public void AnInterstitialShowsAtLevelStartOnceEnoughStagesAreDoneAndNeverWithAdsRemoved()
    {
        LaunchOnTheMap(1, false);
        Assert.Equal(0, InterstitialsAtLevelStart("Level_2"));

        Restart();
        LaunchOnTheMap(2, false);
        Assert.Equal(1, InterstitialsAtLevelStart("Level_3"));

        Restart();
        LaunchOnTheMap(2, true);
        Assert.Equal(0, InterstitialsAtLevelStart("Level_3"));
    }
}
