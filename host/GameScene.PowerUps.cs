using UnityEngine;

/// <summary>
/// What the characters need in play: the sounds the player makes on a pickup, Nick Nope's stars over
/// his head, Fluffy's guard across the court, and the blast of an explosive brick or ball. The
/// collectibles themselves come from the kept CollectibleManager (LogoScene.Collectibles.cs).
/// </summary>
public static partial class GameScene
{
    static partial void AddPowerUps()
    {
        Transform player = Player.transform;
        Player.Set("GotJimmySound", Art.Sound(player, "sfx_got_jimmy"))
            .Set("GotSmudgeSound", Art.Sound(player, "sfx_got_smudge"))
            .Set("GotMagaliSound", Art.Sound(player, "sfx_got_maggy"))
            .Set("GotFluffySound", Art.Sound(player, "sfx_got_fluffy"))
            .Set("GotJeremiahSound", Art.Sound(player, "sfx_got_jeremiah"))
            .Set("GotNickNopeSound", Art.Sound(player, "sfx_got_nicknope"));

        // Blinking is the Animator's second layer, whose weight Player raises as the time runs out.
        GameObject stars = Wiring.Child(player, "Stars", 0, 1.2f);
        Sprite(stars, "nicknope_stars", 0.5f, 0.2f).enabled = false;
        stars.AddComponent<Animator>();
        Player.Set("stars", stars.GetComponent<SpriteRenderer>());

        // Fluffy lies across the court above the ground and bounces the ball back; on the player's
        // layer, so a collectible meets him too (and is not taken while he guards).
        GameObject fluffy = Wiring.Child(null, "Fluffy", 1.5f, 0.4f);
        fluffy.layer = LayerMask.NameToLayer("Player");
        Sprite(fluffy, "fluffy", 3, 0.1f);
        fluffy.AddComponent<BoxCollider2D>().size = new Vector2(3, 0.1f);
        fluffy.SetActive(false);
        Player.Set("fluffy", fluffy);

        LayerManager.explosiveBrickExplosionPrefab = Prefabs.ExplosiveExplosion;
    }
}
