using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level being played: a three-unit court seen from the ground up (x 0 to 3), walls and a top
/// frame, the player, the brick layers the LayerManager loads, and the HUD. The level starts when
/// the scene is ready, through TeamSelectionMenuUI. The other parts of the scene each have their own
/// file (GameScene.*.cs) and are built from here, using the fields below.
/// </summary>
public static partial class GameScene
{
    /// <summary>The main camera, showing the court as VerticalCamera would for the screen (one unit is 240 pixels).</summary>
    internal static Camera Camera;
    /// <summary>The HUD's overlay canvas (screen pixels, origin at the centre): score, time, lives and the score bar.</summary>
    internal static Transform Hud;
    /// <summary>The player: fluffy, stars and the Got*Sound sources are left for the power-ups part.</summary>
    internal static Player Player;
    /// <summary>The brick layers' manager; its explosiveBrickExplosionPrefab is left for the power-ups part.</summary>
    internal static LayerManager LayerManager;
    /// <summary>The team picker: it starts the level (Smudge locked: at once); slots, buttons and animations are the picker's part.</summary>
    internal static TeamSelectionMenuUI TeamSelection;
    /// <summary>The tutorial popups (bricks and characters call TutorialManagerUI.Instance); the tutorials' part makes them.</summary>
    internal static TutorialManagerUI Tutorials;

    public static void Build()
    {
        Camera = Scenes.Camera();
        Camera.transform.position = new Vector3(1.5f, 8 / 3f, -10);
        Camera.orthographicSize = 8 / 3f;
        Court();
        Player = MakePlayer();
        LayerManager = MakeLayerManager();
        Hud = MakeHud();
        TeamSelection = MakeTeamSelection();
        Tutorials = null;
        AddPowerUps();
        AddEndOfLevel();
        AddPauseAndTutorials();
        AddLives();
        AddTeamSelection();
        AddDecoration();
    }

    static partial void AddPowerUps();
    static partial void AddEndOfLevel();
    static partial void AddPauseAndTutorials();
    static partial void AddLives();
    static partial void AddTeamSelection();
    static partial void AddDecoration();

    /// <summary>A sprite renderer on the object, drawing a blank placeholder of the size given in world units.</summary>
    internal static SpriteRenderer Sprite(GameObject go, string sprite, float width = 1, float height = 1)
    {
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = Art.Sprite(sprite, width, height);
        return renderer;
    }

    /// <summary>
    /// The walls and the top of the frame, the ground, the zone above the ground where a rising ball
    /// passes the player, the saviour waiting off screen and the dust the shaking bricks raise.
    /// </summary>
    static void Court()
    {
        GameObject frame = new GameObject("Frame");
        Wall(frame.transform, "WallLeft", -0.25f, 2.7f, 0.5f, 6);
        Wall(frame.transform, "WallRight", 3.25f, 2.7f, 0.5f, 6);
        Wall(frame.transform, "Top", 1.5f, 5.6f, 4, 0.5f);

        GameObject bottom = Wiring.Child(null, "Bottom", 1.5f, 0);
        bottom.layer = LayerMask.NameToLayer("Frame");
        bottom.AddComponent<EdgeCollider2D>().points = new[] { new Vector2(-2, 0), new Vector2(2, 0) };
        bottom.AddComponent<Bottom>();

        GameObject zone = Wiring.Child(null, "KickZone", 1.5f, 0.75f);
        zone.layer = LayerMask.NameToLayer("Ignore Raycast");
        BoxCollider2D area = zone.AddComponent<BoxCollider2D>();
        area.size = new Vector2(3, 1.5f);
        area.isTrigger = true;
        CollisionController controller = zone.AddComponent<CollisionController>();
        controller.downwardLayerMask = LayerMask.GetMask("Ball");
        controller.upwardLayerMask = LayerMask.GetMask("BallUp");

        GameObject saviour = Wiring.Child(null, "Saviour", -0.5f, 0.2f);
        Sprite(saviour, "saviour", 0.6f, 0.3f);
        Saviour save = saviour.AddComponent<Saviour>();
        save.slideClip = Art.Sound(saviour.transform, "sfx_saviour_slide");
        save.hittingBallClip = Art.Sound(saviour.transform, "sfx_saviour_hit");
        save.easetype = iTween.EaseType.easeOutQuad;
        save.time = 1;

        GameObject dust = new GameObject("DustParticles");
        ParticleSystem[] particles = new ParticleSystem[3];
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i] = Wiring.Add<ParticleSystem>(dust.transform, "Dust_" + (i + 1));
            particles[i].gameObject.SetActive(false);
        }
        dust.AddComponent<DustParticlePool>().Set("m_particles", particles);
    }

    static void Wall(Transform frame, string name, float x, float y, float width, float height)
    {
        GameObject wall = Wiring.Child(frame, name, x, y);
        wall.layer = LayerMask.NameToLayer("Frame");
        Sprite(wall, name.ToLowerInvariant(), width, height);
        wall.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        wall.AddComponent<Animation>();
        wall.AddComponent<Wall>();
    }

    /// <summary>
    /// The player on the ground in the middle of the court: feet and knees (polygon), head (circle),
    /// the knee box a kick-off tap must hit, and the ball spot in front of him (he faces left unturned).
    /// </summary>
    static Player MakePlayer()
    {
        GameObject go = Wiring.Child(null, "Player", 1.5f, 0);
        go.layer = LayerMask.NameToLayer("Player");
        Sprite(go, "player", 0.6f, 1.1f);
        go.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-0.2f, 0), new Vector2(0.2f, 0), new Vector2(0.2f, 0.6f), new Vector2(-0.2f, 0.6f) };
        CircleCollider2D head = go.AddComponent<CircleCollider2D>();
        head.radius = 0.2f;
        head.offset = new Vector2(0, 0.85f);
        go.AddComponent<PreventIntersection>();
        go.AddComponent<Animator>().Rules(PlayerAnimations);

        BoxCollider2D knee = Wiring.Add<BoxCollider2D>(go.transform, "Knee", 0, 0.3f);
        knee.size = new Vector2(0.6f, 0.3f);
        knee.enabled = false;

        Player player = go.AddComponent<Player>();
        player.kneeBounds = knee;
        player.Set("speed", 2.5f).Set("margin", 0.3f)
            .Set("ballStart", Wiring.Child(go.transform, "BallStart", -0.4f, 0.35f).transform)
            .Set("ballprefab", Prefabs.Ball)
            .Set("m_leftAnimationLimit", Wiring.Child(null, "LeftLimit", 0.6f, 0).transform)
            .Set("m_rightAnimationLimit", Wiring.Child(null, "RightLimit", 2.4f, 0).transform)
            .Set("KickSound", Art.Sound(go.transform, "sfx_kick", 0.2f))
            .Set("m_footstepSounds", new[]
            {
                new AudioSourceTemplate { Clip = Art.Clip("sfx_footstep_1", 0.2f) },
                new AudioSourceTemplate { Clip = Art.Clip("sfx_footstep_2", 0.2f) },
            });
        return player;
    }

    /// <summary>
    /// The player's clips: running (with a footstep), idle (facing again), the kick-off (the ball is
    /// placed while keepBall is on, and the kick lands soon after) and the end poses. Head, knee and
    /// foot kicks are short and leave the state as it is.
    /// </summary>
    static readonly object[][] PlayerAnimations =
    {
        new object[] { null, null, "idle", 0.5f, "OnIdleFrame", 0 },
        new object[] { "run", true, "run", 0.2f, "PlayRandomFootstepSound", null },
        new object[] { "run", false, "idle", 0.1f, "OnIdleFrame", 1 },
        new object[] { "keepBall", true, "kick", 0f, null, null },
        new object[] { "keepBall", false, "idle", 0.25f, "KickBall", null },
        new object[] { "victory", true, "victory", 0f, null, null },
        new object[] { "defeat", true, "defeat", 0f, null, null },
    };

    static void Rules(this Animator animator, object[][] rules)
    {
        foreach (object[] r in rules) animator.AddRule((string)r[0], r[1], (string)r[2], (float)r[3], (string)r[4], r[5]);
    }

    /// <summary>
    /// The brick stack above the player: layers stand one unit apart from y 2.5 up. Cracks, sounds and
    /// the puff of a broken brick.
    /// </summary>
    static LayerManager MakeLayerManager()
    {
        GameObject go = Wiring.Child(null, "LayerManager", 1.5f, 1.8f);
        LayerManager layers = go.AddComponent<LayerManager>();
        List<Sprite> cracks = new List<Sprite>();
        foreach (string color in new[] { "red", "blue", "green", "yellow" })
            for (int i = 1; i <= 4; i++) cracks.Add(Art.Sprite(color + "_crack_" + i, 0.5f, 0.3f));
        List<GameObject> prefabs = new List<GameObject>();
        foreach (LevelObject level in Levels.MainWorld().levels) prefabs.AddRange(level.layers);
        layers.BrickCracks = cracks.ToArray();
        layers.BrickSounds = new[] { Art.Sound(go.transform, "sfx_brick_hit_1", 0.2f), Art.Sound(go.transform, "sfx_brick_hit_2", 0.2f) };
        layers.BrickSoundsIndestructible = new[] { Art.Sound(go.transform, "sfx_brick_metal", 0.2f) };
        layers.BrickSoundRequired = Art.Sound(go.transform, "sfx_brick_required", 0.3f);
        layers.BrickLayerShake = Art.Sound(go.transform, "sfx_layer_shake", 0.5f);
        layers.BrickLayerPof = Art.Sound(go.transform, "sfx_layer_pof", 0.5f);
        layers.explosionPrefab = Prefabs.BrickExplosion;
        layers.prefabBrickLayerList = prefabs;
        layers.Set("layerStandCollider", Wiring.Child(go.transform, "LayerStand", 0, 0.2f));
        return layers;
    }

    /// <summary>The HUD along the top: score with its "+n" pop, time, lives and the score bar with the three stars.</summary>
    static Transform MakeHud()
    {
        Transform hud = Ui.Canvas(null, "HUD").transform;

        Text increment = Ui.Text(hud, "ScoreIncrement", "", -200, 520);
        increment.gameObject.AddComponent<ScoreModifier>().maxY = 1;
        Text score = Ui.Text(hud, "Score", "0", -200, 580);
        score.gameObject.AddComponent<ScoreCounter>().Set("textMesh", score).Set("incrementMesh", increment);
        Ui.Image(hud, "TimeIcon", "icon_time", 40, 580, 50, 50);
        Text time = Ui.Text(hud, "Time", "0", 120, 580);
        time.gameObject.AddComponent<TimeCounter>().Set("textMesh", time);
        Ui.Image(hud, "LivesIcon", "icon_lives", 220, 580, 50, 50);
        Text lives = Ui.Text(hud, "Lives", "", 290, 580);
        lives.gameObject.AddComponent<Lifes>().Set("m_text", lives);

        Image bar = Ui.Image(hud, "ScoreBar", "score_bar", 0, 500, 600, 30);
        LevelPointBarUI points = bar.gameObject.AddComponent<LevelPointBarUI>();
        points.Set("m_barImage", bar)
            .Set("m_startingPos", Ui.Rect(bar.transform, "Start", -300, 0, 1, 1))
            .Set("m_endPos", Ui.Rect(bar.transform, "End", 300, 0, 1, 1));
        for (int i = 1; i <= 3; i++)
        {
            points.Set("m_star0" + i + "grey", Inactive(Ui.Image(bar.transform, "StarGrey" + i, "star_grey", 0, 0, 40, 40)))
                .Set("m_star0" + i, Ui.Image(bar.transform, "Star" + i, "star", 0, 0, 40, 40));
        }
        return hud;
    }

    static T Inactive<T>(T component) where T : Component
    {
        component.gameObject.SetActive(false);
        return component;
    }

    /// <summary>
    /// The team picker, hidden: with Smudge locked it only starts the level when the scene is ready;
    /// the picker's part fills the slots, the member buttons and the Show animation.
    /// </summary>
    static TeamSelectionMenuUI MakeTeamSelection()
    {
        Canvas canvas = Ui.Canvas(null, "TeamSelection");
        TeamSelectionMenuUI picker = canvas.gameObject.AddComponent<TeamSelectionMenuUI>();
        picker.Set("m_animator", canvas.gameObject.AddComponent<Animator>())
            .Set("m_slotsParent", Ui.Rect(canvas.transform, "Slots", 0, 200, 600, 160))
            .Set("m_buttonsParent", Ui.Rect(canvas.transform, "Buttons", 0, -100, 600, 300))
            .Set("m_layerManager", LayerManager)
            .Set("m_costText", Ui.Text(canvas.transform, "Cost", "", 0, -350))
            .Set("m_possibleTeamMembers", new List<TeamSelectionMenuUI.TeamMemberImage>())
            .Set("m_confirmBuyingSlot", Inactive(Ui.Image(canvas.transform, "ConfirmSlot", "confirm_slot", 0, 0, 500, 300)));
        return picker;
    }
}
