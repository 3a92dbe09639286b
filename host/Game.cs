using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// What the device and the project settings give the game before its first scene: the screen,
/// the layers, the scenes in build order, the Resources folder, and the stand-in Facebook user's friends.
/// </summary>
public static class Game
{
    /// <summary>Whether the developer helpers are put into the scenes.</summary>
    public static bool Debug { get; private set; }

    /// <summary>Sets up the project and loads the first scene, Logo.</summary>
    public static void Start(bool debug = false)
    {
        Debug = debug;
        UnityEngine.Screen.SetResolution(720, 1280, true);
        UnityEngine.Screen.dpi = 320;
        LayerMask.SetLayerName(8, "Ball");
        LayerMask.SetLayerName(9, "Player");
        LayerMask.SetLayerName(10, "Frame");
        LayerMask.SetLayerName(11, "Brick");
        // The 2D collision matrix: balls pass each other, a rising ball (BallUp, set by CollisionController) passes the
        // player, and a collectible meets only the player (and Fluffy on his layer).
        LayerMask.SetLayerName(12, "Collectible");
        LayerMask.SetLayerName(13, "BallUp");
        Physics2D.IgnoreLayerCollision(8, 8);
        Physics2D.IgnoreLayerCollision(8, 13);
        Physics2D.IgnoreLayerCollision(13, 13);
        Physics2D.IgnoreLayerCollision(13, 9);
        for (int layer = 0; layer < 32; layer++)
            if (layer != 9) Physics2D.IgnoreLayerCollision(12, layer);
        SortingLayer.SetLayers("Default", "Background", "Bricks", "Ball", "Player", "Foreground", "UI");

        Resources.Add("unibillInventory.json", new TextAsset(EmbeddedText.Read("unibillInventory.json")));
        Facebook.Unity.FB.StandInFriendPicker.AddRange(new[] { "friend_1", "friend_2", "friend_3" });
        Prefabs.Register();

        SceneManager.Register("Logo", LogoScene.Build);
        SceneManager.Register("Motion_Comix", ComicScene.Build);
        SceneManager.Register("Level_Menu", MapScene.Build);
        SceneManager.Register("game", GameScene.Build);
        SceneManager.LoadScene("Logo");
    }
}
