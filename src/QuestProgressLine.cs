/*
 * Adds numeric progress toward m_maxProgress to a QuestLine. Progress is saved under QuestKey plus
 * "_PROGRESS" and shown as text and a fill bar. Subclasses call UpdateProgress with gains.
 * Reaching the maximum calls FinishedQuest. Start loads the saved progress and then checks
 * completion, and claiming deletes the saved value.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestProgressLine : QuestLine
{
    [SerializeField]
    private float m_maxProgress;

    [SerializeField]
    private Text m_progressText;

	[SerializeField]
	private Text m_progressTextOutline;

    [SerializeField]
    private Image m_fillImage;

    private string m_questProgressKey = string.Empty;

    private string QuestProgressKey
    {
        get
        {
            if(string.IsNullOrEmpty(m_questProgressKey))
            {
                m_questProgressKey = QuestKey + "_PROGRESS";
            }
            return m_questProgressKey;
        }
    }

    protected float m_progress;

    private void Start()
    {
        base.Start();
        LoadSavedProgress();
        CheckForCompletion();
    }

    private void UpdateProgressValue(float value)
    {
        // Progress only accumulates here. It is stored on every change but written to disk only
        // where PlayerPrefs.Save is called.
        m_progress += value;
        PlayerPrefs.SetFloat(QuestProgressKey, m_progress);

        UpdateProgressUI();
    }

    protected void UpdateProgress(float inQuantity)
    {
        // Zero or negative gains are ignored.
        if (inQuantity > 0)
        {
            UpdateProgressValue(inQuantity);
            CheckForCompletion();
        }
    }

    protected override void CleanUpAfterClaim()
    {
        PlayerPrefs.DeleteKey(QuestProgressKey);
        base.CleanUpAfterClaim();
    }

    protected override void CheckForCompletion()
    {
        if (m_progress >= m_maxProgress)
        {
            // This runs each time progress is at or above the maximum, and each call re-saves
            // COMPLETED_NOT_SHOWN.
            FinishedQuest();
        }
    }

    protected override void PrepareToClaimReward()
    {
        // Tops the bar up to full before claiming. Example: max 10 and progress 7 adds 3.
        UpdateProgressValue(m_maxProgress - m_progress);
        base.PrepareToClaimReward();
    }

    protected virtual void LoadSavedProgress()
    {
        if(m_state == State.NEW)
        {
            // A NEW quest starts from zero and ignores any stored progress.
            m_progress = 0;
        }
        else
        {
            m_progress = PlayerPrefs.GetFloat(QuestProgressKey, 0);
        }

        UpdateProgressUI();
    }


    private void UpdateProgressUI()
    {
        Text[] texts = { m_progressText, m_progressTextOutline };
        foreach(Text text in texts)
        {
            // The shown value is capped at the maximum. Example: progress 12 with max 10 reads "10
            // / 10".
            text.text = (m_progress > m_maxProgress ? m_maxProgress.ToString() : m_progress.ToString()) + " / " + m_maxProgress;
        }
        
        m_fillImage.fillAmount = m_progress / m_maxProgress;
    }
}
