/// <summary>The motion comic shown on the first launch.</summary>
public static class ComicScene
{
    public static void Build()
    {
        Scenes.Camera();
    }
}
