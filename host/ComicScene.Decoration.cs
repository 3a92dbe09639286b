using UnityEngine;

/// <summary>
/// The comic's decoration: each panel scaled to fit the screen until it is left (its Anchor goes
/// then), and the cloud curtain in front of the camera. With --debug: the frame rate.
/// </summary>
public static partial class ComicScene
{
    static partial void AddDecoration()
    {
        Wiring.Child(null, "AuthenticMotion").AddComponent<AuthenticMotion>();
        foreach (ABFrame frame in Resources.FindObjectsOfTypeAll<ABFrame>())
        {
            Anchor anchor = frame.gameObject.AddComponent<Anchor>();
            anchor.anchorScale = true;
            anchor.preferedScaleMethod = Anchor.scaleAnchorPreference.SMALLEST_SCALE;
        }
        GameScene.CloudCurtain(Resources.FindObjectsOfTypeAll<ABCamera>()[0].transform);
        if (Game.Debug) Scenes.FrameRate(Ui.Canvas(null, "Debug").transform);
    }
}
