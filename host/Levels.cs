using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's levels: a main world of a few levels, each a stack of brick layer prefabs.
/// </summary>
public static class Levels
{
    static readonly string[] Colors = { "red", "blue", "green", "yellow" };

    public static WorldObject MainWorld()
    {
        WorldObject world = ScriptableObject.CreateInstance<WorldObject>();
        world.name = "MainWorld";
        world.id = 1;
        world.isMainWorld = true;
        world.levels = new List<LevelObject>
        {
            Level(1, "Level_1", Layer("Layer_1a", 1, 1, 1, 1, 1), Layer("Layer_1b", 1, 2, 1, 2, 1)),
            Level(2, "Level_2", Layer("Layer_2a", 2, 1, 2, 1, 2), Layer("Layer_2b", 2, 2, 2, 2, 2), Layer("Layer_2c", 1, 1, 1, 1, 1)),
            Level(3, "Level_3", Layer("Layer_3a", 2, 3, 1, 3, 2), Layer("Layer_3b", 3, 2, 3, 2, 3), Layer("Layer_3c", 2, 2, 2, 2, 2)),
        };
        for (int i = 0; i + 1 < world.levels.Count; i++) world.levels[i].nextLevels.Add(world.levels[i + 1]);
        return world;
    }

    static LevelObject Level(int id, string name, params GameObject[] layers)
    {
        LevelObject level = ScriptableObject.CreateInstance<LevelObject>();
        level.name = name;
        level.id = id;
        level.levelName = name;
        level.layers = layers;
        level.nextLevels = new List<LevelObject>();
        level.prevLevels = new List<LevelObject>();
        return level;
    }

    /// <summary>A row of bricks with the given hit points, one unit apart.</summary>
    static GameObject Layer(string name, params int[] hitPoints)
    {
        GameObject layer = Prefabs.Asset(name);
        BrickLayer brickLayer = layer.AddComponent<BrickLayer>();
        for (int i = 0; i < hitPoints.Length; i++)
            Brick(layer.transform, "Brick_" + (i + 1), i - (hitPoints.Length - 1) / 2f, hitPoints[i]);
        return layer;
    }

    public static Brick Brick(Transform layer, string name, float x, int hp)
    {
        GameObject go = Wiring.Child(layer, name, x, 0);
        go.layer = LayerMask.NameToLayer("Brick");
        SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
        sprite.sprite = Art.Sprite("brick_" + Colors[(hp - 1) % Colors.Length], 0.9f, 0.4f);
        go.AddComponent<BoxCollider2D>().size = new Vector2(0.9f, 0.4f);
        Brick brick = go.AddComponent<Brick>();
        brick.hp = hp;
        return brick;
    }
}
