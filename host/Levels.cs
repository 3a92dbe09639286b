using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's levels: a main world of a few levels, each a stack of brick layer prefabs. A layer is
/// written as a row of bricks: the hit points, then R (required), E (explosive), M (moving), then
/// "+TYPE" for the collectible it holds; "." leaves a gap.
/// </summary>
public static class Levels
{
    static readonly string[] Colors = { "red", "blue", "green", "yellow" };

    /// <summary>Bricks are this far apart in a row, which fits five across the three-unit court.</summary>
    const float Spacing = 0.55f;

    public static WorldObject MainWorld()
    {
        WorldObject world = ScriptableObject.CreateInstance<WorldObject>();
        world.name = "MainWorld";
        world.id = 1;
        world.isMainWorld = true;
        world.levels = new List<LevelObject>
        {
            Level(1, "Level_1", Layer("Layer_1a", "1 1 1 1 1"), Layer("Layer_1b", "1 2 1 2 1"), Layer("Layer_1c", "2 2 2 2 2")),
            Level(2, "Level_2", Layer("Layer_2a", "2+FLUFFY 1 1E+SMUDGE 1 1+NICKNOPE"), Layer("Layer_2b", "1 . 1M . 2R"),
                Layer("Layer_2c", "1 1+MAGGY 1 1+RANDOM_TEAM 1", 0.2f)),
            Level(3, "Level_3", Layer("Layer_3a", "1 1E 1E 1 1"), Layer("Layer_3b", "2 2+JEREMIAH 1E 2+JIMMY 2"),
                Layer("Layer_3c", "2 2 2 2 2")),
        };
        for (int i = 0; i + 1 < world.levels.Count; i++) world.levels[i].nextLevels.Add(world.levels[i + 1]);
        // The first level teaches the game: open from the start, with the hold tutorial until it is won.
        world.levels[0].mode = LevelManager.MODE.TUTORIAL;
        return world;
    }

    static LevelObject Level(int id, string name, params GameObject[] layers)
    {
        LevelObject level = ScriptableObject.CreateInstance<LevelObject>();
        level.name = name;
        level.id = id;
        level.levelName = name;
        level.layers = layers;
        level.bgSprite = Art.Sprite("bg_" + name.ToLowerInvariant(), 7.2f, 12.8f);
        level.levelSprite = Art.Sprite("art_" + name.ToLowerInvariant(), 3, 1);
        level.nextLevels = new List<LevelObject>();
        level.prevLevels = new List<LevelObject>();
        return level;
    }

    /// <summary>A row of bricks; a weakened row shakes after 4 s and falls 2 s later.</summary>
    static GameObject Layer(string name, string bricks, float powerUpRatio = 0)
    {
        GameObject layer = Prefabs.Asset(name);
        layer.AddComponent<BrickLayer>().Set("m_secondBeforeShaking", 4f).Set("m_secondsShaking", 2f).randomPowerUpRatio = powerUpRatio;
        string[] specs = bricks.Split(' ');
        for (int i = 0; i < specs.Length; i++)
            if (specs[i] != ".") Brick(layer.transform, "Brick_" + (i + 1), (i - (specs.Length - 1) / 2f) * Spacing, specs[i]);
        return layer;
    }

    static Brick Brick(Transform layer, string name, float x, string spec)
    {
        string[] parts = spec.Split('+');
        int hp = spec[0] - '0';
        GameObject go = Wiring.Child(layer, name, x, 0);
        go.layer = LayerMask.NameToLayer("Brick");
        SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
        sprite.sprite = Art.Sprite("brick_" + Colors[(hp - 1) % Colors.Length], 0.5f, 0.3f);
        go.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.3f);
        Brick brick = go.AddComponent<Brick>();
        brick.hp = hp;
        brick.isRequired = parts[0].Contains("R");
        if (parts.Length > 1) brick.rewardType = (Collectible.TYPE)Enum.Parse(typeof(Collectible.TYPE), parts[1]);
        if (parts[0].Contains("E")) go.AddComponent<Explosive>().explosionRadius = 0.5f;
        if (parts[0].Contains("M"))
        {
            // Back and forth across the gaps beside it, a second each way.
            go.AddComponent<BrickMovable>().Set("m_brickMovements", new List<BrickMovable.BrickMovement>
            {
                new BrickMovable.BrickMovement { TransitionTo = new Vector2(x + Spacing, 0), TimeOfTransition = 1 },
                new BrickMovable.BrickMovement { TransitionTo = new Vector2(x - Spacing, 0), TimeOfTransition = 1 },
            });
        }
        return brick;
    }
}
