using UnityEngine;

/// <summary>
/// The level being played. The parts of the scene each have their own file (GameScene.*.cs) and are
/// built from here.
/// </summary>
public static partial class GameScene
{
    public static void Build()
    {
        Scenes.Camera();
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
}
