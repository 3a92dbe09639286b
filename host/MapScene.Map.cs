/*
 * Builds the stage-select map: a canvas with a vertically scrolled content that holds one pod per
 * level of the first world kept by LevelManager, the top-bar counters, two notification bars, the
 * pulley, the side menu, the end-game popup and a first-run overlay made of world-space sprites.
 * AddMap fills the shared static fields Canvas, Map, Content, Tv, TopBar, PulleyPanel, Menu and
 * Popups. Pod, NotificationBar and AddMenu read those fields, and the decoration, lives and
 * assist-store parts add children to Content, Tv, Menu, PulleyPanel and Popups, so AddMap has to
 * run before any of them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map itself: a pod per level of the main world on a scrolled map, the star and stage
/// counters, the notification bars, the pulley, the side menu, and the first-run overlay with the
/// age picker (sprites with colliders in front of the camera).
/// </summary>
public static partial class MapScene
{
    /// <summary>
    /// PodSpacing is the vertical gap between consecutive pods, and ContentHeight is the height of
    /// the scrolled content; the background and pod positions are both derived from it.
    /// </summary>
    const float PodSpacing = 500, ContentHeight = 2400;

    static void AddMap()
    {
        Canvas canvas = Ui.Canvas(null, "MapCanvas");
        // Kept in the shared field, so every later element in this file is parented under the map
        // canvas.
        Canvas = canvas.transform;
        // First on the canvas, so its Start sums the progress before the counters show it.
        Map = canvas.gameObject.AddComponent<LevelMenuMapUI>();
        canvas.gameObject.AddComponent<Animator>();

        RectTransform view = Ui.Rect(Canvas, "Map", 0, 0, 720, 1280);
        ScrollRect scroll = view.gameObject.AddComponent<ScrollRect>();
        // Only vertical dragging is allowed; the map scrolls up and down.
        scroll.horizontal = false;
        // Level 1 starts at the bottom of the screen.
        Content = Ui.Rect(view, "Content", 0, ContentHeight / 2 - 640, 720, ContentHeight);
        // With the content centred at 2400 / 2 - 640 = 560, its bottom edge lies at 560 - 1200 =
        // -640, which is the bottom of the 1280-high view.
        Ui.Image(Content, "Background", "map_background", 0, 0, 720, ContentHeight);
        scroll.content = Content;
        // The helper is given the same view and content that the ScrollRect uses, with snapping
        // on.
        ScrollRectEnsureVisible ensureVisible = view.gameObject.AddComponent<ScrollRectEnsureVisible>();
        ensureVisible._Snap = true;
        ensureVisible._MaskTransform = view;
        ensureVisible.m_map = Content;

        // The pods hold the level assets of the LevelManager kept from Logo, which carry the saved progress.
        List<LevelObject> levels = ((List<WorldObject>)LevelManager.Instance.Get("worlds"))[0].levels;
        // Pods alternate sides, with even indices at x -120 and odd ones at 120. Their y starts at
        // -1200 + 200 = -1000 and rises 500 per level, so levels 0 to 4 sit at -1000, -500, 0, 500
        // and 1000.
        for (int i = 0; i < levels.Count; i++) Pod(levels[i], i % 2 == 0 ? -120 : 120, -ContentHeight / 2 + 200 + i * PodSpacing);

        // The TV is centred at y 2400 / 2 - 200 = 1000, the same height as a fifth pod, but at x
        // 0. Tv must be set here before the sparkle and the video component are added to it.
        Image tv = Ui.Image(Content, "TV", "tv", 0, ContentHeight / 2 - 200, 200, 160);
        Tv = tv.gameObject.AddComponent<HideUIElement>();

        RectTransform bricks = Ui.Rect(Content, "FloatingBricks", 0, -ContentHeight / 2 + 450, 720, 100);
        // The fade range runs from 0 to the number of levels in the world, and the two bricks are
        // the graphics it acts on.
        bricks.gameObject.AddComponent<FloatingMapBrick>().Set("m_startFadeAt", 0).Set("m_finishFadeAt", levels.Count)
            .Set("m_bricks", new MaskableGraphic[] { Ui.Image(bricks, "Brick_1", "map_brick", -60, 0, 90, 40), Ui.Image(bricks, "Brick_2", "map_brick", 60, 0, 90, 40) });

        // Centred at y 580 in a view whose top edge is at 640.
        TopBar = Ui.Rect(Canvas, "TopBar", 0, 580, 720, 120);
        Ui.Text(TopBar, "Title", "Stage Select", 0, 40).gameObject.AddComponent<SceneTitle>();
        Ui.Image(TopBar, "Star", "star_icon", -320, -20, 40, 40);
        Ui.Text(TopBar, "StarsCollected", "", -260, -20).gameObject.AddComponent<StarCounter>();
        // Each counter is added twice: the first shows the progress so far and the second,
        // flagged, shows the total.
        Ui.Text(TopBar, "StarsTotal", "", -200, -20).gameObject.AddComponent<StarCounter>().Set("m_countTotalStars", true);
        Ui.Image(TopBar, "Stage", "stage_icon", -120, -20, 40, 40);
        Ui.Text(TopBar, "StagesCompleted", "", -60, -20).gameObject.AddComponent<StageCounter>();
        Ui.Text(TopBar, "StagesTotal", "", 0, -20).gameObject.AddComponent<StageCounter>().Set("m_useTotal", true);

        // The bars sit 480 above and below the centre, and each gets its own position value.
        NotificationBar("NotificationTop", MapNotificationBar.Position.TOP, 480);
        NotificationBar("NotificationBottom", MapNotificationBar.Position.BOTTOM, -480);

        // The panel starts a full view width to the right, at x 720, outside the 720-wide view;
        // the store buttons are placed on it later.
        PulleyPanel = Ui.Rect(Canvas, "PulleyPanel", 720, 0, 720, 1280);
        Ui.Button(Canvas, "Pulley", null, null, null, 280, -580).gameObject.AddComponent<Pulley>().Set("m_mapCanvas", canvas)
            .Set("m_pulleyIn", new AudioSourceTemplate { Clip = Art.Clip("sfx_pulley_in", 0.5f) })
            .Set("m_pulleyOut", new AudioSourceTemplate { Clip = Art.Clip("sfx_pulley_out", 0.5f) });

        // AddMenu writes m_menuBlocker onto Map, so Map must already exist when it runs.
        AddMenu();

        // Created after the map, bars and menu, so as a later sibling this container draws above
        // them; the end-game, store and assist panels all go here.
        Popups = Ui.Rect(Canvas, "Popups", 0, 0, 720, 1280);
        GameObject endGame = Ui.Image(Popups, "EndGamePanel", "end_game_panel", 0, 0, 600, 500).gameObject;
        Ui.Text(endGame.transform, "Explained", "You finished every stage!", 0, 100);
        Button close = Ui.Button(endGame.transform, "Close", endGame, "SetActive", false, 0, -160);
        // One click both deactivates the panel and notifies Map through HideEndGamePanel.
        close.onClick.AddPersistentListener(Map, "HideEndGamePanel");
        // The story again, from the comic scene.
        Button story = Ui.Button(endGame.transform, "Story", null, null, null, 0, -60);
        story.onClick.AddPersistentListener(story.gameObject.AddComponent<SwitchToScene>().Set("m_nextScene", "Motion_Comix"), "NewUIClick");
        endGame.SetActive(false);

        // Map's references are set only after every element they point at has been built.
        Map.Set("m_mapRectTransform", view).Set("m_levelsParent", Content).Set("m_endGamelPanel", endGame);

        // A root-level holder for the sprites of the three pod states and of zero to three stars.
        MapElementHelper helper = Wiring.Add<MapElementHelper>(null, "MapElementHelper");
        helper.UnlockedPodSprite = Art.Sprite("pod_unlocked");
        helper.LockedPodSprite = Art.Sprite("pod_locked");
        helper.SpecialPodSprite = Art.Sprite("pod_special");
        helper.StarLevel0 = Art.Sprite("stars_0");
        helper.StarLevel1 = Art.Sprite("stars_1");
        helper.StarLevel2 = Art.Sprite("stars_2");
        helper.StarLevel3 = Art.Sprite("stars_3");
        helper.LevelStartSound = new AudioSourceTemplate { Clip = Art.Clip("sfx_level_start", 0.5f) };

        Wiring.Add<GoBackOneScene>(null, "GoBack");
    }

    /// <summary>A level's pod, named after the level: its button wiggles it, and the wiggle's end starts the level.</summary>
    static void Pod(LevelObject level, float x, float y)
    {
        Image pod = Ui.Image(Content, level.levelName, "pod", x, y, 160, 160);
        Animator animator = pod.gameObject.AddComponent<Animator>();
        animator.AddRule("Wiggle", null, "wiggle", 0.5f, "PodWiggleAnimationEnd");
        animator.AddRule("Unblock Pod", null, "unblock", 1f, "OnUnblockAnimationEnd");
        MapLevelElementUI element = pod.gameObject.AddComponent<MapLevelElementUI>();
        // A click only asks the element to wiggle; the level starts from the wiggle clip's end
        // event instead.
        pod.gameObject.AddComponent<Button>().onClick.AddPersistentListener(element, "Wiggle");

        Image glow = Ui.Image(pod.transform, "Glow", "pod_glow", 0, 0, 200, 200);
        Animator pulse = glow.gameObject.AddComponent<Animator>();
        // The glow starts hidden and has its own animator, which is passed as m_podAnimator,
        // separate from the pod's animator.
        glow.gameObject.SetActive(false);
        // The star image starts on the zero-star sprite, and the label shows the level's id rather
        // than its name.
        element.Set("m_level", level).Set("m_podImage", pod).Set("m_animator", animator)
            .Set("m_podGlow", glow.gameObject).Set("m_podAnimator", pulse)
            .Set("m_starImage", Ui.Image(pod.transform, "Stars", "stars_0", 0, -90, 120, 40))
            .Set("m_stageName", Ui.Text(pod.transform, "Name", level.id.ToString(), 0, 0));
    }

    /// <summary>A bar whose balloon (hidden until a notification) scrolls the map to what it notifies about.</summary>
    static void NotificationBar(string name, MapNotificationBar.Position position, float y)
    {
        RectTransform bar = Ui.Rect(Canvas, name, 0, y, 720, 80);
        Button balloon = Ui.Button(bar, "Balloon", null, null, null, 0, 0);
        Image image = Ui.Image(balloon.transform, "Notification", "notification", 0, 0, 60, 60);
        balloon.gameObject.SetActive(false);
        MapNotificationBar notifications = bar.gameObject.AddComponent<MapNotificationBar>();
        notifications.Balloon = balloon.gameObject;
        notifications.NotificationImage = image;
        // TV is the only notification type configured, paired with its sprite.
        notifications.Set("m_type", position).Set("m_button", balloon).Set("m_notifications", new[]
        {
            new MapNotificationBar.Notification { NotificationType = MapNotificationBar.Notification.Type.TV, Sprite = Art.Sprite("notification_tv") }
        });
    }

    /// <summary>The side menu, its button, the blocker that closes it, and the dimming overlay a shown menu fades in.</summary>
    static void AddMenu()
    {
        // The two empty rects mark where the menu rests. The 280-wide panel at x -560 spans -700
        // to -420, fully left of the view edge at -360; at -220 it spans -360 to -80, flush with
        // that edge.
        Transform hidden = Ui.Rect(Canvas, "MenuHidden", -560, 0, 0, 0);
        Transform visible = Ui.Rect(Canvas, "MenuVisible", -220, 0, 0, 0);
        RectTransform menuPanel = Ui.Image(Canvas, "Menu", "menu_panel", -560, 0, 280, 1280).rectTransform;
        Menu = menuPanel.gameObject.AddComponent<MenuInStageSelect>();
        Menu.Set("menuHiddenPos", hidden).Set("menuVisiblePos", visible);
        Menu.ShiftInAudioEffect = Art.Sound(menuPanel, "sfx_menu_in", 0.5f);
        Menu.ShiftOutAudioEffect = Art.Sound(menuPanel, "sfx_menu_out", 0.5f);
        ButtonExit exit = Ui.Button(menuPanel, "Exit", null, null, null, 0, -500).gameObject.AddComponent<ButtonExit>();
        // The exit component is reached only through this explicit click listener.
        exit.GetComponent<Button>().onClick.AddPersistentListener(exit, "NewUIClick");

        Button menuButton = Ui.Button(Canvas, "MenuButton", null, null, null, -280, -580);
        ButtonMenuPopup popup = menuButton.gameObject.AddComponent<ButtonMenuPopup>().Set("popupMenu", Menu);
        menuButton.onClick.AddPersistentListener(popup, "NewUIClick");
        Map.Set("m_menuBlocker", Ui.Button(Canvas, "MenuBlocker", Menu, "Hide", null, 140, 0));

        GameObject overlay = Wiring.Child(null, "Overlay");
        // A scene-root sprite sized 6 by 10 world units, with no canvas.
        overlay.AddComponent<SpriteRenderer>().sprite = Art.Sprite("overlay", 6, 10);
        overlay.AddComponent<Overlay>();
    }

    /// <summary>
    /// The first-run overlay: three panels, each with a continue button; the age panel's digits
    /// step with arrows, and its continue shows once the age is above zero.
    /// </summary>
    static void AddFirstRun()
    {
        FirstRunScript firstRun = Wiring.Add<FirstRunScript>(null, "FirstRun");
        // At z -5 the overlay is nearer the camera than objects at z 0; its 5.6 by 10 backdrop
        // parents the three panels.
        firstRun.transform.position = new Vector3(0, 0, -5);
        GameObject overlay = Sprite(firstRun.transform, "Overlay", "firstrun_overlay", 0, 0, 5.6f, 10);
        GameObject facebook = Sprite(overlay.transform, "ConnectFacebook", "firstrun_facebook", 0, 0, 5, 8);
        GameObject age = Sprite(overlay.transform, "AgeVerify", "firstrun_age", 0, 0, 5, 8);
        GameObject inApp = Sprite(overlay.transform, "InApp", "firstrun_inapp", 0, 0, 5, 8);
        Continue(facebook.transform, firstRun);
        GameObject ageContinue = Continue(age.transform, firstRun);
        // Every panel's continue button points back at the same FirstRunScript object.
        Continue(inApp.transform, firstRun);

        AgeCount count = age.AddComponent<AgeCount>();
        count.age = new[] { Ui.Text(age.transform, "Tens", "0", -0.8f, 0.5f).gameObject, Ui.Text(age.transform, "Units", "0", 0.8f, 0.5f).gameObject };
        // Each digit's arrows sit 1.2 units below and above it: down at y -0.7, up at y 1.7,
        // around the digits at 0.5.
        count.bDec = new[] { AgeArrow(age, "TensDown", true, -1, -0.8f, -0.7f), AgeArrow(age, "TensUp", true, 1, -0.8f, 1.7f) };
        count.bUnit = new[] { AgeArrow(age, "UnitsDown", false, -1, 0.8f, -0.7f), AgeArrow(age, "UnitsUp", false, 1, 0.8f, 1.7f) };
        count.bContine = ageContinue;
        // Only the Facebook panel starts visible; statesObject lists the panels in the order
        // facebook, age, in-app.
        ageContinue.SetActive(false);
        age.SetActive(false);
        inApp.SetActive(false);
        firstRun.overlay = overlay;
        firstRun.statesObject = new[] { facebook, age, inApp };
    }

    static GameObject Continue(Transform panel, FirstRunScript firstRun)
    {
        // Centred 3 units below the panel's middle, sized 2 by 0.8, and tappable through its
        // collider.
        GameObject button = Sprite(panel, "Continue", "firstrun_continue", 0, -3, 2, 0.8f, true);
        button.AddComponent<OnclickContinue>().firstRun = firstRun.gameObject;
        return button;
    }

    static GameObject AgeArrow(GameObject panel, string name, bool tens, int step, float x, float y)
    {
        // The sign of step picks the sprite: 1 gives arrow_up and -1 gives arrow_down. The tens
        // flag selects which digit changes.
        GameObject arrow = Sprite(panel.transform, name, step > 0 ? "arrow_up" : "arrow_down", x, y, 0.8f, 0.8f, true);
        AgeSelect select = arrow.AddComponent<AgeSelect>().Set("ageC", panel);
        select.dec = tens;
        select.number = step;
        return arrow;
    }

    /// <summary>A sprite of the given size in world units, with a collider to take taps when it is a button.</summary>
    static GameObject Sprite(Transform parent, string name, string sprite, float x, float y, float width, float height, bool button = false)
    {
        GameObject go = Wiring.Child(parent, name, x, y);
        go.AddComponent<SpriteRenderer>().sprite = Art.Sprite(sprite, width, height);
        // The collider takes the same width and height passed for the sprite, so only button
        // sprites receive taps.
        if (button) go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return go;
    }
}
