/*
 * Checks the Facebook panel that opens from the map's side menu. Logging in and out switches the
 * button's label and raises OnLogin and OnLogout once each, and logging in completes the Facebook
 * quest. An invite made while logged out shows the generic error, while one made while logged in
 * credits candy, and only once a day.
 */
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class FacebookTest : GameTest
{
    const string Panel = "MapCanvas/Popups/Facebook/";

    /// <summary>A later launch on the map, and the Facebook panel opened from the side menu.</summary>
    static void LaunchToFacebook()
    {
        LaunchOnTheMap();
        Do("click MenuButton");
        Do("click MapCanvas/Menu/Facebook");
    }

    [Fact]
    public void LoginThenLogoutTogglesTheButtonAndRaisesTheEvents()
    {
        LaunchToFacebook();
        int logins = 0, logouts = 0;
        // The handlers are subscribed after launch, so only the clicks in this test are counted.
        FacebookManager.OnLogin += () => logins++;
        FacebookManager.OnLogout += () => logouts++;
        Assert.Contains(Panel + "FacebookLogin/LogIn: \"Log in with Facebook\"", Do("screen"));

        Do("click " + Panel + "FacebookLogin");
        Assert.True(FB.IsLoggedIn);
        Assert.Equal(1, logins);
        string screen = Do("screen");
        Assert.Contains(Panel + "FacebookLogin/LogOut: \"Log out\"", screen);
        Assert.DoesNotContain("FacebookLogin/LogIn", screen);

        // The login completes the Facebook quest: with the menu closed, the quest panel offers its reward.
        Do("click " + Panel + "Close");
        // The side menu stays covered by its blocker until this click closes it.
        Do("click MapCanvas/MenuBlocker");
        Do("click QuestsButton");
        // Three seconds let the quests panel open and list the claimable reward.
        Engine.Run(3);
        Assert.Contains("MapCanvas/Popups/Quests/FacebookLogin/Claim", Do("screen"));
        Do("click MapCanvas/Popups/Quests/Close");
        Do("click MenuButton");
        Do("click MapCanvas/Menu/Facebook");

        Do("click " + Panel + "FacebookLogin");
        Assert.False(FB.IsLoggedIn);
        Assert.Equal(1, logouts);
        Assert.Contains(Panel + "FacebookLogin/LogIn: \"Log in with Facebook\"", Do("screen"));
    }

    [Fact]
    public void AnInviteThatReachesFriendsRewardsOnceADayAndAnInviteLoggedOutShowsTheError()
    {
        LaunchToFacebook();
        Do("click " + Panel + "Invite");
        Engine.Run(1);
        // Logged out, the invite fails and the generic error popup is shown.
        Assert.Contains("GenericError/Explained: \"Facebook could not complete the request. Please try again.\"", Do("screen"));
        Do("click PopupCanvas/GenericError/OK");
        Engine.Run(1);

        Do("click " + Panel + "FacebookLogin");
        Do("click " + Panel + "Invite");
        // The first invite credits 30 candy and records that reward under its own key.
        Assert.Equal(30, PlayerPrefs.GetInt("player_info_Candy"));
        Assert.Equal(30, PlayerPrefs.GetInt("player_info_CandyRewardFromFriendInvite"));
        Do("click " + Panel + "Invite");
        // A second invite on the same day credits nothing more.
        Assert.Equal(30, UserManager.PlayerInfo.Candy);
    }
}
