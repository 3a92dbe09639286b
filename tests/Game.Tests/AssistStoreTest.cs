using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AssistStoreTest : GameTest
{
    const string Store = "MapCanvas/Popups/AssistStorePanel/", Maggy = Store + "Maggy/", Ok = "MapCanvas/Popups/AssistConfirm/OK";

    /// <summary>A later launch on the map with the candy and Smudge's status given.</summary>
    static void LaunchOnTheMap(int candy, int smudge)
    {
        LaunchOnTheMap(() =>
        {
            PlayerPrefs.SetInt("player_info_Candy", candy);
            PlayerPrefs.SetInt("player_info_Characters.Smudge", smudge);
        });
    }

    [Fact]
    public void ALockedAssistIsUnlockedAndUpgradedLevelByLevelWithCandyAndStaysSoAfterARestart()
    {
        LaunchOnTheMap(1900, 4);
        Do("click AssistStore");
        string screen = Do("screen");
        Assert.Contains(Maggy + "Title: \"?????\"", screen);
        Assert.Contains(Maggy + "Buy/Label: \"Unlock\"", screen);
        Assert.Contains(Maggy + "Buy/Price: \"500\"", screen);

        Do("click " + Maggy + "Buy");
        Assert.Contains("AssistConfirm/Explained: \"Unlock Maggy?\"", Do("screen"));
        Do("click " + Ok);
        screen = Do("screen");
        Assert.Contains(Maggy + "Title: \"Maggy\"", screen);
        Assert.Contains(Maggy + "Buy/Price: \"200\"", screen);
        Assert.DoesNotContain(Maggy + "Stars/Star_1/Lit", screen);
        Assert.Equal(3, PlayerPrefs.GetInt("player_info_Characters.Maggy"));

        for (int level = 1; level <= 3; level++)
        {
            Do("click " + Maggy + "Buy");
            Assert.Contains("AssistConfirm/Explained: \"Upgrade Maggy?\"", Do("screen"));
            Do("click " + Ok);
            Assert.Contains(Maggy + "Stars/Star_" + level + "/Lit", Do("screen"));
            Assert.Equal(level, PlayerPrefs.GetInt("player_info_Assists.Maggy"));
        }
        screen = Do("screen");
        Assert.DoesNotContain(Maggy + "Buy", screen);
        Assert.Contains(Maggy + "Note: \"Congratulations!\"", screen);
        Assert.Contains(Store + "Balance: \"0\"", screen);

        Restart();
        Launch(6);
        Do("click AssistStore");
        screen = Do("screen");
        for (int star = 1; star <= 3; star++) Assert.Contains(Maggy + "Stars/Star_" + star + "/Lit", screen);
        Assert.Contains(Store + "Power: \"3\"", screen);
        Assert.Contains(Store + "PowerTotal: \"15\"", screen);
        Assert.Equal(0, PlayerPrefs.GetInt("player_info_Candy"));
    }

    [Fact]
    public void TheStoreIsLockedWithSmudgeAndTooLittleCandyOpensTheBuyCandyPopup()
    {
        LaunchOnTheMap(400, 2);
        Assert.Contains("PulleyPanel/AssistStore: [assiststore_locked] (button, not interactable)", Do("screen"));
        Do("click AssistStore");
        Assert.DoesNotContain(Store, Do("screen"));

        PlayerPrefs.SetInt("player_info_Characters.Smudge", 4);
        Restart();
        Launch(6);
        Do("click AssistStore");
        Do("click " + Maggy + "Buy");
        Do("click " + Ok);
        Do("wait 1");
        string screen = Do("screen");
        Assert.Contains("PopupCanvas/BuyCandy:", screen);
        Assert.Contains(Maggy + "Buy/Label: \"Unlock\"", screen);
        Assert.Equal(2, PlayerPrefs.GetInt("player_info_Characters.Maggy"));
        Assert.Equal(400, PlayerPrefs.GetInt("player_info_Candy"));
    }

    [Fact]
    public void ALockedMemberInTheTeamPickerPointsToTheAssistStoreOnTheMap()
    {
        PlayTest.StartLevel(2, () => PlayerPrefs.SetInt("player_info_Characters.Smudge", 4));
        Do("click TeamSelection/Buttons/Jeremiah/Member");
        Do("wait 1");
        Assert.Contains("PopupCanvas/BuyAssist/Explained: \"Unlock Jeremiah in the store to take him into your team.\"", Do("screen"));

        Do("click PopupCanvas/BuyAssist/GoToStore");
        Do("wait 8");
        Assert.Equal("Level_Menu", SceneManager.GetActiveScene().name);
        Assert.Contains(Store + "Jeremiah/Buy/Label: \"Unlock\"", Do("screen"));
    }
}
