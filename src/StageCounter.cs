/*
 * Shows a stage count from the player data once at start. m_useBonus chooses regular or bonus
 * stages, and m_useTotal chooses the total or the completed count.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class StageCounter : MonoBehaviour 
{
    [SerializeField] bool m_useTotal;
    [SerializeField] bool m_useBonus;

    Text m_text;

    #region MonoBehaviour
    void Awake () 
	{
        m_text = GetComponent<Text>();
	}

    void Start()
    {
        if(m_useBonus)
        {
            SetText(UserManager.PlayerInfo.CompletedBonusStages, UserManager.PlayerInfo.BonusStages);
        }
        else
        {
            SetText(UserManager.PlayerInfo.CompletedStages, UserManager.PlayerInfo.Stages);
        }
    }

    #endregion

    private void SetText(int completed, int total)
    {
        // For example, with both flags set it shows BonusStages.
        if(m_useTotal)
        {
            m_text.text = total.ToString();
        }
        else
        {
            m_text.text = completed.ToString();
        }
    }
}
