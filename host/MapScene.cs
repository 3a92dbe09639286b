using UnityEngine;

/// <summary>
/// The level map. The parts of the scene each have their own file (MapScene.*.cs) and are built
/// from here.
/// </summary>
public static partial class MapScene
{
    public static void Build()
    {
        Scenes.Camera();
        AddLivesAndStore();
        AddAssistStore();
        AddQuests();
        AddSettings();
        AddSocial();
        AddDecoration();
    }

    static partial void AddLivesAndStore();
    static partial void AddAssistStore();
    static partial void AddQuests();
    static partial void AddSettings();
    static partial void AddSocial();
    static partial void AddDecoration();
}
