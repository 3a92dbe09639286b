/*
 * Shows a star count from the player data once at start: TotalStars when m_countTotalStars is set,
 * otherwise OverallStarsCollected. The text is not refreshed afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class StarCounter : MonoBehaviour 
{
    [SerializeField] bool m_countTotalStars;

    Text m_myText;

    #region MonoBehaviour
    void Awake () 
	{
        m_myText = GetComponent<Text>();
	}

    void Start()
    {
        if(m_countTotalStars)
        {
            m_myText.text = UserManager.PlayerInfo.TotalStars.ToString();
        }
        else
        {
            m_myText.text = UserManager.PlayerInfo.OverallStarsCollected.ToString();
        }
    }

	void Update () 
	{
	}
    #endregion
}
