using UnityEngine;

/// <summary>
/// The level map. The base (the scrolled map with a pod per level, the counters, the notification
/// bars, the pulley, the side menu and the first-run overlay) is built here; the other parts of the
/// scene each have their own file (MapScene.*.cs) and are built from here, using the fields below.
/// </summary>
public static partial class MapScene
{
    /// <summary>The map's overlay canvas (screen pixels, origin at the centre); its Animator takes the pulley's "ChangeState".</summary>
    internal static Transform Canvas;
    /// <summary>The map controller: m_candyStoreButton, m_assistStoreButton and m_livesOfferPopup are left for the store part.</summary>
    internal static LevelMenuMapUI Map;
    /// <summary>The scrolled map content holding the pods; what scrolls with the map goes here.</summary>
    internal static RectTransform Content;
    /// <summary>The TV spot on the map (with its HideUIElement, the one the scroll updates); the video part adds TVVideo to it.</summary>
    internal static HideUIElement Tv;
    /// <summary>The bar at the top of the screen with the star and stage counters (lives and candy go here too).</summary>
    internal static RectTransform TopBar;
    /// <summary>The panel the pulley brings in, for the store buttons.</summary>
    internal static RectTransform PulleyPanel;
    /// <summary>The side menu the menu button toggles (settings, comic book, social buttons go here).</summary>
    internal static MenuInStageSelect Menu;
    /// <summary>Where the map's own popups go, over everything else on the canvas.</summary>
    internal static RectTransform Popups;

    public static void Build()
    {
        Scenes.Camera();
        AddMap();
        AddFirstRun();
        AddLivesAndStore();
        AddAssistStore();
        AddQuests();
        AddSettings();
        AddSocial();
        AddDecoration();
    }

    static partial void AddLivesAndStore();
    static partial void AddAssistStore();
    static partial void AddQuests();
    static partial void AddSettings();
    static partial void AddSocial();
    static partial void AddDecoration();
}
