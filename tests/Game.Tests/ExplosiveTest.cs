/*
 * Checks explosions in level play: an armed ball breaks the bricks within its radius while an
 * unarmed one breaks only the brick it hits, an explosive brick breaks its neighbours and sets off
 * the next explosive, and an explosion triggered while inactive goes off once. HitFromBelow aims
 * the ball by setting its position and velocity directly, and Standing checks whether a brick is
 * still in the scene.
 */
using UnityEngine;
using Xunit;

public class ExplosiveTest : GameTest
{
    /// <summary>Sends the ball up into the lowest layer's brick at x.</summary>
    static void HitFromBelow(Ball ball, float x)
    {
        // At a height of 2.1 the ball sits below the lowest layer, and the 0.4 s wait lets it rise
        // into a brick.
        ball.transform.position = new Vector3(x, 2.1f, 0);
        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 3);
        Do("wait 0.4");
    }

    /// <summary>
    /// A brick counts as standing while its path still finds an object.
    /// </summary>
    static bool Standing(string layer, int brick) { return Commands.Find(PlayTest.Brick(layer, brick)) != null; }

    [Fact]
    public void AnArmedBallBreaksTheBricksWithinItsRadiusAndADisarmedOneOnlyTheBrickItHits()
    {
        PlayTest.StartLevel(1);
        Do(PlayTest.KickOffTap);
        Do("wait 0.5");
        Ball ball = Ball.GetLowestHeightBall();

        HitFromBelow(ball, 0.4f);
        Assert.False(Standing("Layer_1a", 1));
        Assert.True(Standing("Layer_1a", 2));

        Ball.EnableExplosiveBall();
        HitFromBelow(ball, 2.05f);
        // The armed hit at x 2.05 clears Layer_1a bricks 3 to 5, leaves brick 2 standing, and
        // leaves Layer_1b brick 4 above them standing too.
        Assert.Equal(new[] { true, false, false, false }, new[] { Standing("Layer_1a", 2), Standing("Layer_1a", 3), Standing("Layer_1a", 4), Standing("Layer_1a", 5) });
        Assert.True(Standing("Layer_1b", 4));
        Assert.Contains("EXPLOSIVE_EXPLOSION(Clone)", Do("screen"));
        Assert.True(Commands.Find("LevelManager/sfx_brick_explosion").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void AnExplosiveBrickBreaksItsNeighboursWhenItGoesAndSetsOffTheNextExplosive()
    {
        PlayTest.StartLevel(3);
        Do(PlayTest.KickOffTap);
        Do("wait 2.5");
        Assert.Equal(new[] { false, false, false, false, true },
            new[] { Standing("Layer_3a", 1), Standing("Layer_3a", 2), Standing("Layer_3a", 3), Standing("Layer_3a", 4), Standing("Layer_3a", 5) });
        for (int brick = 1; brick <= 5; brick++) Assert.True(Standing("Layer_3b", brick));
    }

    /// <summary>A puff that goes off when enabled, set off by a call while inactive, goes off once.</summary>
    [Fact]
    public void AnInactiveExplosionSetOffGoesOffOnce()
    {
        PlayTest.StartLevel(1);
        // With the prefab inactive, the clone starts inactive, so Explode is called before the
        // clone has been enabled.
        Prefabs.BrickExplosion.gameObject.SetActive(false);
        BrickExplosion puff = Object.Instantiate(Prefabs.BrickExplosion);
        puff.Explode();
        Do("wait 0.1");
        // The count of BoxExplosion children is the check that the explosion went off only once.
        Assert.Equal(2, puff.GetComponentsInChildren<BoxExplosion>().Length);
    }
}
