using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CollectibleManagerTest : GameTest
{
    [Fact]
    public void EachCharacterAppliesItsEffectAndIsCounted()
    {
        PlayTest.StartLevel(1);
        Do(PlayTest.KickOffTap);
        Do("wait 1");
        Ball ball = Ball.GetLowestHeightBall();

        CollectibleManager.JimmyCollected();
        CollectibleManager.SmudgeCollected();
        CollectibleManager.MaggyCollected();
        CollectibleManager.NickNopeCollected();
        CollectibleManager.JeremiahCollected();
        CollectibleManager.FluffyCollected();

        Assert.Equal(4, LevelManager.Instance.Lives);
        Assert.Equal(1, CollectibleManager.Savior);
        Assert.True(ball.IsSpecial());
        Assert.True(CollectibleManager.NickNopeTime > 4);
        Assert.Equal(2, Ball.Count);
        Assert.True(CollectibleManager.FluffyTime > 0);
        Assert.Equal(5, CollectibleManager.Instance.PowerUpCollected);
        Assert.Equal(1, CollectibleManager.Instance.PowerDownCollected);

        // Maggy's time runs out.
        Do("wait 6");
        Assert.False(ball.IsSpecial());
    }

    [Fact]
    public void ResetPowerUpsClearsTheTimersAndTheCounters()
    {
        Launch(1);
        CollectibleManager.Instance.CreateCollectible(Collectible.TYPE.SMUDGE);
        CollectibleManager.Instance.CreateCollectible(Collectible.TYPE.NICKNOPE);
        CollectibleManager.SmudgeCollected();
        CollectibleManager.NickNopeCollected();
        CollectibleManager.FluffyCollected();

        CollectibleManager.ResetPowerUps();
        Assert.Equal(0, CollectibleManager.Savior);
        Assert.Equal(0, CollectibleManager.NickNopeTime);
        Assert.Equal(0, CollectibleManager.FluffyTime);
        CollectibleManager manager = CollectibleManager.Instance;
        Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { manager.PowerUpSpawned, manager.PowerUpCollected, manager.PowerDownSpawned, manager.PowerDownCollected });
    }

    [Fact]
    public void SetTeamMemberAvailabilityWritesAndSavesTheStatus()
    {
        Launch(1);
        CollectibleManager.Instance.SetTeamMemberAvailability(Collectible.TYPE.FLUFFY, t_CharacterStatus.UNLOCKED);
        Assert.Equal((int)t_CharacterStatus.UNLOCKED, UserManager.PlayerInfo.Characters.Fluffy);
        Assert.Equal((int)t_CharacterStatus.UNLOCKED, PlayerPrefs.GetInt("player_info_Characters.Fluffy"));

        Restart();
        Launch(1);
        Assert.Equal(t_CharacterStatus.UNLOCKED, CollectibleManager.Instance.TeamMemberAvailability(Collectible.TYPE.FLUFFY));
        Assert.Equal(t_CharacterStatus.LOCKED, CollectibleManager.Instance.TeamMemberAvailability(Collectible.TYPE.MAGGY));
    }

    [Fact]
    public void ATeamRewardWithNoTeamCreatesNothing()
    {
        Launch(1);
        Assert.Null(CollectibleManager.Instance.CreateCollectible(Collectible.TYPE.RANDOM_TEAM));
        Assert.Equal(0, CollectibleManager.Instance.PowerUpSpawned);
    }
}
