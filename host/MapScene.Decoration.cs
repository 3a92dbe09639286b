using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The map's decoration: the paths from pod to pod, a windmill turning, a fish that jumps now and
/// then, a random pick of bushes, the TV's sparkle, the comic book in the side menu (it wiggles, and
/// the wiggle's end replays the comic) and the panel that covers the screen while the map is left.
/// With --debug: the frame rate, the saved player values, the levels' saved data with a button that
/// writes them to a file, and the other developer helpers.
/// </summary>
public static partial class MapScene
{
    static partial void AddDecoration()
    {
        Wiring.Child(null, "AuthenticMotion").AddComponent<AuthenticMotion>();
        List<LevelObject> levels = ((List<WorldObject>)LevelManager.Instance.Get("worlds"))[0].levels;
        for (int i = 0; i + 1 < levels.Count; i++) Path(i + 1, Content.Find(levels[i].levelName), Content.Find(levels[i + 1].levelName));
        Scenery();
        ComicBook();

        // Last on the canvas, so it covers everything when it comes in.
        LoadableInterface curtain = Ui.Image(Canvas, "SwitchCurtain", "switch_curtain", 0, 1280, 720, 1280).gameObject.AddComponent<LoadableInterface>();
        curtain.InvisiblePosition = new Vector3(0, 1280, 0);
        curtain.VisiblePosition = Vector3.zero;
        curtain.EndAudio = Art.Sound(curtain.transform, "sfx_curtain_in", 1);

        if (Game.Debug) DebugPanel();
    }

    /// <summary>A ribbon from one pod to the next, arching a little.</summary>
    static void Path(int number, Transform from, Transform to)
    {
        Vector3 step = to.localPosition - from.localPosition;
        GameObject path = Wiring.Child(Content, "Path_" + number, from.localPosition.x, from.localPosition.y);
        path.transform.localRotation = Quaternion.Euler(0, 0, Mathf.Atan2(step.y, step.x) * Mathf.Rad2Deg);
        path.AddComponent<MeshFilter>();
        path.AddComponent<MeshRenderer>();
        MeshTaylor ribbon = path.AddComponent<MeshTaylor>();
        ribbon.length = step.magnitude;
        ribbon.thickness = 8;
        ribbon.color = Color.white;
        ribbon.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.1f * step.magnitude), new Keyframe(1, 0));
    }

    static void Scenery()
    {
        Ui.Image(Content, "Windmill", "windmill", 260, -700, 160, 160).gameObject.AddComponent<Spin>().SpinSpeed = 2;

        Image fish = Ui.Image(Content, "Fish", "fish", -260, -350, 120, 80);
        fish.gameObject.AddComponent<Animator>();
        fish.gameObject.AddComponent<Animation>();
        fish.gameObject.AddComponent<RandomAnimationActivator>().Set("MinimumIdleTime", 4f).Set("MaximumIdleTime", 8f);

        RectTransform bushes = Ui.Rect(Content, "Bushes", 0, -1100, 720, 100);
        GameObject[] bush = new GameObject[4];
        for (int i = 0; i < bush.Length; i++) bush[i] = Ui.Image(bushes, "Bush_" + (i + 1), "bush", -270 + i * 180, 0, 120, 80).gameObject;
        ObjectRandomizer randomizer = bushes.gameObject.AddComponent<ObjectRandomizer>();
        randomizer.ObjectList = bush;
        randomizer.VisibleNumber = 2;

        Image sparkle = Ui.Image(Tv.transform, "Sparkle", "tv_sparkle", 80, 60, 40, 40);
        sparkle.gameObject.AddComponent<Pulse>().Set("m_minPulseValue", 0.6f).Set("m_pulseInTime", 0.5f).Set("m_pulseOutTime", 0.5f);
    }

    /// <summary>
    /// The comic book in the side menu. A press wiggles it (its button takes no click of its own),
    /// and the wiggle's end clicks it: the comic replays and returns to the map.
    /// </summary>
    static void ComicBook()
    {
        Button button = Ui.Button(Menu.transform, "ComicBook", null, null, null, 0, 40);
        ButtonComicBook comicBook = button.gameObject.AddComponent<ButtonComicBook>()
            .Set("ComicBookSceneName", "Motion_Comix").Set("buttonType", InteractionType.MOUSE_UP);
        button.onClick.AddPersistentListener(comicBook, "NewUIClick");
        button.interactable = false;

        // The side menu pauses the map, so the wiggle runs in real time.
        Animator animator = button.gameObject.AddComponent<Animator>();
        animator.updateMode = AnimatorUpdateMode.UnscaledTime;
        animator.AddRule("Wiggle", null, "wiggle", 0.3f, "EndWiggle");
        EventTrigger.Entry press = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
        press.callback.AddPersistentListener(animator, "SetTrigger", "Wiggle");
        button.gameObject.AddComponent<EventTrigger>().triggers.Add(press);
        button.gameObject.AddComponent<ButtonWiggleUI>();
    }

    static void DebugPanel()
    {
        RectTransform panel = Ui.Rect(Canvas, "DebugPanel", 0, 0, 720, 1280);
        Scenes.FrameRate(panel);

        PlayerInfoDisplay.PlayerInfoField[] fields =
        {
            PlayerInfoDisplay.PlayerInfoField.CASH, PlayerInfoDisplay.PlayerInfoField.SCORE,
            PlayerInfoDisplay.PlayerInfoField.LOCAL_DATA_SAVES, PlayerInfoDisplay.PlayerInfoField.REMOVE_ADS,
        };
        for (int i = 0; i < fields.Length; i++)
            Ui.Text(panel, "PlayerInfo_" + fields[i], "", 220, 460 - i * 40).gameObject.AddComponent<PlayerInfoDisplay>().SelectedField = fields[i];

        // The dump writes into the LevelData folder of the working folder.
        System.IO.Directory.CreateDirectory("LevelData");
        Text levels = Ui.Text(panel, "LevelData", "", 0, -300);
        LevelDataDump dump = levels.gameObject.AddComponent<LevelDataDump>();
        dump.target = levels;
        Ui.Button(panel, "DumpLevelData", dump, "DumpOnFile", null, 220, -450);

        panel.gameObject.AddComponent<OnStartTester>().OnStartText = "Level_Menu";
        panel.gameObject.AddComponent<SampleInfo>();
        panel.gameObject.AddComponent<SmartPrefs>();
        Wiring.Child(null, "LanguageDebug").AddComponent<LanguageDebug>();
    }
}
