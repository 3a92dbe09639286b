/*
 * Covers collectibles that a level drops or a test places: clicking or tapping them, catching them
 * with the player, and the effects they start. Drop creates one through CollectibleManager and
 * positions it, returning the object so that a click can address it by name. Playing reads the
 * audio source under Player that is named for a pickup sound. Hand-set ball positions and
 * velocities produce the contacts each test needs.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PowerUpTest : GameTest
{
    static GameObject Drop(Collectible.TYPE type, float x, float y)
    {
        GameObject collectible = CollectibleManager.Instance.CreateCollectible(type);
        collectible.transform.position = new Vector3(x, y, 0);
        return collectible;
    }

    static bool Playing(string sound)
    {
        return Commands.Find("Player/" + sound).GetComponent<AudioSource>().isPlaying;
    }

    [Fact]
    public void SmudgeDroppedByAnExplosiveBrickIsClickedAndSavesTheLastBall()
    {
        PlayTest.StartLevel(2);
        Do(PlayTest.KickOffTap);
        Do("wait 2");
        string screen = Do("screen");
        Assert.Contains("Collectible_smudge(Clone): [collectible_smudge]", screen);
        Assert.Contains("Tutorials/Collectible: [tutorial_collectible]", screen);
        Assert.True(TimeManager.Instance.IsPaused);

        Do("wait 3");
        Do("click OK");
        Do("wait 2.5");
        // The ball broke the explosive brick, which took its neighbours with it.
        screen = Do("screen");
        foreach (int brick in new[] { 2, 3, 4 }) Assert.DoesNotContain(PlayTest.Brick("Layer_2a", brick) + ":", screen);
        foreach (int brick in new[] { 1, 5 }) Assert.Contains(PlayTest.Brick("Layer_2a", brick) + ":", screen);
        int score = LevelManager.Instance.Score;
        // A tap is a touch and a mouse press at once: it collects once.
        Vector3 smudge = Camera.main.WorldToScreenPoint(Commands.Find("Collectible_smudge(Clone)").transform.position);
        // Invariant formatting keeps a point as the decimal separator whatever the current
        // culture. The score rising by 10 rather than 20 shows the tap collected once.
        Do(System.FormattableString.Invariant($"tap {smudge.x} {smudge.y}"));
        Assert.Equal(score + 10, LevelManager.Instance.Score);
        Assert.Equal(1, CollectibleManager.Savior);
        Assert.True(Playing("sfx_got_smudge"));
        Assert.Null(Commands.Find("Collectible_smudge(Clone)"));

        Do("wait 2");
        // The saviour counter is back to 0 once it has acted. Lives staying at 3 while the ball
        // moves up means no life was spent.
        Assert.Equal(0, CollectibleManager.Savior);
        Assert.Equal(3, LevelManager.Instance.Lives);
        Assert.True(Ball.GetLowestHeightBall().GetComponent<Rigidbody2D>().velocity.y > 0);
    }

    [Fact]
    public void NickNopeCaughtByThePlayerReversesTheControlsForAWhileWithStars()
    {
        PlayTest.StartLevel(1);
        // Dropped at x 1.5, above the player in the middle of the court, so it lands on him within
        // the 1.5 s wait; catching it scores 50.
        Drop(Collectible.TYPE.NICKNOPE, 1.5f, 1.5f);
        Do("wait 1.5");
        Assert.Null(Commands.Find("Collectible_nicknope(Clone)"));
        Assert.True(Playing("sfx_got_nicknope"));
        Assert.Equal(50, LevelManager.Instance.Score);
        Assert.Contains("Player/Stars: [nicknope_stars]", Do("screen"));

        Do("key D 0.4");
        // With the controls reversed, D moves the player left from 1.5 to below 1. After the 6 s
        // wait the stars are gone and D moves right again.
        Assert.True(Player.Instance.transform.position.x < 1);

        Do("wait 6");
        Assert.DoesNotContain("Player/Stars", Do("screen"));
        Do("key D 0.4");
        Assert.True(Player.Instance.transform.position.x > 1);
    }

    /// <summary>
    /// Jeremiah's ball may be a fallen one whose trail has just left the view: it is in play again,
    /// so when it is the last ball and falls, a life goes and the player gets a new ball.
    /// </summary>
    [Fact]
    public void JeremiahsBallTakenFromThePoolIsInPlayUntilItFalls()
    {
        PlayTest.StartLevel(1);
        Do(PlayTest.KickOffTap);
        Do("wait 0.5");
        Ball first = Ball.GetLowestHeightBall();
        Do("click " + Drop(Collectible.TYPE.JEREMIAH, 2, 2).name);
        Ball second = System.Array.Find(Object.FindObjectsOfType<Ball>(), b => b != first);
        // The second ball is set falling and moved to y -5, out of play, before the following
        // frame.
        second.Fall();
        second.transform.position = new Vector3(1.5f, -5, 0);
        Do("wait 0.02");

        // Collected between two frames, before the fallen ball's next physics step.
        CollectibleManager.JeremiahCollected();
        first.Fall();
        // first falls, and second is put back at (0.5, 0.1) moving down, so it becomes the last
        // ball and falls too. One life goes, 3 to 2, and the player is handed a new ball.
        second.transform.position = new Vector3(0.5f, 0.1f, 0);
        second.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -1);
        Do("wait 0.5");
        Assert.Equal(2, LevelManager.Instance.Lives);
        Assert.NotNull(Player.Instance.HeldBall);
    }

    [Fact]
    public void FluffyGuardsFromTheNextKickUntilHisTimeRunsOut()
    {
        PlayTest.StartLevel(1);
        Do("click " + Drop(Collectible.TYPE.FLUFFY, 2, 2).name);
        Do("wait 0.1");
        Do(PlayTest.KickOffTap);
        Do("wait 1");
        Assert.Null(Commands.Find("Fluffy"));

        // The ball comes down on the player's head.
        Ball ball = Ball.GetLowestHeightBall();
        // At (1.5, 1.4) and moving down, the ball meets the player in the middle of the court, the
        // contact that makes Fluffy appear after the kick.
        ball.transform.position = new Vector3(1.5f, 1.4f, 0);
        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -1);
        Do("wait 0.5");
        Assert.Contains("Fluffy: [fluffy]", Do("screen"));

        Do("wait 10");
        Assert.Null(Commands.Find("Fluffy"));
    }

    [Fact]
    public void AFirstPickupOfABoughtCharacterShowsItsTutorialAndUnlocksIt()
    {
        // The status is set in chosen, after the level is picked and before it runs, so the first
        // pickup finds Maggy in the tutorial state.
        PlayTest.StartLevel(1, chosen: () => UserManager.PlayerInfo.Characters.Maggy = (int)t_CharacterStatus.TUTORIAL_ON);
        Do("click " + Drop(Collectible.TYPE.MAGGY, 2, 2).name);
        Assert.Contains("Tutorials/Maggy: [tutorial_maggy]", Do("screen"));
        Assert.Equal((int)t_CharacterStatus.UNLOCKED, PlayerPrefs.GetInt("player_info_Characters.Maggy"));
    }

    [Fact]
    public void TheTeamDrivesTheTeamRewardAndTheJimmyRollGivesABrick()
    {
        PlayTest.StartLevel(2, () =>
        {
            SaveLevels(4, 4, 2);
            // The spawn-chance pref is written before launch. The team of four FLUFFY is set in
            // the second callback, before the level runs.
            PlayerPrefs.SetInt("player_info_JimmySpawnChance", 1000);
        }, () => LevelManager.Instance.Team = new List<Collectible.TYPE> { Collectible.TYPE.FLUFFY, Collectible.TYPE.FLUFFY, Collectible.TYPE.FLUFFY, Collectible.TYPE.FLUFFY });
        Assert.Equal(Collectible.TYPE.FLUFFY, Commands.Find(PlayTest.Brick("Layer_2c", 4)).GetComponent<Brick>().rewardType);
        Brick[] bricks = Object.FindObjectsOfType<Brick>();
        Assert.Single(System.Array.FindAll(bricks, b => b.rewardType == Collectible.TYPE.JIMMY));
    }

    [Fact]
    public void ASecondSaviourTakesOverFromTheFirst()
    {
        PlayTest.StartLevel(1);
        Saviour second = new GameObject("Saviour2").AddComponent<Saviour>();
        Do("wait 0.1");
        // Within 0.1 s the newer Saviour replaces the level's own as the instance.
        Assert.Same(second, Saviour.Instance);
    }
}
