using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map's settings: the bottom banner (its AdControl is the one SettingsManager turns off when ads
/// are removed), the side menu's settings and sound buttons, and the settings panel with the music,
/// sound and language toggles, Remove Ads, Restore, the comic and the reset.
/// </summary>
public static partial class MapScene
{
    static partial void AddSettings()
    {
        // At y -610 with height 60 the banner spans -640 to -580, the bottom strip of the
        // 1280-high screen.
        RectTransform banner = Ui.Rect(Canvas, "AdBanner", 0, -610, 720, 60);
        AdControl adControl = banner.gameObject.AddComponent<AdControl>();
        adControl.adType = AdControl.AdType.medium;
        adControl.hideOnDisable = true;
        // y 610 inside the banner puts the blocker at 0 on the canvas, so the 720x1280 blocker
        // covers the whole screen.
        GameObject blocker = Ui.Image(banner, "Blocker", "interstitial_blocker", 0, 610, 720, 1280).gameObject;
        blocker.SetActive(false);
        banner.gameObject.AddComponent<InterstitialBlocker>().Set("m_blocker", blocker);

        GameObject panel = Ui.Image(Popups, "Settings", "settings_panel", 0, 0, 600, 1000).gameObject;
        Transform t = panel.transform;
        SettingsManager settings = panel.AddComponent<SettingsManager>();
        Ui.Text(t, "Title", "Settings", 0, 440);

        Button music = SettingsButton(t, "Music", settings, "ToggleMusic", -120, 320);
        Button sound = SettingsButton(t, "Sound", settings, "ToggleSFX", 120, 320);
        Button language = SettingsButton(t, "Language", settings, "ToggleLanguage", 0, 200);
        Ui.Text(language.transform, "Label", "English / Português", 0, -60).gameObject.AddComponent<ResizeText>();
        Button removeAds = SettingsButton(t, "RemoveAds", settings, "RemovedAds", -120, 60);
        SettingsButton(t, "Restore", settings, "RestoreTransactions", 120, 60);
        SettingsButton(t, "Comics", settings, "OpenComics", 0, -80);
        SettingsButton(t, "Reset", settings, "ResetGame", 0, -220);
        // The argument false makes this button hide the panel.
        SettingsButton(t, "Close", panel, "SetActive", 0, -400, false);

        settings.Set("m_removeAdsBtn", removeAds).Set("m_languageImage", language.GetComponent<Image>())
            .Set("m_toggleMusic", music.GetComponent<Image>()).Set("m_toggleSFX", sound.GetComponent<Image>())
            .Set("m_enSprite", Art.Sprite("flag_en")).Set("m_ptBrSprite", Art.Sprite("flag_pt_br"))
            .Set("m_musicOff", Ui.Image(music.transform, "Off", "toggle_off", 0, 0, 80, 80).gameObject)
            .Set("m_sfxOff", Ui.Image(sound.transform, "Off", "toggle_off", 0, 0, 80, 80).gameObject)
            .Set("m_adControl", banner.gameObject);
        // Hidden until the menu's Settings button activates it.
        panel.SetActive(false);

        Transform menu = Menu.transform;
        // The argument true makes this button show the settings panel.
        Ui.Button(menu, "Settings", panel, "SetActive", true, 0, 400).gameObject.AddComponent<ButtonClickSound>()
            .Set("m_buttonDownSound", new AudioSourceTemplate { Clip = Art.Clip("sfx_settings_open", 0.2f) });
        ButtonAudio pause = Ui.Button(menu, "AudioPause", null, null, null, 0, 280).gameObject.AddComponent<ButtonAudio>().Set("menu", Menu);
        pause.GetComponent<Button>().onClick.AddPersistentListener(pause, "NewUIClick");
    }

    /// <summary>A button that clicks with the default button sound.</summary>
    static Button SettingsButton(Transform parent, string name, Object target, string method, float x, float y, object argument = null)
    {
        Button button = Ui.Button(parent, name, target, method, argument, x, y);
        button.gameObject.AddComponent<ButtonDefaultSound>();
        return button;
    }
}
