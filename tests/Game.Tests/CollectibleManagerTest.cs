/*
 * Triggers three team collectibles directly during level 1 and checks their effects, then checks
 * that a random team reward yields nothing when there is no team.
 */
using UnityEngine;
using Xunit;

public class CollectibleManagerTest : GameTest
{
    /// <summary>Jimmy, Maggy and Jeremiah (Smudge, Nick Nope and Fluffy are played in PowerUpTest).</summary>
    [Fact]
    public void JimmyGivesALifeMaggyAnExplosiveBallForAWhileAndJeremiahASecondBall()
    {
        PlayTest.StartLevel(1);
        Do(PlayTest.KickOffTap);
        Do("wait 1");
        // The ball is held before the collects so that later checks look at the same object Maggy
        // changed.
        Ball ball = Ball.GetLowestHeightBall();

        CollectibleManager.JimmyCollected();
        CollectibleManager.MaggyCollected();
        CollectibleManager.JeremiahCollected();

        Assert.Equal(4, LevelManager.Instance.Lives);
        Assert.True(ball.IsSpecial());
        Assert.Equal(2, Ball.Count);
        // PowerUpCollected counts every collect, three here.
        Assert.Equal(3, CollectibleManager.Instance.PowerUpCollected);

        // Maggy's time runs out.
        Do("wait 6");
        Assert.False(ball.IsSpecial());
    }

    [Fact]
    public void ATeamRewardWithNoTeamCreatesNothing()
    {
        Launch(1);
        Assert.Null(CollectibleManager.Instance.CreateCollectible(Collectible.TYPE.RANDOM_TEAM));
        // Since nothing was created, nothing is counted as spawned either.
        Assert.Equal(0, CollectibleManager.Instance.PowerUpSpawned);
    }
}
