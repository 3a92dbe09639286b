/*
 * Checks the lives and candy economy across the map and level scenes by driving them through host
 * commands: lives spent and refunded by a level, lives bought with candy, the store fallback when
 * candy runs short, the TV video reward with its saved cooldown, and popup hide callbacks. Each
 * test starts from the private LaunchOnTheMap overload, which writes PlayerPrefs between a first
 * launch and a restart, so the second start reads them as a saved game. Assertions then read back
 * the same PlayerPrefs keys, the rendered screen text and the manager singletons.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EconomyTest : GameTest
{
    /// <summary>
    /// These are the PlayerPrefs names the asserts read back; whether TvKey exists is what marks
    /// the TV cooldown as started.
    /// </summary>
    const string LivesKey = "LivesSystemCurrentPlayerLives", StampKey = "LivesSystemLastLifeAcquisition", TvKey = "TV_DAILY_TIMER";

    /// <summary>
    /// A later launch on the map with the candy and lives given, levels 1 and 2 completed (enough for the
    /// lives system and the TV) and the level tutorials seen (they pause the game).
    /// </summary>
    static void LaunchOnTheMap(int candy, int lives)
    {
        // The lambda runs after the first launch and before the restart, so the second start reads
        // these values.
        LaunchOnTheMap(() =>
        {
            foreach (string tutorial in new[] { "Kickoff", "RequiredBrick", "ExplosiveBrick" })
                PlayerPrefs.SetInt("player_info_Completed" + tutorial + "Tutorial", 1);
            PlayerPrefs.SetInt("player_info_Candy", candy);
            PlayerPrefs.SetInt(LivesKey, lives);
            // Stamping the last life at the current time keeps the lives system from crediting
            // regenerated lives during the test's short run.
            PlayerPrefs.SetString(StampKey, DateTime.Now.ToString());
            // Statuses 4, 4 and 2 mean levels 1 and 2 are completed and level 3 is open, which is
            // why the tests tap Level_3.
            SaveLevels(4, 4, 2);
        });
    }

    [Fact]
    public void ALevelTakesThreeLivesAndRefundsTheRestAndTheMapCountsDownTheLostOne()
    {
        LaunchOnTheMap(0, 10);
        Do("click Level_3");
        Engine.Run(4);
        // Starting the level takes three lives, 10 − 3 = 7, and the HUD shows the three carried
        // into play.
        Assert.Equal(7, PlayerPrefs.GetInt(LivesKey));
        Assert.Contains("HUD/Lives: \"3\"", Do("screen"));

        Do("send LevelManager AddLives -1");
        Do("send LevelManager LevelCompleted");
        // One of the three is lost and completing the level refunds the other two: 7 + 2 = 9.
        Assert.Equal(9, PlayerPrefs.GetInt(LivesKey));

        LoadingManager.Instance.SwitchToScene("Level_Menu");
        Engine.Run(5);
        string screen = Do("screen");
        Assert.Contains("Lives/LivesCount: \"9\"", screen);
        // Only the timer's prefix is matched, because the exact seconds depend on how many frames
        // have run.
        Assert.Contains("Lives/LivesTimer: \"9:5", screen);
    }

    [Fact]
    public void WithNoLivesAPodOffersLivesThatCandyBuys()
    {
        LaunchOnTheMap(400, 0);
        Do("click Level_3");
        Engine.Run(1);
        // With 400 candy and a price of 300, the purchase leaves 400 − 300 = 100 and gives three
        // lives.
        Assert.Contains("Popups/LivesOffer/BuyWithCandy/Price: \"300\"", Do("screen"));

        Do("click BuyWithCandy");
        Engine.Run(1);
        string screen = Do("screen");
        Assert.Contains("Lives/LivesCount: \"3\"", screen);
        Assert.Contains("TopBar/Candy: \"100\"", screen);
        Assert.DoesNotContain("Popups/LivesOffer", screen);
        Assert.Equal(3, PlayerPrefs.GetInt(LivesKey));
        Assert.Equal(100, PlayerPrefs.GetInt("player_info_Candy"));
    }

    [Fact]
    public void TooLittleCandyLeadsToTheStoreWhereAPackPurchaseFailsAndLeavesTheBalance()
    {
        // A balance of 100 is below the 300 price, so BuyWithCandy opens the BuyCandy popup
        // instead.
        LaunchOnTheMap(100, 0);
        Do("click Level_3");
        Engine.Run(1);
        Do("click BuyWithCandy");
        Engine.Run(1);
        Assert.Contains("PopupCanvas/BuyCandy/Balance: \"100\"", Do("screen"));

        Do("click GoToStore");
        Engine.Run(1);
        // The pack purchase cannot complete on the test host, so both the displayed balance and
        // Unibiller's stay at 100.
        Do("click Candies500");
        Engine.Run(1);
        string screen = Do("screen");
        Assert.Contains("CandyStorePanel/Balance: \"100\"", screen);
        Assert.Contains("PopupCanvas/GenericError/Explained: \"Purchases are not available on this device.\"", screen);
        Assert.Equal(0, PlayerPrefs.GetInt(LivesKey));
        Assert.Equal(100, (int)Unibiller.GetCurrencyBalance("Candy"));
    }

    [Fact]
    public void AStoreButtonInAPopupDuringALevelOpensTheMapsStore()
    {
        LaunchOnTheMap(0, 10);
        Do("click Level_3");
        Engine.Run(6);
        Assert.Equal("game", SceneManager.GetActiveScene().name);

        // The popup is opened straight through the manager while the game scene is active.
        PopupCanvasManager.Instance.ShowBuyCandyPopup();
        Engine.Run(1);
        Do("click GoToStore");
        Engine.Run(6);
        Assert.Equal("Level_Menu", SceneManager.GetActiveScene().name);
        Assert.Contains("CandyStorePanel/Candies500", Do("screen"));
    }

    [Fact]
    public void AWatchedTvVideoCreditsCandyAndStartsTheSavedCooldownASkippedOneDoesNot()
    {
        LaunchOnTheMap(50, 10);
        Assert.Contains("Content/TV: (button)", Do("screen"));

        Do("click TV");
        Do("click Watch");
        // The Skip command prints nothing, so Do returns null.
        Assert.Null(Do("send UnityAdsVideo Skip"));
        Engine.Run(2);
        Assert.Contains("GenericError/Explained: \"Watch the whole video to get the reward.\"", Do("screen"));
        Assert.Equal(50, UserManager.PlayerInfo.Candy);
        // A skipped video credits nothing and writes no cooldown key.
        Assert.False(PlayerPrefs.HasKey(TvKey));

        Do("click PopupCanvas/GenericError/OK");
        Engine.Run(1);
        Do("click TV");
        Do("click Watch");
        Engine.Run(2);
        string screen = Do("screen");
        Assert.Contains("CandyGiver/Amount: \"10\"", screen);
        // 50 + 10 = 60 once the full video is credited.
        Assert.Contains("TopBar/Candy: \"60\"", screen);
        Assert.Contains("Content/TV: (button, not interactable)", screen);

        // Restart keeps the same prefs file, so the new launch reads the cooldown key and the TV
        // stays disabled.
        Restart();
        Launch(6);
        Assert.True(PlayerPrefs.HasKey(TvKey));
        Assert.Contains("Content/TV: (button, not interactable)", Do("screen"));
    }

    /// <summary>A popup that a hiding popup's callback opens keeps the hide callback it is given.</summary>
    [Fact]
    public void APopupOpenedAsAnotherHidesRunsItsOwnHideCallback()
    {
        LaunchOnTheMap(0, 10);
        bool closed = false;
        PopupCanvasManager.Instance.ShowBuyCandyPopup();
        Engine.Run(1);
        // The callback runs as the canvas hides and opens another popup with its own hide
        // callback; clicking OK must fire that callback, not the first one.
        PopupCanvasManager.Instance.HideCanvas(() => PopupCanvasManager.Instance.ShowCandyGiver("VideoAdWatchFull", 10, () => closed = true));
        Engine.Run(1);
        Do("click PopupCanvas/CandyGiver/OK");
        Engine.Run(1);
        Assert.True(closed);
    }
}
