using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The quests: a button with the badge that shows while a quest is new or done and not yet seen,
/// and the panel it opens, whose lines each watch a key the game saves. A met quest shows its claim
/// button; claiming flies the line's candy to the counter over the panel, and the line's "explode"
/// clip ends with the OnExplodeEnd event that removes it.
/// </summary>
public static partial class MapScene
{
    static partial void AddQuests()
    {
        Image panel = Ui.Image(Popups, "Quests", "quests_panel", 0, -40, 640, 900);
        Ui.Wiggler(panel.gameObject, "sfx_quests_in", "sfx_quests_out");
        QuestManager quests = panel.gameObject.AddComponent<QuestManager>();
        Ui.Text(panel.transform, "Title", "Quests", 0, 400);
        GameObject noQuests = Ui.Text(panel.transform, "NoQuests", "No quests for now. Come back tomorrow!", 0, 0).gameObject;
        noQuests.SetActive(false);

        AddQuestLine<QuestLine>(panel.transform, "Kickoff", "Kick off your first ball", 260, "CompletedKickoffTutorial", PrefsKeyType.INT, "1", 20, false);
        // The stages count matches once all three of the world's stages are done, and stays matched.
        QuestProgress(AddQuestLine<QuestProgressLine>(panel.transform, "Stages", "Complete 3 stages", 90, "CompletedStages", PrefsKeyType.INT, "3", 50, false), 3);
        // The saved score never equals an empty result: only the points won in levels complete it.
        QuestProgress(AddQuestLine<PointsQuest>(panel.transform, "Points", "Score 500 points today", -80, "Score", PrefsKeyType.INT, "", 30, true), 500);
        QuestProgress(AddQuestLine<FacebookLoginQuest>(panel.transform, "FacebookLogin", "Log in with Facebook", -250, "LoggedIntoFB", PrefsKeyType.INT, "1", 100, false), 1);

        // The counter is not inside the panel: the panel's OnEnable loads it, before a child of the panel would wake. So it is
        // a sibling over the panel that the quests button opens first and the close button hides.
        RectTransform candy = Ui.Image(Popups, "QuestCandy", "quests_candy_bar", 0, 340, 260, 70).rectTransform;
        RectTransform candyIcon = Ui.Image(candy, "Candy", "candy_icon", -70, 0, 50, 50).rectTransform;
        QuestCandyCounter counter = Ui.Text(candy, "Amount", "", 40, 0).gameObject.AddComponent<QuestCandyCounter>();
        candy.gameObject.SetActive(false);

        Button close = Ui.Button(panel.transform, "Close", quests, "CloseQuests", null, 0, -390);
        close.onClick.AddPersistentListener(candy.gameObject, "SetActive", false);
        panel.gameObject.SetActive(false);

        Button open = Ui.Button(Canvas, "QuestsButton", candy.gameObject, "SetActive", true, 280, 470);
        open.onClick.AddPersistentListener(panel.gameObject, "SetActive", true);
        QuestNotification badge = Ui.Image(open.transform, "Badge", "quests_badge", 60, 30, 40, 40).gameObject.AddComponent<QuestNotification>();
        badge.Set("m_questLinesParent", panel.gameObject);

        quests.Set("m_candySprite", candyIcon).Set("m_candyCounter", counter).Set("m_noQuestsText", noQuests).Set("m_notification", badge);
    }

    /// <summary>A hidden quest line: what it asks, its reward and the candy that flies off when claimed.</summary>
    static T AddQuestLine<T>(Transform panel, string name, string description, float y, string conditionKey, PrefsKeyType keyType,
        string expectedResult, int reward, bool daily) where T : QuestLine
    {
        Image row = Ui.Image(panel, name, "quest_line", 0, y, 600, 150);
        // The clip outlasts the 0.5 s flight of the line's candy to the counter.
        row.gameObject.AddComponent<Animator>().AddRule("explode", null, "explode", 0.6f, "OnExplodeEnd");
        Ui.Wiggler(row.gameObject, null, null);
        T line = row.gameObject.AddComponent<T>();
        Ui.Text(row.transform, "Description", description, -120, 35);
        Image candy = Ui.Image(row.transform, "Candy", "candy_icon", 170, 35, 50, 50);
        Button claim = Ui.Button(row.transform, "Claim", null, null, null, 200, -35);
        claim.gameObject.SetActive(false);
        QuestInfo quest = new QuestInfo { ExpectedResult = expectedResult, CandyReward = reward, Daily = daily, KeyType = keyType }
            .Set("m_conditionPrefsKey", conditionKey);
        line.Set("m_candySprite", candy.rectTransform).Set("m_claimButton", claim)
            .Set("m_reward", Ui.Text(row.transform, "Reward", "", 240, 35)).Set("m_quest", quest);
        row.gameObject.SetActive(false);
        return line;
    }

    /// <summary>The progress bar of a line: a filled image with the count over it, and its outline.</summary>
    static void QuestProgress(QuestProgressLine line, float maxProgress)
    {
        Image bar = Ui.Image(line.transform, "Bar", "quest_bar", -120, -35, 300, 30);
        line.Set("m_maxProgress", maxProgress).Set("m_fillImage", bar)
            .Set("m_progressTextOutline", Ui.Text(bar.transform, "ProgressOutline", ""))
            .Set("m_progressText", Ui.Text(bar.transform, "Progress", ""));
    }
}
