using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lives and candy on the map: the lives counter with its refill countdown and the countdown's
/// tutorial balloon, the candy balance, the out-of-lives offer (LifeBuyerUI), the store buttons on
/// the pulley panel, the candy store (StoreManager) and the TV that gives candy for a video.
/// </summary>
public static partial class MapScene
{
    /// <summary>
    /// Completed stages that turn on the lives system and the TV: the scene's 10 is more stages than
    /// the host's world has, so it is set to what its few levels can reach (the game scene uses it too).
    /// </summary>
    internal const int LivesActivationStages = 2;

    /// <summary>The assist store button on the pulley panel; the assist store part adds what it opens.</summary>
    internal static Button AssistStoreButton;

    static partial void AddLivesAndStore()
    {
        RectTransform livesRect = Ui.Rect(TopBar, "Lives", 130, -20, 120, 40);
        Ui.Image(livesRect, "LivesIcon", "icon_lives", -30, 0, 40, 40);
        LivesSystem lives = Lives(livesRect, Ui.Text(livesRect, "LivesCount", "", 30, 0), 30, -40);
        Transform balloon = Ui.Image(((LivesTimer)lives.Get("m_timer")).transform, "TimerBalloon", "balloon", 0, -100, 300, 120).transform;
        TimerBalloon tutorial = balloon.gameObject.AddComponent<TimerBalloon>();
        Ui.Text(balloon, "Explained", "A new life comes every 10 minutes.", 0, 20);
        Button gotIt = Ui.Button(balloon, "GotIt", tutorial, "GotIt", null, 0, -30);
        gotIt.onClick.AddPersistentListener(balloon.gameObject, "SetActive", false);

        Ui.Image(TopBar, "CandyIcon", "icon_candy", 240, -20, 40, 40);
        Ui.Text(TopBar, "Candy", "", 300, -20).gameObject.AddComponent<CandyAmountText>();

        GameObject store = Store();
        Button candyStore = Ui.Button(PulleyPanel, "CandyStore", store, "SetActive", true, 0, 200);
        AssistStoreButton = Ui.Button(PulleyPanel, "AssistStore", null, null, null, 0, 0);

        Map.Set("m_livesOfferPopup", LivesOffer()).Set("m_candyStoreButton", candyStore).Set("m_assistStoreButton", AssistStoreButton);

        AddTv();
    }

    /// <summary>
    /// A lives system with its countdown on an object of its own (hidden while the lives are full),
    /// at most 10 lives, one back every 10 minutes.
    /// </summary>
    internal static LivesSystem Lives(Transform parent, Text counter, float timerX, float timerY)
    {
        LivesSystem lives = parent.gameObject.AddComponent<LivesSystem>();
        Text timerText = Ui.Text(parent, "LivesTimer", "", timerX, timerY);
        LivesTimer timer = timerText.gameObject.AddComponent<LivesTimer>().Set("m_timerText", timerText);
        timer.gameObject.SetActive(false);
        return lives.Set("m_CompletedStagesToActivate", LivesActivationStages).Set("m_textCounter", counter)
            .Set("m_timer", timer).Set("m_maxLives", 10).Set("m_timePerLifeInSeconds", 600);
    }

    /// <summary>The out-of-lives offer: three lives for 300 candy or one for a video; the blocker behind it shows with it.</summary>
    static LifeBuyerUI LivesOffer()
    {
        GameObject blocker = Ui.Image(Popups, "LivesOfferBlocker", "blocker", 0, 0, 720, 1280).gameObject;
        blocker.SetActive(false);
        Transform panel = Ui.Image(Popups, "LivesOffer", "lives_offer_panel", 0, 0, 600, 600).transform;
        UIWiggler wiggler = Ui.Wiggler(panel.gameObject, null, null);
        Ui.Text(panel, "Explained", "Out of lives!", 0, 220);
        Button candy = Ui.Button(panel, "BuyWithCandy", null, null, null, 0, 80);
        Text price = Ui.Text(candy.transform, "Price", "", 0, 0);
        Button video = Ui.Button(panel, "BuyWithVideo", null, null, null, 0, -60);
        Ui.Button(panel, "Close", wiggler, "ReverseAndDeactivate", null, 0, -220);
        LifeBuyerUI offer = panel.gameObject.AddComponent<LifeBuyerUI>();
        offer.Set("m_priceText", price).Set("m_price", 300).Set("m_livesWithCandy", 3).Set("m_livesWithVideo", 1)
            .Set("m_buyWithCandyButton", candy).Set("m_buyWithVideoButton", video).Set("m_blocker", blocker);
        panel.gameObject.SetActive(false);
        return offer;
    }

    /// <summary>The candy store: the balance, a button per candy pack and Remove Ads, each through StoreManager.</summary>
    static GameObject Store()
    {
        Transform panel = Ui.Image(Popups, "CandyStorePanel", "store_panel", 0, 0, 600, 1000).transform;
        StoreManager store = panel.gameObject.AddComponent<StoreManager>();
        Ui.Text(panel, "Title", "Candy Store", 0, 440);
        Ui.Text(panel, "Balance", "", 0, 360).gameObject.AddComponent<CandyAmountText>();
        Ui.Button(panel, "Candies100", store, "BuyCandyAmount", 100, 0, 220);
        Ui.Button(panel, "Candies500", store, "BuyCandyAmount", 500, 0, 100);
        Ui.Button(panel, "Candies1200", store, "BuyCandyAmount", 1200, 0, -20);
        Ui.Button(panel, "RemoveAds", store, "BuyRemoveAds", null, 0, -160);
        Ui.Button(panel, "Close", panel.gameObject, "SetActive", false, 0, -400);
        panel.gameObject.SetActive(false);
        return panel.gameObject;
    }

    /// <summary>The TV on the map: tapping it while it shows static offers candy for a video; the tutorial balloon points at it the first time.</summary>
    static void AddTv()
    {
        TVVideo tv = Tv.gameObject.AddComponent<TVVideo>();
        tv.GetComponent<Button>().onClick.AddPersistentListener(tv, "ClickedOnTV");
        tv.Set("m_staticSound", new AudioSourceTemplate { Clip = Art.Clip("sfx_tv_static", 1f) })
            .Set("m_tvOnSound", new AudioSourceTemplate { Clip = Art.Clip("sfx_tv_on", 1f) })
            .Set("m_tutorial", Ui.Text(Tv.transform, "TVTutorial", "Tap the TV to watch a video for candy!", 0, -120).gameObject)
            .Set("m_tvIntervalMinutes", 60);
    }
}
