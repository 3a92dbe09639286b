/*
 * Plays level 1 from the map and checks how a level ends: a win is saved with stars and candy and
 * unlocks level 2, the victory tally runs even without a jingle, losing every ball leads through
 * the life offer to the defeat popup, a video restores a life, and a win after a lost life is
 * reported and can have its tally skipped. The helpers simulate play with host commands. LoseABall
 * kicks off and drops the ball, BreakEveryBrick hits bricks until the level finishes, Logged
 * searches the captured log, and Saved builds the PlayerPrefs key of a level's saved field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EndOfLevelTest : GameTest
{
    /// <summary>The ball is kicked off and missed, as when it falls past the player.</summary>
    internal static void LoseABall()
    {
        // The kickoff tap launches the ball, the wait lets it leave the player, and the Fall
        // message plays a miss.
        Do(PlayTest.KickOffTap);
        Do("wait 0.5");
        Do("send Ball(Clone) Fall");
        Do("wait 1");
    }

    /// <summary>Every brick the ball may hit is hit hard, layer after layer, until the level is over.</summary>
    static void BreakEveryBrick()
    {
        // Each round hits only the bricks still present, since hits can bring in further layers;
        // 20 rounds cap the loop if the level never finishes.
        for (int i = 0; i < 20 && !LevelManager.Instance.IsGameFinished; i++)
        {
            foreach (Brick brick in Object.FindObjectsOfType<Brick>()) Do("send " + Commands.PathOf(brick.transform) + " OnHit 9");
            Do("wait 1");
        }
    }

    /// <summary>Whether a line starting so and holding part was logged.</summary>
    internal static bool Logged(string start, string part)
    {
        // Each entry of Debug.History is checked through its Value text; the first match ends the
        // scan.
        foreach (var line in Debug.History) if (line.Value.StartsWith(start) && line.Value.Contains(part)) return true;
        return false;
    }

    /// <summary>
    /// Levels are numbered from 1 and slots from 0, so level 1's Status is stored under
    /// WORLD_INFO_PREF + "0_Status".
    /// </summary>
    static string Saved(int level, string field) { return UserManager.WORLD_INFO_PREF + (level - 1) + "_" + field; }

    [Fact]
    public void AWonLevelIsSavedCompletedWithStarsAndCandyAndOpensTheNext()
    {
        PlayFromTheMap(1, new[] { 2 });
        BreakEveryBrick();
        // Nine seconds let the victory tally count down to its end.
        Do("wait 9");
        string screen = Do("screen");
        int score = PlayerPrefs.GetInt(Saved(1, "Score")), candy = PlayerPrefs.GetInt("player_info_Candy");
        Assert.Equal(4, PlayerPrefs.GetInt(Saved(1, "Status")));
        Assert.Equal(3, PlayerPrefs.GetInt(Saved(1, "TotalStarsCollected")));
        Assert.Equal(1, PlayerPrefs.GetInt(Saved(1, "GotStar03")));
        // Level 2 moves from the saved locked status 2 to open, as completing level 1 unlocks it.
        Assert.Equal(2, PlayerPrefs.GetInt(Saved(2, "Status")));
        // Candy uses integer division: a score of 1234 gives 123 + 30 = 153.
        Assert.Equal(score / 10 + 30, candy);
        // The saved score is the live score minus the level's Time plus 300.
        Assert.Equal(LevelManager.Instance.Score - LevelManager.Instance.CurrentLevel().levelInfo.Time + 300, score);
        Assert.Contains("Victory/Panel/Time: \"0\"", screen);
        Assert.Contains("Victory/Panel/Score: \"" + score + "\"", screen);
        Assert.Contains("Victory/Panel/Candy: \"" + candy + "\"", screen);
        Assert.Contains("Victory/Panel/Star3/On: [star]", screen);
        Assert.True(Player.Instance.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("victory"));

        Do("click Next");
        Do("wait 4");
        Assert.Equal("Level_Menu", SceneManager.GetActiveScene().name);
        Assert.Contains("Content/Level_2: [pod_unlocked]", Do("screen"));
    }

    [Fact]
    public void WithoutAVictoryJingleTheTallyStillRuns()
    {
        PlayFromTheMap(1, new[] { 2 });
        // The jingle is removed before the level ends, so the tally has to run without it.
        Object.FindObjectOfType<VictoryGamePopUp>().VictoryJingle = null;
        BreakEveryBrick();
        Do("wait 9");
        string screen = Do("screen");
        Assert.Contains("Victory/Panel/Candy: \"" + PlayerPrefs.GetInt("player_info_Candy") + "\"", screen);
        Assert.Contains("Victory/Panel/Star3/On: [star]", screen);
    }

    [Fact]
    public void ALostLevelAtZeroLivesEndsInTheDefeatPopup()
    {
        PlayFromTheMap(1, new[] { 2 });
        // Three misses bring the HUD to zero lives and open the LifeGiver offer with the game
        // paused.
        for (int i = 0; i < 3; i++) LoseABall();
        string screen = Do("screen");
        Assert.Contains("HUD/Lives: \"0\"", screen);
        Assert.Contains("EndOfLevel/LifeGiver/WatchVideo", screen);
        Assert.True(TimeManager.Instance.IsPaused);

        // Declining the offer leads on to the defeat popup.
        Do("click NoThanks");
        Do("wait 2");
        screen = Do("screen");
        Assert.DoesNotContain("EndOfLevel/LifeGiver", screen);
        Assert.Contains("EndOfLevel/Defeat/Panel: [popup_defeat]", screen);
        Assert.True(Player.Instance.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("defeat"));
        Assert.Equal(50, PlayerPrefs.GetInt("player_info_JimmySpawnChance"));
        Assert.True(Logged("Analytics LevelFail", "livesLost: 3"));

        Do("click EndOfLevel/Defeat/Panel/Back");
        Do("wait 4");
        Assert.Equal("Level_Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AVideoAtZeroLivesGivesALifeAndPlayGoesOn()
    {
        PlayFromTheMap(1, new[] { 2 });
        for (int i = 0; i < 3; i++) LoseABall();
        // The video grants one life, closes the offer and unpauses play.
        Do("click WatchVideo");
        Do("wait 5");
        string screen = Do("screen");
        Assert.Contains("HUD/Lives: \"1\"", screen);
        Assert.DoesNotContain("EndOfLevel/LifeGiver", screen);
        Assert.False(TimeManager.Instance.IsPaused);
    }

    /// <summary>
    /// A run that lost a life reports it and does not raise the spawn chance kept for runs with none
    /// lost; a skip of the tally leaves the saved result on the popup and the lives alone.
    /// </summary>
    [Fact]
    public void AWinAfterALostLifeCountsItAndASkippedTallyStaysAtTheSavedResult()
    {
        PlayFromTheMap(1, new[] { 2 });
        LoseABall();
        BreakEveryBrick();
        // One lost life means the run does not raise the spawn chance, which stays at 50.
        Assert.Equal(50, UserManager.PlayerInfo.JimmySpawnChance);
        Assert.True(Logged("Analytics LevelComplete", "livesLost: 1"));

        // After 2.4 s the tally is still running, so Next skips it instead of leaving the popup.
        Do("wait 2.4");
        Do("click Next");
        string score = "Victory/Panel/Score: \"" + LevelManager.Instance.CurrentLevel().levelInfo.Score + "\"";
        int lives = LevelManager.Instance.Lives;
        Assert.Contains(score, Do("screen"));
        Do("wait 0.9");
        // Even 0.9 s later the popup still shows the level's saved score, and the lives count is
        // unchanged.
        Assert.Contains(score, Do("screen"));
        Assert.Equal(lives, LevelManager.Instance.Lives);
    }
}
