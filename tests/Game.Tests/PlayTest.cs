/*
 * Exercises core play in the game scene: kicking off, moving, scoring and combos, layers that
 * weaken and fall, special bricks, tilt control, and components built by hand outside a level.
 * StartLevel launches on the map with the tutorials marked seen and loads a pod directly, so most
 * tests start in a running level. Brick builds the hierarchy path through which "send", "screen"
 * and Commands.Find address a brick, and hits are mostly sent as OnHit messages instead of being
 * played out.
 */
using UnityEngine;
using Xunit;

public class PlayTest : GameTest
{
    /// <summary>The player's knee on the screen while he stands in the middle of the court (one unit is 240 pixels).</summary>
    internal const string KickOffTap = "tap 360 72";

    /// <summary>
    /// For the rule tests: a later launch on the map with the tutorials seen and the save changed as given;
    /// the level's pod loads it (without the wiggle and the lives check), then chosen may change the state
    /// before the level loads. Runs until the level has started.
    /// </summary>
    internal static void StartLevel(int id, System.Action changeSave = null, System.Action chosen = null)
    {
        // The tutorial flags are written before changeSave runs, so a test can override any of
        // them from its own callback.
        LaunchOnTheMap(() =>
        {
            PlayerPrefs.SetInt("player_info_CompletedTutorial", 1);
            PlayerPrefs.SetInt("player_info_CompletedRequiredBrickTutorial", 1);
            PlayerPrefs.SetInt("player_info_CompletedExplosiveBrickTutorial", 1);
            if (changeSave != null) changeSave();
        });
        // LoadLevel is called on the pod component itself instead of through a click. chosen then
        // runs after this call but before the engine advances, so its changes are in place when
        // the level starts.
        Commands.Find("Level_" + id).GetComponent<MapLevelElementUI>().LoadLevel();
        if (chosen != null) chosen();
        Engine.Run(4);
    }

    internal static string Brick(string layer, int brick)
    {
        return "LayerManager/" + layer + "(Clone)/Brick_" + brick;
    }

    [Fact]
    public void ALevelIsPlayedByTapAndKeysUntilBricksBreakAndTheScoreRises()
    {
        PlayFromTheMap(1, new[] { 2 });
        string screen = Do("screen");
        Assert.Contains("HUD/Score: \"0\"", screen);
        Assert.Contains("HUD/Lives: \"3\"", screen);
        Assert.Contains(Brick("Layer_1a", 3) + ":", screen);

        Do(KickOffTap);
        Do("wait 2");
        screen = Do("screen");
        Assert.DoesNotContain(Brick("Layer_1a", 3) + ":", screen);
        Assert.Contains("HUD/Score: \"20\"", screen);
        Assert.Contains("HUD/Time: \"3\"", screen);

        // KickOffTap's 360 pixels are 1.5 units at 240 pixels per unit, the middle of the court.
        // Holding A for 0.4 s must move the player left to somewhere between 0.3 and 1.2.
        Do("key A 0.4");
        Assert.InRange(Player.Instance.transform.position.x, 0.3f, 1.2f);
    }

    [Fact]
    public void BricksHitInOneFlightScoreByTheCombo()
    {
        StartLevel(1);
        Do("send " + Brick("Layer_1a", 1) + " OnHit 1");
        Do("wait 0.1");
        Do("send " + Brick("Layer_1a", 2) + " OnHit 1");
        Do("wait 0.1");
        string screen = Do("screen");
        // The first hit scores 20. The second, 0.1 s later in the same flight, scores 40 under the
        // x2 combo: 20 + 40 = 60.
        Assert.Contains("HUD/Score: \"60\"", screen);
        Assert.Contains("HUD/ScoreIncrement: \"+40\"", screen);
        Assert.Contains("combo_x2(Clone): [combo_x2]", screen);
    }

    [Fact]
    public void AWeakenedLayerShakesFallsAndTheLayerAboveBecomesHittable()
    {
        StartLevel(1);
        BrickLayer top = GameObject.Find("Layer_1c(Clone)").GetComponent<BrickLayer>();
        Assert.True(top.Invulnerable);

        foreach (int brick in new[] { 1, 2, 4, 5 }) Do("send " + Brick("Layer_1a", brick) + " OnHit 1");
        // 4.5 s falls between the start of the shaking and the layer's fall, which the further 2 s
        // wait then passes.
        Do("wait 4.5");
        Assert.True(Commands.Find(Brick("Layer_1a", 3)).GetComponent<Brick>().Shaking);
        Assert.True(top.Invulnerable);
        Do("wait 2");
        Assert.Null(GameObject.Find("Layer_1a(Clone)"));
        Assert.False(top.Invulnerable);
    }

    [Fact]
    public void AnIndestructibleBrickOutlastsAnyNumberOfHits()
    {
        // The flag goes on Brick_3 of the level's first layer inside chosen, before the level
        // runs; the 100 hits then all target Layer_1a's Brick_3.
        StartLevel(1, chosen: () => LevelManager.Instance.CurrentLevel().layers[0].transform.Find("Brick_3").GetComponent<Brick>().indestructible = true);
        for (int i = 0; i < 100; i++) Do("send " + Brick("Layer_1a", 3) + " OnHit 1");
        Do("wait 0.5");
        Assert.NotNull(Commands.Find(Brick("Layer_1a", 3)));
    }

    [Fact]
    public void AnElevatorBrickRunsBackAndForthWithoutStandingStill()
    {
        // Set writes the private m_movementType field by name, which switches this brick to the
        // looping elevator movement before the level starts.
        StartLevel(2, chosen: () => LevelManager.Instance.CurrentLevel().layers[1].transform.Find("Brick_3").GetComponent<BrickMovable>()
            .Set("m_movementType", BrickMovable.BrickMovementType.ELEVATOR_LOOP));
        Transform brick = Commands.Find(Brick("Layer_2b", 3)).transform;
        int still = 0, longest = 0;
        for (int i = 0; i < 240; i++)
        {
            float x = brick.localPosition.x;
            Engine.Frame();
            // still counts consecutive frames in which x did not change and resets to 0 on any
            // move. longest keeps the largest run, which over 240 frames may not exceed 5.
            still = brick.localPosition.x == x ? still + 1 : 0;
            longest = System.Math.Max(longest, still);
        }
        Assert.InRange(longest, 0, 5);
    }

    /// <summary>With no level chosen the layer manager builds infinite layers, and clearing one goes on in that mode.</summary>
    [Fact]
    public void WithoutALevelTheLayersAreInfiniteAndALayerCanBeCleared()
    {
        LaunchOnTheMap();
        Assert.Null(LevelManager.Instance.CurrentLevel());
        LayerManager layers = new GameObject("LayerManager").AddComponent<LayerManager>();
        layers.BrickCracks = new Sprite[0];
        layers.prefabBrickLayerList = new System.Collections.Generic.List<GameObject>(Levels.MainWorld().levels[0].layers);
        layers.Set("layerStandCollider", new GameObject("LayerStand"));
        Engine.Frame();
        layers.LoadLayers();
        Engine.Frame();
        BrickLayer[] built = layers.GetComponentsInChildren<BrickLayer>();
        Assert.Equal(10, built.Length);

        layers.removeLayer(built[0]);
        Assert.False(built[2].Invulnerable);
    }

    [Fact]
    public void InTiltModeTiltingTheDeviceRunsThePlayer()
    {
        StartLevel(1);
        Player.Instance.controlMode = ControlMode.TILT;
        // A gravity of (0.5, -0.87) is the device tipped about 30 degrees, since sin 30 = 0.5 and
        // cos 30 ≈ 0.87. The player starts at 1.5 and must pass 1.7 within 0.4 s.
        Input.gyro.gravity = new Vector3(0.5f, -0.87f, 0);
        Do("wait 0.4");
        Assert.True(Player.Instance.transform.position.x > 1.7f);
    }

    [Fact]
    public void ABodyKeptApartRestsOnStaticGroundWithoutAnError()
    {
        new GameObject("Ground").AddComponent<BoxCollider2D>().size = new Vector2(4, 1);
        GameObject body = new GameObject("Body");
        // The 0.4-unit body at y 0.8 has its bottom at 0.6, and the ground's top is at 0.5. The
        // body therefore drops 0.1 onto a collider with no Rigidbody2D, which makes the ground
        // static.
        body.transform.position = new Vector3(0, 0.8f, 0);
        body.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<PreventIntersection>();
        Engine.Run(1);
        Assert.DoesNotContain(Debug.History, line => line.Key == LogType.Exception);
    }

    [Fact]
    public void TheBallShadowStaysHiddenWhenTheSettingHidesIt()
    {
        StartLevel(1, () => PlayerPrefs.SetInt("HideBallShadow", 1));
        Do(KickOffTap);
        Do("wait 0.5");
        string screen = Do("screen");
        Assert.Contains("Ball(Clone): [ball]", screen);
        Assert.DoesNotContain("[ball_shadow]", screen);
    }

    [Fact]
    public void AScoreCounterInASceneWithoutALevelManagerShowsZero()
    {
        UnityEngine.UI.Text score = null;
        // The objects are created inside the callback passed to Engine.Deferred, and score is
        // captured through the closure. With no LevelManager present, the counter must still show
        // 0.
        Engine.Deferred(() =>
        {
            score = new GameObject("Score").AddComponent<UnityEngine.UI.Text>();
            UnityEngine.UI.Text increment = new GameObject("ScoreIncrement").AddComponent<UnityEngine.UI.Text>();
            increment.gameObject.AddComponent<ScoreModifier>();
            score.gameObject.AddComponent<ScoreCounter>().Set("textMesh", score).Set("incrementMesh", increment);
        });
        Engine.Run(0.2f);
        Assert.Equal("0", score.text);
        Assert.DoesNotContain(Debug.History, line => line.Key == LogType.Exception);
    }
}
