/// <summary>The level map.</summary>
public static class MapScene
{
    public static void Build()
    {
        Scenes.Camera();
    }
}
