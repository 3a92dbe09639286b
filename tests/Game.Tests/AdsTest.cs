/*
 * Checks when an interstitial is shown as a level starts: never with the first saved progress,
 * once with more stages saved, never with ads removed, and still once when a month-first birthday
 * is read on a day-first culture after a login. Each case counts the interstitial analytics lines
 * logged while the level starts.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AdsTest : GameTest
{
    /// <summary>Starts the open level from its pod and counts the interstitials shown on the way.</summary>
    static int InterstitialsAtLevelStart(string pod)
    {
        // Only lines logged after this mark are counted, so earlier output never adds to the
        // result.
        int before = Debug.History.Count;
        Do("click " + pod);
        Engine.Run(4);
        Assert.Equal("game", SceneManager.GetActiveScene().name);
        return Debug.History.Skip(before).Count(line => line.Value == "Analytics CustomEvent interstitial_banner_shown");
    }

    [Fact]
    public void AnInterstitialShowsAtLevelStartOnceEnoughStagesAreDoneAndNeverWithAdsRemoved()
    {
        LaunchOnTheMap(() => SaveLevels(4, 2));
        Assert.Equal(0, InterstitialsAtLevelStart("Level_2"));

        Restart();
        LaunchOnTheMap(() => SaveLevels(4, 4, 2));
        Assert.Equal(1, InterstitialsAtLevelStart("Level_3"));

        Restart();
        LaunchOnTheMap(() => { PlayerPrefs.SetInt("player_info_RemovedAds", 1); SaveLevels(4, 4, 2); });
        Assert.Equal(0, InterstitialsAtLevelStart("Level_3"));
    }

    [Fact]
    public void ALoggedInPlayersMonthFirstBirthdayOnADayFirstDeviceStillLetsTheLevelStartWithItsInterstitial()
    {
        // Restored in the finally block so that later tests run under the device's own culture
        // again.
        CultureInfo device = CultureInfo.CurrentCulture;
        try
        {
            // Under pt-BR a date is read day first, and the saved birthday's second field is above
            // 12; the level must still start with no exception logged.
            CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
            LaunchOnTheMap(() => { PlayerPrefs.SetString("player_info_Birthday", "12/25/1990"); SaveLevels(4, 4, 2); });
            Do("click MenuButton");
            Do("click MapCanvas/Menu/Facebook");
            Do("click MapCanvas/Popups/Facebook/FacebookLogin");
            Do("click MapCanvas/Popups/Facebook/Close");
            Do("click MapCanvas/MenuBlocker");
            Assert.Equal(1, InterstitialsAtLevelStart("Level_3"));
            Assert.DoesNotContain(Debug.History, line => line.Key == LogType.Exception);
        }
        finally { CultureInfo.CurrentCulture = device; }
    }
}
