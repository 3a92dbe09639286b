/*
 * Builds a popup canvas that survives scene loads, with an Animator whose show and hide rules call
 * back OnShowComplete and OnHideComplete. Seven hidden panels are then built under it, each with a
 * button that calls the manager's HideCanvas, and the panels and the in and out sounds are handed
 * to PopupCanvasManager's fields. The manager must be assigned before any panel is built, because
 * every close button is wired to it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The popup canvas, kept across scenes (GoToStoreButton hides it before switching to the map, and
/// popups open from the map and the game alike), with the seven popups PopupCanvasManager holds.
/// Each popup starts hidden; the manager shows one at a time.
/// </summary>
public static partial class LogoScene
{
    /// <summary>
    /// Set in AddPopups before the first Close call; Close reads it as the listener target, so
    /// moving that assignment later would wire the buttons to null.
    /// </summary>
    static PopupCanvasManager Popups;

    static partial void AddPopups()
    {
        Canvas canvas = Ui.Canvas(null, "PopupCanvas");
        canvas.gameObject.AddComponent<DontDestroyOnLoad>();
        Animator animator = canvas.gameObject.AddComponent<Animator>();
        // Unscaled time keeps the 0.3 s show and hide clips running even when Time.timeScale is
        // zero.
        animator.updateMode = AnimatorUpdateMode.UnscaledTime;
        animator.AddRule("show", true, "show", 0.3f, "OnShowComplete");
        animator.AddRule("show", false, "hide", 0.3f, "OnHideComplete");
        Popups = canvas.gameObject.AddComponent<PopupCanvasManager>();
        Transform t = canvas.transform;
        // Added before any panel, so as the first child the shade draws beneath them all.
        Ui.Image(t, "Shade", "popup_shade", 0, 0, 720, 1280);

        CandyGiverPopup candyGiver = Popup(t, "CandyGiver").AddComponent<CandyGiverPopup>();
        candyGiver.Set("m_reason", Ui.Text(candyGiver.transform, "Reason", "", 0, 120))
            .Set("m_candyAmount", Ui.Text(candyGiver.transform, "Amount", "", 0, 20))
            .Set("m_candies", Ui.Text(candyGiver.transform, "Candies", "", 0, -40));
        Close(candyGiver.transform, "OK");

        GenericErrorPopup error = Popup(t, "GenericError").AddComponent<GenericErrorPopup>();
        error.Set("m_explained", Ui.Text(error.transform, "Explained", "", 0, 60));
        Close(error.transform, "OK");

        GenericInfoPopup info = Popup(t, "GenericInfo").AddComponent<GenericInfoPopup>();
        info.Set("m_explained", Ui.Text(info.transform, "Explained", "", 0, 60));
        Close(info.transform, "OK");

        ResetGamePopup reset = Popup(t, "ResetGame").AddComponent<ResetGamePopup>();
        Ui.Text(reset.transform, "Explained", "Hold the button for 3 seconds to erase all progress.", 0, 100);
        // Pressing the hold button starts the three-second hold, letting go cancels it.
        EventTrigger hold = Ui.Button(reset.transform, "HoldToReset", null, null, null, 0, 0).gameObject.AddComponent<EventTrigger>();
        // PointerDown and PointerUp on the same button give start and cancel, so the reset happens
        // only while the press is held.
        hold.triggers.Add(Trigger(EventTriggerType.PointerDown, reset, "StartedHoldingButton"));
        hold.triggers.Add(Trigger(EventTriggerType.PointerUp, reset, "CancelHoldingButton"));
        Close(reset.transform, "Cancel");

        VideoForCandyPopup video = Popup(t, "VideoForCandy").AddComponent<VideoForCandyPopup>();
        Ui.Text(video.transform, "Explained", "Watch a video and get candy!", 0, 120);
        // The reward is fixed at 10 here, while the Amount text starts empty.
        video.Set("m_candyAmount", 10).Set("m_candyText", Ui.Text(video.transform, "Amount", "", 0, 40));
        Ui.Button(video.transform, "Watch", video, "ShowVideo", null, 0, -60);
        Close(video.transform, "NoThanks", -160);

        // This panel has no popup component of its own, so the manager receives the bare
        // GameObject for it.
        GameObject buyCandy = Popup(t, "BuyCandy");
        Ui.Text(buyCandy.transform, "Explained", "Not enough candy! Get more in the store.", 0, 120);
        Ui.Text(buyCandy.transform, "Balance", "", 0, 40).gameObject.AddComponent<CandyAmountText>();
        Ui.Button(buyCandy.transform, "GoToStore", null, null, null, 0, -60).gameObject.AddComponent<GoToStoreButton>()
            .Set("m_type", GoToStoreButton.Type.CANDY_STORE);
        Close(buyCandy.transform, "NoThanks", -160);

        BuyAssistPopup buyAssist = Popup(t, "BuyAssist").AddComponent<BuyAssistPopup>();
        buyAssist.Set("m_explained", Ui.Text(buyAssist.transform, "Explained", "", 0, 120));
        Ui.Button(buyAssist.transform, "GoToStore", null, null, null, 0, -60).gameObject.AddComponent<GoToStoreButton>()
            .Set("m_type", GoToStoreButton.Type.ASSIST_STORE);
        Close(buyAssist.transform, "NoThanks", -160);

        Popups.Set("m_candyGiver", candyGiver).Set("m_genericErrorPopup", error).Set("m_genericInfoPopup", info)
            .Set("m_resetGamePopup", reset).Set("m_videoForCandyPopup", video).Set("m_buyCandyPopup", buyCandy)
            .Set("m_buyAssistPopup", buyAssist)
            .Set("m_popupIn", new AudioSourceTemplate { Clip = Art.Clip("sfx_popup_in", 0.3f) })
            .Set("m_popupOut", new AudioSourceTemplate { Clip = Art.Clip("sfx_popup_out", 0.3f) });
    }

    /// <summary>A hidden popup panel on the canvas.</summary>
    static GameObject Popup(Transform canvas, string name)
    {
        // Every panel shares the same centred 600 by 500 frame. It is deactivated at once, so it
        // stays hidden until the manager shows it.
        GameObject popup = Ui.Image(canvas, name, "popup_panel", 0, 0, 600, 500).gameObject;
        popup.SetActive(false);
        return popup;
    }

    /// <summary>
    /// With only UnityEngine imported and not System, Object here is UnityEngine.Object, so any
    /// component can be a target.
    /// </summary>
    static EventTrigger.Entry Trigger(EventTriggerType type, Object target, string method)
    {
        // eventID chooses which pointer event fires this entry's callback.
        EventTrigger.Entry entry = new EventTrigger.Entry { eventID = type };
        entry.callback.AddPersistentListener(target, method);
        return entry;
    }

    /// <summary>The button that hides the popup canvas.</summary>
    static void Close(Transform popup, string name, float y = -160)
    {
        // The button hides the whole canvas, not just its own panel; the default y of -160 matches
        // the popups that pass it explicitly.
        Ui.Button(popup, name, Popups, "HideCanvas", null, 0, y);
    }
}
