using UnityEngine;

/// <summary>
/// The motion comic shown on the first launch and replayed from Settings and the comic book: three
/// panels one under the other, each with parts whose events (fade, move, audio, rotate, scale, wait,
/// shake) run in timeline order once the camera has arrived; the camera then pans on to the end.
/// </summary>
public static partial class ComicScene
{
    public static void Build()
    {
        Camera camera = Scenes.Camera();
        ABCamera comicCamera = camera.gameObject.AddComponent<ABCamera>();
        comicCamera.ShiftTime = 1;
        comicCamera.EndY = -30;

        ABFrame crash = Crash(Wiring.Add<ABFrame>(null, "Frame3", 0, -20));
        ABFrame kick = Kick(Wiring.Add<ABFrame>(null, "Frame2", 0, -10)).Set("NextFrame", crash);
        ABFrame street = Street(Wiring.Add<ABFrame>(null, "Frame1", 0, 0)).Set("NextFrame", kick);
        Wiring.Add<SpriteRenderer>(null, "TheEnd", 0, -30).sprite = Art.Sprite("comic_the_end", 5, 8);

        ABController controller = Wiring.Add<ABController>(null, "ABController");
        controller.CurrentFrame = street;
        controller.ComicCamera = comicCamera;
        controller.next_scene_name = "Level_Menu";

        GameObject skip = Wiring.Child(null, "Skip");
        skip.AddComponent<SkipScene>().Set("m_abController", controller);
        skip.AddComponent<SkipIntro>();
        ComicStrip(camera.transform);
        Skip(camera.transform);
        AddDecoration();
    }

    static partial void AddDecoration();

    /// <summary>The kid fades in, walks on and whistles.</summary>
    static ABFrame Street(ABFrame frame)
    {
        Panel(frame, "comic_panel_street");
        SpriteRenderer kid = Part(frame, "Kid", "comic_kid", -1.5f, 0);
        kid.color = new Color(1, 1, 1, 0);
        Event(kid.gameObject, ActionType.FADE_ACTION, 0, 0.5f, 0, 1);
        Event(kid.gameObject, ActionType.MOVE_ACTION, 1, 0.75f, 1.5f, 0);
        Event(kid.gameObject, ActionType.AUDIO_ACTION, 1, 0).EventAudio = Art.Sound(kid.transform, "sfx_comic_whistle");
        return frame;
    }

    /// <summary>The ball spins and grows, hangs a moment and flies off (inactive until the camera comes).</summary>
    static ABFrame Kick(ABFrame frame)
    {
        Panel(frame, "comic_panel_kick");
        GameObject ball = Part(frame, "Ball", "comic_ball", 0, -2).gameObject;
        Event(ball, ActionType.ROTATE_ACTION, 0, 0.5f, 0, 0, 180);
        Event(ball, ActionType.SCALE_ACTION, 0, 0.5f, 0.5f, 0.5f);
        Event(ball, ActionType.WAIT_ACTION, 1, 0.5f);
        Event(ball, ActionType.MOVE_ACTION, 2, 0.5f, 0, 3);
        frame.gameObject.SetActive(false);
        return frame;
    }

    /// <summary>The ball hits the wall: it shakes with a crash, and the dust fades in.</summary>
    static ABFrame Crash(ABFrame frame)
    {
        Panel(frame, "comic_panel_crash");
        GameObject wall = Part(frame, "Wall", "comic_wall", 0, 1).gameObject;
        Event(wall, ActionType.SHAKE_ACTION, 0, 0.6f, 0.3f, 0.3f).AmountValue01 = 4;
        Event(wall, ActionType.AUDIO_ACTION, 0, 0).EventAudio = Art.Sound(wall.transform, "sfx_comic_crash", 2);
        SpriteRenderer dust = Part(frame, "Dust", "comic_dust", 0, -1);
        dust.color = new Color(1, 1, 1, 0);
        Event(dust.gameObject, ActionType.FADE_ACTION, 1, 0.5f, 0, 1);
        frame.gameObject.SetActive(false);
        return frame;
    }

    static void Panel(ABFrame frame, string sprite)
    {
        frame.gameObject.AddComponent<SpriteRenderer>().sprite = Art.Sprite(sprite, 5, 8);
    }

    /// <summary>A drawn part of a panel that its events act on.</summary>
    static SpriteRenderer Part(ABFrame frame, string name, string sprite, float x, float y)
    {
        SpriteRenderer part = Wiring.Add<SpriteRenderer>(frame.transform, name, x, y);
        part.sprite = Art.Sprite(sprite, 2, 2);
        part.gameObject.AddComponent<ABObject>();
        return part;
    }

    /// <summary>An event on the part: values are the x, y, z amounts (a fade's from and to alpha), in seconds.</summary>
    static ABEvent Event(GameObject part, ActionType type, int index, float seconds, float value1 = 0, float value2 = 0, float value3 = 0)
    {
        ABEvent e = part.AddComponent<ABEvent>();
        e.EventType = type;
        e.EventTimelineIndex = index;
        e.TimeValue01 = seconds;
        e.Value01 = value1;
        e.Value02 = value2;
        e.Value03 = value3;
        e.ActionEase = EaseType.QUADRATIC;
        return e;
    }

    /// <summary>
    /// The skip button in the view's other corner: it switches to the map, and is locked (its own
    /// sprite, no collider) while Smudge is, so a new player watches the comic through.
    /// </summary>
    static void Skip(Transform camera)
    {
        SpriteRenderer skip = Wiring.Add<SpriteRenderer>(camera, "SkipButton");
        skip.transform.localPosition = new Vector3(2.2f, -4.3f, 10);
        skip.sprite = Art.Sprite("comic_skip", 0.8f, 0.8f);
        skip.gameObject.AddComponent<CircleCollider2D>().radius = 0.4f;
        skip.gameObject.AddComponent<ButtonChangeScene>().Set("SceneName", "Level_Menu")
            .Set("buttonNormal", skip.sprite).Set("buttonType", InteractionType.MOUSE_UP);
        skip.gameObject.AddComponent<ButtonProgressBlocker>().Set("m_disabledSprite", Art.Sprite("comic_skip_locked", 0.8f, 0.8f));
    }

    /// <summary>The comic-strip button in the view's corner; a click must end, so it answers on release.</summary>
    static void ComicStrip(Transform camera)
    {
        SpriteRenderer strip = Wiring.Add<SpriteRenderer>(camera, "ComicStrip");
        strip.transform.localPosition = new Vector3(-2.2f, -4.3f, 10);
        strip.sprite = Art.Sprite("comic_strip", 1, 0.6f);
        strip.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1, 0.6f);
        strip.gameObject.AddComponent<ButtonComicStrip>()
            .Set("buttonNormal", strip.sprite)
            .Set("buttonPressed", Art.Sprite("comic_strip_pressed", 1, 0.6f))
            .Set("buttonType", InteractionType.MOUSE_UP);
    }
}
