/*
 * Drives the assist store on the map: unlocking and upgrading Smudge until the candy runs out, the
 * path taken when candy is short, and the team picker's link to the store for a locked member.
 * Results are read from both the screen dump and the saved PlayerPrefs, and one test restarts to
 * see that they persist.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AssistStoreTest : GameTest
{
    const string Store = "MapCanvas/Popups/AssistStorePanel/", Smudge = Store + "Smudge/", Ok = "MapCanvas/Popups/AssistConfirm/OK";

    [Fact]
    public void ANewPlayerUnlocksSmudgeAndUpgradesHimLevelByLevelWithCandyAndItStaysSoAfterARestart()
    {
        LaunchOnTheMap();
        // 1900 candy covers exactly the 500 unlock plus three upgrades costing 1400 together,
        // which is why the balance ends at 0.
        CandyManager.Instance.AddCandyFree(1900, true);
        Do("click AssistStore");
        string screen = Do("screen");
        Assert.Contains(Smudge + "Title: \"?????\"", screen);
        Assert.Contains(Smudge + "Buy/Label: \"Unlock\"", screen);
        Assert.Contains(Smudge + "Buy/Price: \"500\"", screen);

        Do("click " + Smudge + "Buy");
        Assert.Contains("AssistConfirm/Explained: \"Unlock Smudge?\"", Do("screen"));
        Do("click " + Ok);
        screen = Do("screen");
        Assert.Contains(Smudge + "Title: \"Smudge\"", screen);
        Assert.Contains(Smudge + "Buy/Price: \"200\"", screen);
        Assert.DoesNotContain(Smudge + "Stars/Star_1/Lit", screen);
        // Unlocking leaves Smudge in the tutorial state rather than fully unlocked.
        Assert.Equal((int)t_CharacterStatus.TUTORIAL_ON, PlayerPrefs.GetInt("player_info_Characters.Smudge"));

        for (int level = 1; level <= 3; level++)
        {
            Do("click " + Smudge + "Buy");
            Assert.Contains("AssistConfirm/Explained: \"Upgrade Smudge?\"", Do("screen"));
            Do("click " + Ok);
            Assert.Contains(Smudge + "Stars/Star_" + level + "/Lit", Do("screen"));
            Assert.Equal(level, PlayerPrefs.GetInt("player_info_Assists.Smudge"));
        }
        screen = Do("screen");
        // After the third upgrade the Buy button is gone and a note takes its place.
        Assert.DoesNotContain(Smudge + "Buy", screen);
        Assert.Contains(Smudge + "Note: \"Congratulations!\"", screen);
        Assert.Contains(Store + "Balance: \"0\"", screen);

        Restart();
        Launch(6);
        Do("click AssistStore");
        screen = Do("screen");
        for (int star = 1; star <= 3; star++) Assert.Contains(Smudge + "Stars/Star_" + star + "/Lit", screen);
        // These values are read after a fresh launch, so they come from the save alone.
        Assert.Contains(Store + "Power: \"3\"", screen);
        Assert.Contains(Store + "PowerTotal: \"15\"", screen);
        Assert.Equal(0, PlayerPrefs.GetInt("player_info_Candy"));
    }

    [Fact]
    public void TooLittleCandyOpensTheBuyCandyPopupWhoseStoreButtonOpensTheCandyStoreOnce()
    {
        LaunchOnTheMap();
        // 400 is below the 500 unlock price, so the confirm leads to the candy popup, and neither
        // the status nor the balance changes.
        CandyManager.Instance.AddCandyFree(400, true);
        Do("click AssistStore");
        Do("click " + Smudge + "Buy");
        Do("click " + Ok);
        Do("wait 1");
        string screen = Do("screen");
        Assert.Contains("PopupCanvas/BuyCandy:", screen);
        Assert.Contains(Smudge + "Buy/Label: \"Unlock\"", screen);
        Assert.Equal((int)t_CharacterStatus.LOCKED, PlayerPrefs.GetInt("player_info_Characters.Smudge"));
        Assert.Equal(400, PlayerPrefs.GetInt("player_info_Candy"));

        // On the map the store opens at once; nothing is left pending for the next arrival.
        Do("click PopupCanvas/BuyCandy/GoToStore");
        Do("wait 1");
        Assert.Contains("CandyStorePanel/Candies500", Do("screen"));
        GoToStoreButton.Type type;
        Assert.False(GoToStoreButton.ShouldOpenStore(out type));
    }

    [Fact]
    public void ALockedMemberInTheTeamPickerPointsToTheAssistStoreOnTheMap()
    {
        LaunchOnTheMap(() => SaveLevels(4, 2));
        // With Smudge unlocked and Jeremiah still locked, the picker shows Jeremiah as a locked
        // member.
        UnlockInTheAssistStore(500, "Smudge");
        Play(2);
        Do("click TeamSelection/Buttons/Jeremiah/Member");
        Do("wait 1");
        Assert.Contains("PopupCanvas/BuyAssist/Explained: \"Unlock Jeremiah in the store to take him into your team.\"", Do("screen"));

        // The store button leaves the level for the map, where the store opens with Jeremiah still
        // offered for unlocking.
        Do("click PopupCanvas/BuyAssist/GoToStore");
        Do("wait 8");
        Assert.Equal("Level_Menu", SceneManager.GetActiveScene().name);
        Assert.Contains(Store + "Jeremiah/Buy/Label: \"Unlock\"", Do("screen"));
    }
}
