using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end of a level, on its own canvas: the victory popup with its tally (time, score, candy and
/// three stars) and the Next, Restart and Back buttons; the defeat popup with Restart and Back; and
/// the out-of-lives offer (a life for candy, or for a video, or no thanks). The popups' show clips
/// bring their panel in (ActivatableGroup) and end with the OnShowCompleted event.
/// </summary>
public static partial class GameScene
{
    static partial void AddEndOfLevel()
    {
        Transform canvas = Ui.Canvas(null, "EndOfLevel").transform;
        ActivatableSound music = GameMusic();
        Victory(canvas).Set("GameMusic", music);
        Defeat(canvas).Set("GameMusic", music);
        LifeGiver(canvas);
    }

    /// <summary>The level's music: it fades in as the scene enters, and the end popups stop it.</summary>
    static ActivatableSound GameMusic()
    {
        AudioSource source = Wiring.Add<AudioSource>(null, "GameMusic");
        source.playOnAwake = false;
        source.loop = true;
        source.clip = Art.Clip("mus_game_theme", 120);
        ActivatableSound music = source.gameObject.AddComponent<ActivatableSound>().Set("activatableAudio", source);
        music.ignoreInitialState = true;
        return music;
    }

    static VictoryGamePopUp Victory(Transform canvas)
    {
        GameObject panel;
        VictoryGamePopUp victory = EndPopup(canvas, "Victory", "popup_victory", out panel).AddComponent<VictoryGamePopUp>();
        Transform t = panel.transform;
        Ui.Text(t, "Title", "Level complete!", 0, 300);
        Ui.Image(t, "TimeIcon", "icon_time", -150, 180, 50, 50);
        Ui.Image(t, "ScoreIcon", "icon_score", -150, 100, 50, 50);
        Ui.Image(t, "CandyIcon", "icon_candy", -150, 20, 50, 50);
        Star[] stars = new Star[3];
        AudioSource[] starSounds = new AudioSource[3];
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i] = Wiring.Add<Star>(t, "Star" + (i + 1), (i - 1) * 120, -100);
            stars[i].Set("starOn", Inactive(Ui.Image(stars[i].transform, "On", "star", 0, 0, 100, 100)).gameObject)
                .Set("starOff", Ui.Image(stars[i].transform, "Off", "star_grey", 0, 0, 100, 100).gameObject);
            starSounds[i] = Art.Sound(victory.transform, "sfx_victory_star_" + (i + 1), 0.5f);
        }
        ButtonNextLevel next = Ui.Button(t, "Next", null, null, null, 180, -300).gameObject.AddComponent<ButtonNextLevel>();
        next.GetComponent<Button>().onClick.AddPersistentListener(next, "NextLevel");
        RestartAndBack(t, 0, -180);

        victory.Set("stars", new List<Star>(stars))
            .Set("m_starsSounds", new List<AudioSource>(starSounds))
            .Set("m_pointUpSound", Art.Sound(victory.transform, "sfx_point_up", 0.1f))
            .Set("m_pointDownSound", Art.Sound(victory.transform, "sfx_point_down", 0.1f))
            .Set("timeElapsedPro", Ui.Text(t, "Time", "", 0, 180))
            .Set("bricksPro", Ui.Text(t, "Score", "", 0, 100))
            .Set("candyPro", Ui.Text(t, "Candy", "", 0, 20))
            .Set("m_animator", victory.GetComponent<Animator>())
            .Set("btNextLevel", next)
            .Set("m_adControl", AdBox(t));
        victory.VictoryJingle = Art.Sound(victory.transform, "mus_victory_jingle", 3);
        Ui.Button(t, "Share", null, null, null, 0, -200).gameObject.AddComponent<ButtonShareScore>();
        return victory;
    }

    static DefeatGamePopUp Defeat(Transform canvas)
    {
        GameObject panel;
        DefeatGamePopUp defeat = EndPopup(canvas, "Defeat", "popup_defeat", out panel).AddComponent<DefeatGamePopUp>();
        Transform t = panel.transform;
        Ui.Text(t, "Title", "Out of lives!", 0, 300);
        RestartAndBack(t, 100, -100);
        defeat.Set("m_animator", defeat.GetComponent<Animator>()).Set("m_adControl", AdBox(t));
        defeat.DefeatJingle = Art.Sound(defeat.transform, "mus_defeat_jingle", 3);
        return defeat;
    }

    /// <summary>
    /// A popup's root (its script, and the Animator whose show clip brings the hidden panel in, then
    /// sends OnShowCompleted) and the panel.
    /// </summary>
    static GameObject EndPopup(Transform canvas, string name, string sprite, out GameObject panel)
    {
        GameObject popup = Ui.Rect(canvas, name, 0, 0, 600, 800).gameObject;
        panel = Inactive(Ui.Image(popup.transform, "Panel", sprite, 0, 0, 600, 800)).gameObject;
        ActivatableGroup clip = popup.AddComponent<ActivatableGroup>().Set("activatableObjects", new[] { panel });
        clip.ActivateOnState = clip.DeactivateOnState = SceneLoadState.NONE;
        Animator animator = popup.AddComponent<Animator>();
        animator.AddRule("Show", true, "show", 0, "OnActivateObject");
        animator.AddRule("Show", true, null, 0.5f, "OnShowCompleted");
        return popup;
    }

    /// <summary>The Restart button (play the level again) and the Back button (to the map) of an end popup.</summary>
    static void RestartAndBack(Transform panel, float restartX, float backX)
    {
        ButtonRestart restart = Ui.Button(panel, "Restart", null, null, null, restartX, -300).gameObject.AddComponent<ButtonRestart>();
        restart.GetComponent<Button>().onClick.AddPersistentListener(restart, "Restart");
        ButtonBack back = Ui.Button(panel, "Back", null, null, null, backX, -300).gameObject.AddComponent<ButtonBack>();
        back.previousScene = "Level_Menu";
        back.GetComponent<Button>().onClick.AddPersistentListener(back, "Back");
    }

    /// <summary>The medium banner a popup shows once it is in.</summary>
    static GameObject AdBox(Transform panel)
    {
        AdControl ad = Wiring.Add<AdControl>(panel, "Ad", 0, -180);
        ad.adType = AdControl.AdType.medium;
        ad.hideOnDisable = true;
        ad.gameObject.SetActive(false);
        return ad.gameObject;
    }

    /// <summary>
    /// The offer at 0 lives: it wakes hidden and grows in when shown; a life for 100 candy, one for a
    /// video, or no thanks, which shrinks it away and loses the level.
    /// </summary>
    static void LifeGiver(Transform canvas)
    {
        Image offer = Ui.Image(canvas, "LifeGiver", "popup_life", 0, 0, 600, 600);
        UIWiggler wiggler = Ui.Wiggler(offer.gameObject, "sfx_popup_in", "sfx_popup_out");
        LifeGiverUI giver = offer.gameObject.AddComponent<LifeGiverUI>();
        Ui.Text(offer.transform, "Explained", "Out of lives! Keep playing?", 0, 200);
        Button buy = Ui.Button(offer.transform, "BuyLife", giver, "BuyNewLife", null, 0, 60);
        Button video = Ui.Button(offer.transform, "WatchVideo", giver, "WatchVideo", null, 0, -60);
        Ui.Button(offer.transform, "NoThanks", wiggler, "ReverseAndDeactivate", null, 0, -200);
        giver.Set("m_lifePrice", 100)
            .Set("m_priceText", Ui.Text(buy.transform, "Price", "", 60, 0))
            .Set("m_newLifeSound", new AudioSourceTemplate { Clip = Art.Clip("sfx_new_life", 0.5f) })
            .Set("m_watchVideoObject", video.gameObject)
            .Set("m_buyLifeObject", buy.gameObject);
    }
}
