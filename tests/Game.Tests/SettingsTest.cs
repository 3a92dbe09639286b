/*
 * Opens the settings popup from the map menu and checks the music and sound toggles, the language
 * switch, the hold-to-reset popup, and how the saved audio settings carry into the game scene.
 * Audio is checked on the AudioSource components themselves, found by clip name. Persistence is
 * checked through PlayerPrefs and through a Restart followed by Launch.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SettingsTest : GameTest
{
    /// <summary>A later launch on the map with the settings open.</summary>
    static void LaunchToSettings()
    {
        LaunchOnTheMap();
        OpenSettings();
    }

    static void OpenSettings()
    {
        Do("click MenuButton");
        Do("click MapCanvas/Menu/Settings");
    }

    static AudioSource Source(string clip)
    {
        // FindObjectsOfTypeAll also returns inactive sources, and First throws when no source has
        // the clip, which fails the test at once.
        return Resources.FindObjectsOfTypeAll<AudioSource>().First(s => s.clip != null && s.clip.name == clip);
    }

    [Fact]
    public void MusicAndSoundTogglesMuteAndStaySavedAcrossARestart()
    {
        LaunchToSettings();
        AudioSource theme = Source("mus_level_menu_theme"), click = Source("sfx_default_button_press");
        Assert.True(theme.isPlaying);
        Assert.False(theme.mute);

        Do("click MapCanvas/Popups/Settings/Music");
        // The click sound still plays on the Music toggle, since that toggle mutes only the theme.
        Assert.True(click.isPlaying);
        Assert.True(theme.mute);
        Do("click MapCanvas/Popups/Settings/Sound");
        Assert.True(click.mute);

        Restart();
        // After the restart the map opens directly, and the theme keeps playing while muted, so
        // Music mutes the theme rather than stopping it.
        Launch(6);
        Assert.Equal("Level_Menu", SceneManager.GetActiveScene().name);
        OpenSettings();
        theme = Source("mus_level_menu_theme");
        Assert.True(theme.isPlaying && theme.mute);
        Assert.True(Source("sfx_default_button_press").mute);
        string screen = Do("screen");
        Assert.Contains("Settings/Music/Off: [toggle_off]", screen);
        Assert.Contains("Settings/Sound/Off: [toggle_off]", screen);
    }

    [Fact]
    public void TheLanguageSwitchChangesTheTextsShown()
    {
        LaunchToSettings();
        Do("click MapCanvas/Popups/Settings/RemoveAds");
        Engine.Run(1);
        // The purchase attempt only produces an error here; this English text is the baseline for
        // the Portuguese one below.
        Assert.Contains("GenericError/Explained: \"Purchases are not available on this device.\"", Do("screen"));
        Do("click PopupCanvas/GenericError/OK");
        Engine.Run(1);

        // One click on Language switches from English to Portuguese, which is saved under its
        // display name.
        Do("click MapCanvas/Popups/Settings/Language");
        Do("click MapCanvas/Popups/Settings/RemoveAds");
        Engine.Run(1);
        string screen = Do("screen");
        Assert.Contains("GenericError/Explained: \"Compras não estão disponíveis neste aparelho.\"", screen);
        Assert.Contains("Settings/Language: [flag_pt_br]", screen);
        Assert.Equal("Português", PlayerPrefs.GetString("player_info_Language"));
        // RemovedAds stays 0 because both purchase attempts failed.
        Assert.Equal(0, PlayerPrefs.GetInt("player_info_RemovedAds"));
    }

    [Fact]
    public void HoldingResetThreeSecondsWipesProgressAndStartsAFreshProfile()
    {
        LaunchToSettings();
        // Candy, language and music are changed first so that the reset has something to restore.
        CandyManager.Instance.AddCandyFree(79, true);
        Do("click MapCanvas/Popups/Settings/Language");
        Do("click MapCanvas/Popups/Settings/Music");
        Do("click MapCanvas/Popups/Settings/Reset");
        Engine.Run(1);

        Do("click PopupCanvas/ResetGame/HoldToReset 2");
        // A 2 s hold falls short of three seconds, so the music setting turned off above is still
        // saved as off.
        Engine.Run(2);
        Assert.Equal(0, PlayerPrefs.GetInt("player_info_IsMusicOn"));

        Do("click PopupCanvas/ResetGame/HoldToReset 3.5");
        // Each value checked from here on is the fresh profile's, not the one changed before the
        // hold.
        Assert.Equal(1, PlayerPrefs.GetInt("player_info_IsMusicOn"));
        Assert.Equal(1, PlayerPrefs.GetInt("player_info_DataSaves"));
        Assert.Equal(0, PlayerPrefs.GetInt("player_info_SawMotionComix"));
        Assert.Equal(0, (int)Unibiller.GetCurrencyBalance("Candy"));
        Assert.Equal("English", I2.Loc.LocalizationManager.CurrentLanguage);
        Assert.Equal("Level_Menu", SceneManager.GetActiveScene().name);
        Assert.DoesNotContain("ResetGame", Do("screen"));
    }

    [Fact]
    public void TheMenuThemePlaysOnTheMapAndStopsInTheGameWhereTheSavedSettingMutesItsSounds()
    {
        LaunchOnTheMap(() =>
        {
            PlayerPrefs.SetInt("player_info_IsSFXOn", 0);
            SaveLevels(2);
        });
        Assert.Contains("AudioManager: mus_level_menu_theme (playing)", Do("screen"));

        Do("click Level_1");
        Engine.Run(4);
        Assert.Equal("game", SceneManager.GetActiveScene().name);
        string screen = Do("screen");
        Assert.Contains("AudioManager: mus_level_menu_theme (stopped)", screen);
        // The empty prefix before ": sfx_kick" matches whichever object carries the kick sound.
        Assert.Contains(": sfx_kick (stopped, muted)", screen);
    }
}
