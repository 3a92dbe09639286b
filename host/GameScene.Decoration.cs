using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's decoration: the camera fitted to the screen's width, the level's background
/// stretched over the view and its art drawn pixel for pixel in front of it, the sky with drifting
/// clouds and the sun held in its corner, the trim along the top edge of the screen, the cloud
/// curtain that closes over a scene switch, the panels that leave the level (a title and a back
/// button), and the take-a-break panel that pauses a long level. With --debug: the frame rate, god mode and the stress test.
/// </summary>
public static partial class GameScene
{
    static partial void AddDecoration()
    {
        Camera.gameObject.AddComponent<VerticalCamera>().Set("horizontalSize", 1.5f);
        Wiring.Child(null, "AuthenticMotion").AddComponent<AuthenticMotion>();
        Wiring.Child(null, "SpecialDefinitionsManager").AddComponent<SpecialDefinitionsManager>();
        LevelContent();
        Sky();
        TopTrim();
        CloudCurtain(Camera.transform);
        GamePanels();
        TakeABreak();
        if (Game.Debug)
        {
            Scenes.FrameRate(Hud);
            Wiring.Child(null, "GodMode").AddComponent<GodMode>();
            Wiring.Child(null, "StressTest").AddComponent<StressTest>();
        }
    }

    /// <summary>
    /// After three minutes of play a panel fades in and pauses the level until its button is tapped
    /// (ActivateOnScene on this scene only).
    /// </summary>
    static void TakeABreak()
    {
        SpriteRenderer panel = Sprite(Wiring.Child(null, "TakeABreak"), "take_a_break", 2.5f, 2);
        panel.sortingLayerName = "UI";
        panel.color = Color.clear;
        ActivateOnScene hint = panel.gameObject.AddComponent<ActivateOnScene>();
        Button playOn = Ui.Button(Hud, "PlayOn", hint, "DisableObjects", null, 0, -200);
        playOn.gameObject.SetActive(false);
        hint.Set("m_sceneName", "game").Set("m_activationDelay", 180f).Set("activatedObjects", new[] { playOn.gameObject });
    }

    /// <summary>The background filling the view and the level's art in front of it, both replaced by the level's own sprites.</summary>
    static void LevelContent()
    {
        SpriteRenderer background = Sprite(Wiring.Child(null, "LevelBackground"), "game_background", 7.2f, 12.8f);
        background.sortingLayerName = "Background";
        background.gameObject.AddComponent<AdjustSizeToScreen>();

        // 720 pixels wide: at 100 pixels a unit, shown pixel for pixel it spans the three-unit court.
        SpriteRenderer art = Sprite(Wiring.Child(null, "LevelArt", 1.5f, 0.25f), "level_art", 7.2f, 1.2f);
        art.gameObject.AddComponent<PixelPerfect>();
        WriteSpriteLayer layer = art.gameObject.AddComponent<WriteSpriteLayer>();
        layer.Custom = true;
        layer.inFrontOf = background.gameObject;

        Wiring.Child(null, "LevelContent").AddComponent<ContentManager>()
            .Set("backgroundRenderer", background).Set("levelRenderer", art);
    }

    /// <summary>Clouds drifting across the sky (kept at their screen size), a plane's route, and the sun in the top right corner.</summary>
    static void Sky()
    {
        GameObject cloud = Prefabs.Asset("SkyCloud");
        cloud.AddComponent<SpriteRenderer>().sortingLayerName = "Background";
        cloud.AddComponent<Rigidbody2D>().gravityScale = 0;
        cloud.AddComponent<Cloud>().Set("sprites", new List<Sprite> { Art.Sprite("sky_cloud_1", 2, 1), Art.Sprite("sky_cloud_2", 3, 1.5f) });

        GameObject sky = Wiring.Child(null, "Sky");
        sky.AddComponent<CloudController>().Set("cloudPrefab", cloud).Set("cloudNumber", 3);
        sky.AddComponent<FixedSize>();

        MovingObject plane = Wiring.Add<MovingObject>(sky.transform, "Plane");
        plane.Set("Position01", Wiring.Child(plane.transform, "From", -1, 5).transform)
            .Set("Position02", Wiring.Child(plane.transform, "To", 4, 5).transform);

        SpriteRenderer sun = Sprite(Wiring.Child(null, "Sun"), "sun", 0.8f, 0.8f);
        sun.sortingLayerName = "Background";
        Anchor anchor = sun.gameObject.AddComponent<Anchor>();
        anchor.anchorPosition = anchor.anchorXAxis = anchor.anchorYAxis = anchor.addCameraOffset = true;
        anchor.xAnchor = 0.85f;
        anchor.yAnchor = 0.9f;
        sun.gameObject.AddComponent<Pulse>().Set("m_pulseType", Pulse.pulseType.Hide);
        sun.gameObject.AddComponent<SemiCircleCollider>();
    }

    /// <summary>The trim whose top edge stays on the top of the screen; the ball passes through it.</summary>
    static void TopTrim()
    {
        GameObject trim = Wiring.Child(null, "TopTrim", 1.5f, 5);
        trim.layer = LayerMask.NameToLayer("Ignore Raycast");
        Sprite(trim, "top_trim", 3, 0.3f);
        BoxCollider2D box = trim.AddComponent<BoxCollider2D>();
        box.size = new Vector2(3, 0.3f);
        box.isTrigger = true;
        trim.AddComponent<AlwaysOnTop>();
        trim.AddComponent<GridAlignable>();
    }

    /// <summary>
    /// Two clouds in front of the camera: entering a scene they show over it and part to the sides;
    /// leaving it they close over the view, go along to the next scene and part there. The comic has
    /// them too.
    /// </summary>
    internal static void CloudCurtain(Transform camera)
    {
        for (int side = -1; side <= 1; side += 2)
        {
            SpriteRenderer sprite = Wiring.Add<SpriteRenderer>(camera, side < 0 ? "CurtainCloudLeft" : "CurtainCloudRight");
            sprite.transform.localPosition = new Vector3(side * 0.8f, 0, 10);
            sprite.sprite = Art.Sprite("curtain_cloud", 2.5f, 6);
            sprite.sortingLayerName = "UI";
            LoadableCloud cloud = sprite.gameObject.AddComponent<LoadableCloud>();
            cloud.endX = side * 4;
            cloud.endZ = 10;
        }
    }

    /// <summary>The panels with a title and a back button (the pause menu, the victory and the defeat popups).</summary>
    static void GamePanels()
    {
        foreach (ButtonBack back in Resources.FindObjectsOfTypeAll<ButtonBack>())
        {
            Transform title = back.transform.parent.Find("Title");
            if (title != null)
                back.transform.parent.gameObject.AddComponent<GamePanelElement>()
                    .Set("m_changeSceneButton", back).Set("m_text", title.GetComponent<Text>());
        }
    }
}
