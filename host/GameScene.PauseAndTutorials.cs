using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pausing and the tutorials. The pause button pauses (hiding itself, with a banner) and slides the
/// in-game menu in over the dimming overlay; Continue slides it out and releases both pauses, so play
/// resumes after the countdown; Restart replays the level and Quit leaves it for the map. The
/// tutorial popup shows one page at a time (hold the ball then kick off, the special bricks, the
/// characters) until OK; the hands hint at moving, and the kick-off hint waits by the player's knee.
/// </summary>
public static partial class GameScene
{
    static partial void AddPauseAndTutorials()
    {
        PauseMenu();
        Tutorials = MakeTutorialPopup();
        HandHints();
    }

    static void PauseMenu()
    {
        Transform canvas = Ui.Canvas(null, "GameMenu").transform;
        AdControl banner = Wiring.Add<AdControl>(canvas, "Banner", 0, -600);
        banner.hideOnDisable = true;
        banner.gameObject.SetActive(false);
        Button pauseButton = Ui.Button(canvas, "Pause", null, null, null, -300, 420);
        ButtonPause pause = pauseButton.gameObject.AddComponent<ButtonPause>().Set("m_adController", banner.gameObject);

        MenuInGame menu = Ui.Image(canvas, "Menu", "menu_ingame", 0, -1300, 500, 700).gameObject.AddComponent<MenuInGame>();
        menu.Set("menuHiddenPos", Ui.Rect(canvas, "MenuHidden", 0, -1300, 0, 0)).Set("menuVisiblePos", Ui.Rect(canvas, "MenuVisible", 0, 0, 0, 0))
            .Set("movementEase", EaseType.QUADRATIC).Set("buttonPause", pauseButton.gameObject);
        menu.ShiftInAudioEffect = Art.Sound(menu.transform, "sfx_menu_in", 0.5f);
        menu.ShiftOutAudioEffect = Art.Sound(menu.transform, "sfx_menu_out", 0.5f);
        pauseButton.onClick.AddPersistentListener(pause, "Pause");
        pauseButton.onClick.AddPersistentListener(menu, "Show");

        Ui.Text(menu.transform, "Title", "Paused", 0, 250);
        Button resume = Ui.Button(menu.transform, "Continue", null, null, null, 0, 100);
        ButtonContinue resumeButton = resume.gameObject.AddComponent<ButtonContinue>().Set("menuInGame", menu);
        resume.onClick.AddPersistentListener(resumeButton, "NewUIClick");
        resume.onClick.AddPersistentListener(pause, "Pause");
        Button restart = Ui.Button(menu.transform, "Restart", null, null, null, 0, -50);
        restart.onClick.AddPersistentListener(restart.gameObject.AddComponent<ButtonRestart>().Set("menu", menu), "Restart");
        Button quit = Ui.Button(menu.transform, "Quit", null, null, null, 0, -200);
        ButtonBack back = quit.gameObject.AddComponent<ButtonBack>();
        back.previousScene = "Level_Menu";
        quit.onClick.AddPersistentListener(back, "InGameBack");

        GameObject overlay = Wiring.Child(null, "Overlay", 1.5f, 8 / 3f);
        overlay.AddComponent<SpriteRenderer>().sprite = Art.Sprite("overlay", 4, 6);
        overlay.AddComponent<Overlay>();
    }

    /// <summary>What each tutorial page says, and the page shown after it (hold the ball, then kick off).</summary>
    static readonly object[][] TutorialPages =
    {
        new object[] { "m_JimmyTutorial", "Hold", "Run with the ball: move left and right.", TutorialManagerUI.Type.KICK_OFF },
        new object[] { "m_kickoffTutorial", "KickOff", "Tap the player's knee to kick the ball off.", TutorialManagerUI.Type.NONE },
        new object[] { "m_requiredBrickTutorial", "RequiredBrick", "Break the marked bricks to bring the layer down.", TutorialManagerUI.Type.NONE },
        new object[] { "m_explosiveBrickTutorial", "ExplosiveBrick", "Explosive bricks blow up the bricks around them.", TutorialManagerUI.Type.NONE },
        new object[] { "m_collectibleTutorial", "Collectible", "Catch the friends that drop from the bricks.", TutorialManagerUI.Type.NONE },
        new object[] { "m_SmudgeTutorial", "Smudge", "Smudge saves your last ball once.", TutorialManagerUI.Type.NONE },
        new object[] { "m_MagaliTutorial", "Maggy", "Maggy makes your ball explode on the bricks.", TutorialManagerUI.Type.NONE },
        new object[] { "m_JeremiahTutorial", "Jeremiah", "Jeremiah brings more balls.", TutorialManagerUI.Type.NONE },
        new object[] { "m_FluffyTutorial", "Fluffy", "Fluffy guards the ground for a while.", TutorialManagerUI.Type.NONE },
        new object[] { "m_NickTutorial", "NickNope", "Nick Nope turns your controls around for a while.", TutorialManagerUI.Type.NONE },
        new object[] { "m_StoreTutorial", "Store", "Get candy and friends in the store.", TutorialManagerUI.Type.NONE },
    };

    /// <summary>The tutorial popup: the overlay, a hidden page per tutorial and the OK button that hides it.</summary>
    static TutorialManagerUI MakeTutorialPopup()
    {
        Canvas canvas = Ui.Canvas(null, "Tutorials");
        TutorialManagerUI tutorials = canvas.gameObject.AddComponent<TutorialManagerUI>();
        Image overlay = Ui.Image(canvas.transform, "Overlay", "tutorial_overlay", 0, 0, 720, 1280);
        overlay.raycastTarget = false;
        foreach (object[] page in TutorialPages)
        {
            FieldInfo field = typeof(TutorialManagerUI).GetField((string)page[0], BindingFlags.Instance | BindingFlags.NonPublic);
            Image image = Inactive(Ui.Image(canvas.transform, (string)page[1], "tutorial_" + ((string)page[1]).ToLowerInvariant(), 0, 100, 600, 700));
            Ui.Text(image.transform, "Text", (string)page[2], 0, -250);
            object tutorial = Activator.CreateInstance(field.FieldType, true);
            tutorial.Set("m_tutorial", image.gameObject).Set("m_nextTutorial", page[3]);
            field.SetValue(tutorials, tutorial);
        }
        Animator animator = canvas.gameObject.AddComponent<Animator>();
        animator.updateMode = AnimatorUpdateMode.UnscaledTime;
        animator.AddRule("Show", true, "show", 0, null);
        animator.AddRule("Show", false, "hide", 0, null);
        return tutorials.Set("m_overlay", overlay).Set("m_animator", animator)
            .Set("m_buttonOK", Inactive(Ui.Button(canvas.transform, "OK", tutorials, "HideTutorial", null, 0, -400)));
    }

    /// <summary>The hands showing where to tap to move, and the kick-off hint by the player's knee.</summary>
    static void HandHints()
    {
        HandTutorial hands = Wiring.Add<HandTutorial>(Tutorials.transform, "Hands");
        GameObject left = Ui.Image(hands.transform, "HandLeft", "hand_left", -250, -450, 120, 120).gameObject;
        GameObject right = Ui.Image(hands.transform, "HandRight", "hand_right", 250, -450, 120, 120).gameObject;
        // The hands' clip slides them away: at its end they are hidden.
        left.AddComponent<Animation>().SetClip(0.5f, false);
        right.AddComponent<Animation>().SetClip(0.5f, false);
        hands.Set("m_handLeft", left).Set("m_handRight", right);

        GameObject kick = Wiring.Child(Player.transform, "KickHint", 0.25f, 0.3f);
        kick.AddComponent<SpriteRenderer>().sprite = Art.Sprite("hand_kick", 0.3f, 0.3f);
        kick.AddComponent<TutorialKickInGame>();
    }
}
