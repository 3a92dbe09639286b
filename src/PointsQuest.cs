/*
 * Tracks score gained since the quest began. It keeps the last seen score in m_currentDelta and
 * saves it under a "_DELTA" key. Each completion check adds the score difference as progress.
 * Claiming the reward deletes that key.
 */
using UnityEngine;

public class PointsQuest : QuestProgressLine
{
    private string PointsDeltaKey
    {
        get
        {
            return QuestKey + "_DELTA";
        }
    }

    /// <summary>
    /// -1 means no baseline score has been loaded yet.
    /// </summary>
    private int m_currentDelta = -1;


    private void OnDisable()
    {
        base.OnDisable();
    }

    protected override void CleanUpAfterClaim()
    {
        // Removes the score baseline, so the next run of this quest reads the current score as its
        // start.
        PlayerPrefs.DeleteKey(PointsDeltaKey);
        base.CleanUpAfterClaim();
    }

    protected override void CheckForCompletion()
    {
        base.CheckForCompletion();

        // A NEW quest takes the current score as its baseline. Otherwise the saved score is used,
        // so points earned while the line was not loaded still count.
        if (m_currentDelta == -1)
        {
            LoadSavedProgress();
        }

        // Example: a baseline of 100 and a score of 130 give a delta of 30, and the baseline
        // becomes 130.
        int delta = UserManager.PlayerInfo.Score - m_currentDelta;
        m_currentDelta = UserManager.PlayerInfo.Score;

        if (delta != m_progress)
        {
            // UpdateProgress ignores values of zero or less, so a falling score never lowers
            // progress. It calls CheckForCompletion again, which now sees a delta of 0.
            UpdateProgress((float)delta);
        }

        PlayerPrefs.SetInt(PointsDeltaKey, UserManager.PlayerInfo.Score);
        PlayerPrefs.Save();
    }

    protected override void LoadSavedProgress()
    {
        base.LoadSavedProgress();

        if (m_state == State.NEW)
        {
            m_currentDelta = UserManager.PlayerInfo.Score;
        }
        else
        {
            m_currentDelta = PlayerPrefs.GetInt(PointsDeltaKey, UserManager.PlayerInfo.Score);
        }
    }
}
