/*
 * Checks the quests panel on the map: the badge on its button, claiming a met quest into candy,
 * the daily points quest and its reset by saved day, and the panel showing that none are left.
 * Quest states are PlayerPrefs strings under "player_info_" + name + "_QUEST". Tests write them
 * before launch and read them back, often after Restart, to confirm they were saved.
 */
using System;
using UnityEngine;
using Xunit;

public class QuestTest : GameTest
{
    const string Panel = "MapCanvas/Popups/Quests/";

    /// <summary>
    /// Three seconds of engine time let the panel open before the screen is dumped.
    /// </summary>
    static string OpenQuests()
    {
        Do("click QuestsButton");
        Engine.Run(3);
        return Do("screen");
    }

    [Fact]
    public void AMetQuestIsClaimedIntoSavedCandyAndLeavesTheList()
    {
        LaunchOnTheMap(() => PlayerPrefs.SetInt("player_info_CompletedKickoffTutorial", 1));
        Assert.Contains("QuestsButton/Badge", Do("screen"));
        string screen = OpenQuests();
        Assert.DoesNotContain("QuestsButton/Badge", screen);
        Assert.Contains(Panel + "Stages/Bar/Progress: \"0 / 3\"", screen);
        Assert.DoesNotContain(Panel + "Stages/Claim", screen);

        // A click that finds its target returns null, while a miss returns a "nothing to click on"
        // message, so this also checks that the Claim button exists.
        Assert.Null(Do("click " + Panel + "Kickoff/Claim"));
        Engine.Run(1);
        screen = Do("screen");
        Assert.DoesNotContain(Panel + "Kickoff", screen);
        Assert.Contains("QuestCandy/Amount: \"20\"", screen);

        // Reading PlayerPrefs after Restart shows that the candy and the quest state were saved,
        // not only displayed.
        Restart();
        Assert.Equal(20, PlayerPrefs.GetInt("player_info_Candy"));
        Assert.Equal("COMPLETED", PlayerPrefs.GetString("player_info_CompletedKickoffTutorial_QUEST"));
    }

    /// <summary>The daily points quest, claimed on the day its saved date says, with every other quest claimed too.</summary>
    static Action AllClaimed(DateTime day)
    {
        return () =>
        {
            foreach (string key in new[] { "CompletedKickoffTutorial", "CompletedStages", "LoggedIntoFB", "Score" }) PlayerPrefs.SetString("player_info_" + key + "_QUEST", "COMPLETED");
            // The day key has the doubled prefix as written, and the date is stored with the
            // current culture's ToString.
            PlayerPrefs.SetString("player_info_player_info_Score_QUEST_DAY", day.ToString());
        };
    }

    [Fact]
    public void ADailyQuestStaysClaimedForTheDayAndIsNewAgainTheNext()
    {
        LaunchOnTheMap(AllClaimed(DateTime.Now));
        Assert.DoesNotContain("QuestsButton/Badge", Do("screen"));
        string screen = OpenQuests();
        Assert.Contains(Panel + "NoQuests", screen);
        Assert.DoesNotContain(Panel + "Points", screen);

        Restart();
        // After Restart the save is written directly and Launch(6) starts without the map helper.
        // A claim dated yesterday makes the points quest new again.
        AllClaimed(DateTime.Now.AddDays(-1))();
        Launch(6);
        Assert.Contains("QuestsButton/Badge", Do("screen"));
        screen = OpenQuests();
        Assert.Contains(Panel + "Points/Bar/Progress: \"0 / 500\"", screen);
        Assert.DoesNotContain(Panel + "NoQuests", screen);
        Assert.Equal("IN_PROGRESS", PlayerPrefs.GetString("player_info_Score_QUEST"));
    }

    [Fact]
    public void ClaimingTheLastOpenQuestWhenTheOthersWereClaimedBeforeShowsThatNoneAreLeft()
    {
        LaunchOnTheMap(() =>
        {
            AllClaimed(DateTime.Now)();
            // Only the kickoff quest is left unclaimed, and its tutorial flag makes it claimable.
            PlayerPrefs.DeleteKey("player_info_CompletedKickoffTutorial_QUEST");
            PlayerPrefs.SetInt("player_info_CompletedKickoffTutorial", 1);
        });
        Assert.DoesNotContain(Panel + "NoQuests", OpenQuests());
        Do("click " + Panel + "Kickoff/Claim");
        Engine.Run(1);
        Assert.Contains(Panel + "NoQuests", Do("screen"));
    }

    /// <summary>The points quest was seen before (in progress from a score of 0); level 1 is open.</summary>
    [Fact]
    public void APointsQuestAdvancesByTheScoreWonInALevel()
    {
        LaunchOnTheMap(() =>
        {
            PlayerPrefs.SetInt("player_info_CompletedTutorial", 1);
            SaveLevels(2);
            PlayerPrefs.SetString("player_info_Score_QUEST", "IN_PROGRESS");
            PlayerPrefs.SetString("player_info_player_info_Score_QUEST_DAY", DateTime.Now.ToString());
            PlayerPrefs.SetInt("player_info_Score_QUEST_DELTA", 0);
        });
        Do("click Level_1");
        Engine.Run(4);
        // LevelCompleted is called directly instead of playing the level out, so the score won is
        // whatever the level had reached; hence the range check.
        LevelManager.Instance.LevelCompleted();
        LoadingManager.Instance.SwitchToScene("Level_Menu");
        Engine.Run(6);

        int won = UserManager.PlayerInfo.Score;
        // The quest's delta was 0 at the start, so the progress shown equals the score won, which
        // must stay under the 500 goal.
        Assert.True(won > 0 && won < 500);
        Assert.Contains(Panel + "Points/Bar/Progress: \"" + won + " / 500\"", OpenQuests());
    }
}
