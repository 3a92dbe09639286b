using UnityEngine;

/// <summary>
/// The prefabs: assets outside every scene that the game copies with Instantiate or Spawn, and
/// those the Resources folder holds.
/// </summary>
public static class Prefabs
{
    public static ScoreExplosion[] ComboAnimations { get; private set; }
    public static ScoreExplosion MaximumComboAnimation { get; private set; }

    /// <summary>The ball (Resources "Prefabs/Ball"): the player is handed a copy and pooled balls are reused.</summary>
    public static GameObject Ball { get; private set; }

    /// <summary>The puff of a broken brick and of a ball at the game's end (Resources "BRICK_EXPLOSION"); it goes off when spawned.</summary>
    public static BrickExplosion BrickExplosion { get; private set; }

    /// <summary>The blast of an explosive brick or ball, sized to its radius when spawned.</summary>
    public static BrickExplosion ExplosiveExplosion { get; private set; }

    /// <summary>One falling character per collectible type, for CollectibleManager.</summary>
    public static Collectible[] Collectibles { get; private set; }

    public static void Register()
    {
        ComboAnimations = new ScoreExplosion[10];
        for (int i = 0; i < ComboAnimations.Length; i++) ComboAnimations[i] = ScorePopUp("combo_x" + (i + 1));
        MaximumComboAnimation = ScorePopUp("combo_max");

        BrickExplosion = Explosion("BRICK_EXPLOSION", true);
        ExplosiveExplosion = Explosion("EXPLOSIVE_EXPLOSION", false);
        Resources.Add("BRICK_EXPLOSION", BrickExplosion.gameObject);
        Ball = MakeBall();
        Resources.Add("Prefabs/Ball", Ball);

        Collectibles = new[]
        {
            Character(Collectible.TYPE.JIMMY), Character(Collectible.TYPE.SMUDGE), Character(Collectible.TYPE.MAGGY),
            Character(Collectible.TYPE.JEREMIAH), Character(Collectible.TYPE.FLUFFY), Character(Collectible.TYPE.NICKNOPE),
        };
    }

    /// <summary>A new root object made a prefab before anything is added to it, so nothing in it wakes.</summary>
    public static GameObject Asset(string name)
    {
        return Engine.MakeAsset(new GameObject(name));
    }

    /// <summary>The combo pop-up: a sprite that swells, flies up and shrinks; pooled.</summary>
    static ScoreExplosion ScorePopUp(string sprite)
    {
        GameObject go = Asset(sprite);
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        ScoreExplosion popUp = go.AddComponent<ScoreExplosion>();
        popUp.sprite = GameScene.Sprite(go, sprite, 0.5f, 0.3f);
        popUp.scaleFrom = 0.2f;
        popUp.speed = 1;
        popUp.explosionDuration = 0.5f;
        popUp.fadeDuration = 0.3f;
        popUp.easetype = iTween.EaseType.easeOutBack;
        go.CreatePool(2);
        return popUp;
    }

    /// <summary>A brick explosion: flying bits, smoke, a flash box and a "pof", then a sound.</summary>
    static BrickExplosion Explosion(string name, bool autoplay)
    {
        GameObject go = Asset(name);
        BrickExplosion explosion = go.AddComponent<BrickExplosion>();
        explosion.explosionAudio = new[] { Art.Sound(go.transform, "sfx_brick_pof") };
        explosion.ExplosionDuration = 0.6f;
        explosion.particleCount = 3;
        explosion.smokeCount = 2;
        explosion.horizontalSmokeDispersion = 0.2f;
        explosion.verticalSmokeDispersion = 0.1f;

        GameObject bit = Asset(name + "_bit");
        GameScene.Sprite(bit, "explosion_bit", 0.1f, 0.1f);
        bit.AddComponent<Rigidbody2D>();
        ParticleExplosion particle = bit.AddComponent<ParticleExplosion>();
        particle.scaleFrom = 0.5f;
        particle.speed = 2;
        particle.explosionDuration = 0.3f;
        particle.fadeDuration = 0.3f;

        GameObject smoke = Asset(name + "_smoke");
        GameScene.Sprite(smoke, "explosion_smoke", 0.3f, 0.3f);
        smoke.AddComponent<SmokeExplosion>().SmokeDuration = 0.5f;

        GameObject box = Asset(name + "_box");
        GameScene.Sprite(box, "explosion_box");
        BoxExplosion flash = box.AddComponent<BoxExplosion>();
        flash.scaleTo = 0.5f;
        flash.explosionDuration = 0.2f;
        flash.fadeDuration = 0.3f;

        GameObject pof = Asset(name + "_pof");
        GameScene.Sprite(pof, "explosion_pof", 0.5f, 0.3f);
        pof.AddComponent<BoxExplosion>().explosionDuration = 0.3f;
        pof.AddComponent<PofEffect>();

        explosion.particleObjects = new[] { bit };
        explosion.smokeObjects = new[] { smoke };
        explosion.boxObjects = new[] { box };
        explosion.textObjects = new[] { pof };
        explosion.Set("autoplayExplision", autoplay).Set("particleVaryWithRadius", !autoplay);
        return explosion;
    }

    /// <summary>
    /// The ball: it floats (a kick's force of 100 sends it up the court), its shadow on the ground,
    /// its trail and its explosive, off until Maggy arms it.
    /// </summary>
    static GameObject MakeBall()
    {
        GameObject go = Asset("Ball");
        go.tag = "Ball";
        go.layer = LayerMask.NameToLayer("Ball");
        GameScene.Sprite(go, "ball", 0.24f, 0.24f);
        go.AddComponent<CircleCollider2D>().radius = 0.12f;
        go.AddComponent<Rigidbody2D>().gravityScale = 0.08f;
        Ball ball = go.AddComponent<Ball>();

        GameObject shadow = Wiring.Child(go.transform, "Shadow");
        GameScene.Sprite(shadow, "ball_shadow", 0.3f, 0.08f);
        ball.shadow = shadow.AddComponent<ShadowBall>().Set("ball", go).Set("height", 0.2f);

        GameScene.Sprite(Wiring.Child(go.transform, "Trail"), "ball_trail", 0.3f, 0.3f).gameObject.AddComponent<BallTrailRenderer>();
        Explosive explosive = Wiring.Add<Explosive>(go.transform, "Explosive");
        explosive.explosionRadius = 0.6f;
        explosive.enabled = false;

        ball.wallSounds = new[] { Art.Sound(go.transform, "sfx_ball_wall", 0.2f) };
        ball.kickSounds = new AudioSource[0];
        ball.brickSounds = new AudioSource[0];
        ball.sinkHeight = 0.3f;
        // Speeds for the three-unit court: slowed in the band of the lowest bricks, where combos are made.
        ball.dampenArea = new Rect(0, 2.8f, 3, 1.5f);
        ball.Set("minHSpeed", 1f).Set("maxHSpeed", 4f).Set("minVSpeed", 2f).Set("maxVSpeedUpward", 5f).Set("maxVSpeedDownward", 4f);
        ball.Set("spawnReference", go.transform);
        return go;
    }

    /// <summary>A character that drops from a brick, falling slowly: a trigger the player catches or a tap collects.</summary>
    static Collectible Character(Collectible.TYPE type)
    {
        string name = type.ToString().ToLowerInvariant();
        GameObject go = Asset("Collectible_" + name);
        go.layer = LayerMask.NameToLayer("Collectible");
        GameScene.Sprite(go, "collectible_" + name, 0.5f, 0.5f);
        go.AddComponent<CircleCollider2D>().isTrigger = true;
        ((CircleCollider2D)go.GetComponent<Collider2D>()).radius = 0.25f;
        go.AddComponent<Rigidbody2D>().gravityScale = 0.05f;
        Collectible collectible = go.AddComponent<Collectible>();
        collectible.Type = type;
        return collectible;
    }
}
