/*
 * Shows a badge image when any quest line, active or not, is NEW or COMPLETED_NOT_SHOWN. It is
 * checked once at Start. QuestManager hides the badge by calling ShowingQuests when the panel
 * opens.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class QuestNotification : MonoBehaviour
{
    [SerializeField]
    private GameObject m_questLinesParent;

    private QuestLine[] m_questLines;

    private void Awake()
    {
        m_questLines = m_questLinesParent.GetComponentsInChildren<QuestLine>(true);
    }

    private void Start()
    {
        bool shouldBeActive = false;
        for (int i = 0; i < m_questLines.Length; ++i)
        {
            QuestLine.State questState = m_questLines[i].GetState();

            // IN_PROGRESS quests do not light the badge, because nothing new has happened to them
            // yet.
            if (questState == QuestLine.State.COMPLETED_NOT_SHOWN || questState == QuestLine.State.NEW )
            {
                shouldBeActive = true;
                break;
            }
        }

        GetComponent<Image>().enabled = shouldBeActive;
    }

    public void ShowingQuests()
    {
        GetComponent<Image>().enabled = false;
    }
}
