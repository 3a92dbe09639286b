using UnityEngine;

/// <summary>
/// The prefabs: assets outside every scene that the game copies with Instantiate or Spawn, and
/// those the Resources folder holds.
/// </summary>
public static class Prefabs
{
    public static ScoreExplosion[] ComboAnimations { get; private set; }
    public static ScoreExplosion MaximumComboAnimation { get; private set; }

    public static void Register()
    {
        ComboAnimations = new ScoreExplosion[9];
        for (int i = 0; i < ComboAnimations.Length; i++) ComboAnimations[i] = ScorePopUp("combo_x" + (i + 2));
        MaximumComboAnimation = ScorePopUp("combo_max");
    }

    /// <summary>A new root object made a prefab before anything is added to it, so nothing in it wakes.</summary>
    public static GameObject Asset(string name)
    {
        return Engine.MakeAsset(new GameObject(name));
    }

    /// <summary>The combo pop-up: a sprite that swells, flies up and shrinks.</summary>
    static ScoreExplosion ScorePopUp(string sprite)
    {
        GameObject go = Asset(sprite);
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = Art.Sprite(sprite);
        ScoreExplosion popUp = go.AddComponent<ScoreExplosion>();
        popUp.sprite = renderer;
        popUp.scaleFrom = 0.2f;
        popUp.easetype = iTween.EaseType.easeOutBack;
        return popUp;
    }
}
