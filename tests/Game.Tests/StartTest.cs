/*
 * Checks what a launch does with the save. A first launch creates a profile and shows the comic, a
 * later one goes to the map, and a saved date is read back correctly after the device culture has
 * changed.
 */
using System;
using System.Globalization;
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
        // Marking the comic as seen and restarting makes the next launch a later one.
        Restart();
        Launch(6);
        Assert.Equal("Level_Menu", SceneManager.GetActiveScene().name);
        Assert.DoesNotContain(Debug.History, line => line.Value.Contains("No Player Found"));
    }

    [Fact]
    public void ALaterLaunchReadsTheSavedInviteDateAfterTheDeviceLanguageChanged()
    {
        CultureInfo device = CultureInfo.CurrentCulture;
        try
        {
            // Saved as the game saves it on an English device; the device is Portuguese at the next start.
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            DateTime invited = new DateTime(2026, 3, 15, 14, 30, 0);
            LaunchOnTheMap(() =>
            {
                PlayerPrefs.SetString("player_info_LastInviteFriendRewardConsumed", invited.ToString());
                // The text is written while the culture is en-US, which puts the month first, but
                // the culture is pt-BR, which puts the day first, when the game reads it. Equality
                // therefore needs a read that does not depend on the current culture.
                CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
            });
            Assert.Equal(invited, UserManager.PlayerInfo.LastInviteFriendRewardConsumed);
        }
        finally { CultureInfo.CurrentCulture = device; }
    }
}
