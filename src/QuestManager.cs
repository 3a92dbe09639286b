/*
 * Runs the quest panel as a static singleton. On enable it reveals child QuestLines one by one and
 * shows a "no quests" text when none are active. When a line is claimed, it flies that line's
 * candy sprite to the panel's candy icon and then rolls the counter. m_currentQuests lists the
 * shown lines. Claimed or self-hidden entries are set to null, and QuestLineDestroyed counts those
 * nulls to decide whether the panel is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIWiggler))]
public class QuestManager : MonoBehaviour
{
    #region singleton
    public static QuestManager Instance { get; private set; }
    #endregion

    [SerializeField]
    private RectTransform m_candySprite;

    [SerializeField]
    private QuestCandyCounter m_candyCounter;

    [SerializeField]
    private float m_candyAnimationtime = 0.5f;

    [SerializeField]
    private GameObject m_noQuestsText;

    [SerializeField]
    private QuestNotification m_notification;

    /// <summary>
    /// Seconds elapsed in the current candy flight, counted in unscaled time.
    /// </summary>
    private float m_lerpF;

    private bool m_claimingReward;

    /// <summary>
    /// Number of lines told to hide by the last CloseQuests call.
    /// </summary>
    private int m_amountQuestsClosing;

    private RectTransform m_candyBeingClaimed;
    private Vector3 m_startingPos;

    private QuestLine[] m_currentQuests;

    #region unity methods
    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(Instance);
        }
        Instance = this;
    }

    void Update()
    {
        if (!m_claimingReward)
        {
            return;
        }

        if (m_candyAnimationtime > m_lerpF)
        {
            // Example: with a 0.5 s flight, after 0.25 s the candy is halfway between its start
            // and the target icon.
            float interpolant = m_lerpF / m_candyAnimationtime;

            Vector3 newPos = Vector3.Lerp(m_startingPos, m_candySprite.position, interpolant);
            m_candyBeingClaimed.position = newPos;
        }
        else
        {
            // Snaps the candy to the target. The counter starts only after the flight ends.
            m_candyBeingClaimed.position = m_candySprite.position;
            m_claimingReward = false;
            m_candyCounter.UpdateCandyAmount();
        }

        m_lerpF += Time.unscaledDeltaTime;
    }

    private void OnEnable()
    {
        m_candyCounter.Load();
		m_noQuestsText.SetActive(false);
		m_notification.ShowingQuests();
		// Lines appear one at a time. The coroutine stops if this object is deactivated.
		StartCoroutine(ShowQuests());
    }

    #endregion


    public void ClaimReward(QuestLine inLine)
    {
        m_claimingReward = true;

        m_candyBeingClaimed = inLine.CandySprite;

        m_startingPos = m_candyBeingClaimed.position;

        m_lerpF = 0;

        // The reward is added at claim time. The counter shows the new total only after the flight
        // ends.
        CandyManager.Instance.AddCandyFree(inLine.Quest.CandyReward, true);

        for(int i = 0; i < m_currentQuests.Length; ++i)
        {
            if(m_currentQuests[i] == inLine)
            {
                // A claimed line counts as gone when QuestLineDestroyed tallies null entries.
                m_currentQuests[i] = null;
            }
        }
    }

    public void CloseQuests()
    {
        // Without the includeInactive flag this gathers only visible lines, so only those are
        // hidden.
        m_currentQuests = GetComponentsInChildren<QuestLine>();
        m_amountQuestsClosing = 0;
        for (int i = 0; i < m_currentQuests.Length; ++i)
        {
            m_currentQuests[i].Hide();
            ++m_amountQuestsClosing;
        }

        if(m_amountQuestsClosing > 0 && gameObject.activeInHierarchy)
        {
            // StartCoroutine would fail on an inactive object, hence the activeInHierarchy check.
            StartCoroutine(CloseQuestsRoutine());
        }

		m_noQuestsText.SetActive(false);

        // With lines hiding, CloseQuestsRoutine closes the panel after them.
        if(m_amountQuestsClosing == 0)
        {
            GetComponent<UIWiggler>().ReverseAndDeactivate();
        }
    }

    IEnumerator CloseQuestsRoutine()
    {
        yield return new WaitForSeconds(0.2f);
        GetComponent<UIWiggler>().ReverseAndDeactivate();
    }

    public void QuestLineDestroyed()
    {
        // Null entries are lines that were claimed or hid themselves.
        int count = 0;

        // this means it's being closed.
        if(m_currentQuests == null)
        {
            m_noQuestsText.SetActive(true);
			return;
        }

        for(int i = 0; i < m_currentQuests.Length; ++i)
        {
            if(m_currentQuests[i] == null)
            {
                ++count;
            }
        }

        // Example: of 3 lines, 2 claimed and 1 hidden as already claimed gives a count of 3, so
        // the empty text shows.
        if(count == m_currentQuests.Length)
        {
            m_noQuestsText.SetActive(true);
        }
    }

    #region private methods
    IEnumerator ShowQuests()
    {
        // Inactive lines are included because each one is revealed by activating it below.
        m_currentQuests = GetComponentsInChildren<QuestLine>(true);
        int activeQuests = 0;
        for (int i = 0; i < m_currentQuests.Length; ++i )
        {
            // GetState also applies daily resets and completion checks before the line is counted.
            if (m_currentQuests[i].GetState() == QuestLine.State.NEW
                || m_currentQuests[i].GetState() == QuestLine.State.IN_PROGRESS
                || m_currentQuests[i].GetState() == QuestLine.State.COMPLETED_NOT_SHOWN)
            {
                ++activeQuests;
            }
        }

        for (int i = 0; i < m_currentQuests.Length; ++i)
        {
            // Staggers each line's reveal by 0.3 s.
            yield return new WaitForSeconds(0.3f);

            m_currentQuests[i].gameObject.SetActive(true);
            // A line with nothing to show (a claimed quest) hides itself again and is no current quest.
            if (!m_currentQuests[i].gameObject.activeSelf)
            {
                m_currentQuests[i] = null;
            }
        }

        if (activeQuests == 0)
        {
			m_noQuestsText.SetActive(true);
        }
    }
    #endregion
}
