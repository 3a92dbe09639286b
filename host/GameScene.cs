/// <summary>The level being played.</summary>
public static class GameScene
{
    public static void Build()
    {
        Scenes.Camera();
    }
}
