using System;
using UnityEngine;

/// <summary>
/// The first scene: the splash logo, whose clip ends with the LoadNextScene event, and the managers
/// that live for the whole game, each kept across scenes by the DontDestroyOnLoad component.
/// </summary>
public static partial class LogoScene
{
    public static void Build()
    {
        Scenes.Camera();

        Canvas canvas = Ui.Canvas(null, "Canvas");
        Logo logo = Ui.Image(canvas.transform, "Logo", "logo", 0, 0, 400, 400).gameObject.AddComponent<Logo>();
        logo.Set("m_motionComixLevelName", "Motion_Comix").Set("m_mainMenuLevelName", "Level_Menu");
        logo.gameObject.AddComponent<Animator>().AddRule(null, null, "logo", 2f, "LoadNextScene");

        Kept<UserManager>("UserManager");
        Kept<LoadingManager>("LoadingManager");
        Kept<GameManager>("GameManager");
        Kept<AdManager>("AdManager");
        Kept<UnityAdsManager>("UnityAdsManager");
        Kept<CandyManager>("CandyManager");
        Kept<FacebookManager>("FacebookManager");
        AudioManager();
        LoadingUI();
        TimeManager();
        LevelManager();
        AddPopups();
        AddCollectibles();
        Kept<UnityAnalyticsIntegration>("UnityAnalyticsIntegration");
    }

    static partial void AddPopups();
    static partial void AddCollectibles();

    /// <summary>A manager on its own root object, kept across scene loads.</summary>
    public static T Kept<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.AddComponent<DontDestroyOnLoad>();
        return go.AddComponent<T>();
    }

    static void AudioManager()
    {
        ButtonSFX[] types = (ButtonSFX[])Enum.GetValues(typeof(ButtonSFX));
        ButtonSFXTemplate[] templates = Array.ConvertAll(types, type => new ButtonSFXTemplate
        {
            Type = type,
            Template = new AudioSourceTemplate { Clip = Art.Clip("sfx_" + type.ToString().ToLowerInvariant(), 0.3f) }
        });
        Kept<AudioManager>("AudioManager")
            .Set("m_levelMenuThemeSongClip", Art.Clip("mus_level_menu_theme", 90))
            .Set("m_buttonTemplates", templates);
    }

    /// <summary>
    /// The loading banner: it slides in when a switch starts and out when the next scene is ready. Its canvas is drawn
    /// over every other, so while its group blocks raycasts no tap reaches the scene.
    /// </summary>
    static void LoadingUI()
    {
        LoadingUI loading = Kept<LoadingUI>("LoadingUI");
        loading.gameObject.AddComponent<Canvas>().sortingOrder = 100;
        CanvasGroup group = loading.gameObject.AddComponent<CanvasGroup>();
        group.blocksRaycasts = false;
        Animator animator = loading.gameObject.AddComponent<Animator>();
        animator.updateMode = AnimatorUpdateMode.UnscaledTime;
        animator.AddRule("Loading", true, "loading in", 0.5f, "EndLoadingIn");
        animator.AddRule("Loading", false, "loading out", 0.5f, "EndLoadingOut");
        Ui.Image(loading.transform, "Banner", "loading_banner", 0, 0, 720, 200);
        loading.Set("m_loadingAnimator", animator).Set("m_canvasGroup", group);
    }

    /// <summary>The pause control, with the three sprites of the countdown before play resumes.</summary>
    static void TimeManager()
    {
        TimeManager time = Kept<TimeManager>("TimeManager");
        SpriteRenderer countdown = Wiring.Add<SpriteRenderer>(time.transform, "Countdown");
        countdown.enabled = false;
        time.unPauseTimeDefault = 1;
        time.Set("countdownSprite", countdown)
            .SetArray("countdownSprites", 3, (number, i) => number.Set("sprite", Art.Sprite("countdown_" + (3 - i))).Set("color", Color.white));
    }

    static void LevelManager()
    {
        LevelManager levels = Kept<LevelManager>("LevelManager");
        levels.Set("worlds", new System.Collections.Generic.List<WorldObject> { Levels.MainWorld() })
            .Set("BrickAudioMultiplier", Sounds(levels.transform, "sfx_brick_combo_", 10))
            .Set("BrickExplosionAudio", Art.Sound(levels.transform, "sfx_brick_explosion"))
            .Set("LoseBallSound", new AudioSourceTemplate { Clip = Art.Clip("sfx_lose_ball") })
            .Set("MultiplierAnimations", Prefabs.ComboAnimations)
            .Set("MaximumAnimation", Prefabs.MaximumComboAnimation)
            .Set("team", new System.Collections.Generic.List<Collectible.TYPE>());
    }

    static AudioSource[] Sounds(Transform parent, string prefix, int count)
    {
        AudioSource[] sources = new AudioSource[count];
        for (int i = 0; i < count; i++) sources[i] = Art.Sound(parent, prefix + (i + 1));
        return sources;
    }
}
