using UnityEngine;

/// <summary>The motion comic shown on the first launch and replayed from Settings and the comic book.</summary>
public static partial class ComicScene
{
    public static void Build()
    {
        Scenes.Camera();
        AddDecoration();
    }

    static partial void AddDecoration();
}
