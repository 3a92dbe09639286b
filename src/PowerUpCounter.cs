/*
 * Shows a power-up count once at start. It is either the maximum, three levels per listed assist
 * type, or the sum of the player's current levels for those types, each cast to int.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class PowerUpCounter : MonoBehaviour 
{
    [SerializeField] t_AssistType[] m_assists;

    [SerializeField] bool m_useTotal;

    Text m_text;

    #region MonoBehaviour
    void Awake () 
	{
        m_text = GetComponent<Text>();
	}

    void Start()
    {
        if(m_useTotal)
        {
            // For example, four listed assist types show 12.
            int count = m_assists.Length * 3;
            m_text.text = count.ToString();
        }
        else
        {
            int count = 0;

            foreach(t_AssistType type in m_assists)
            {
                t_AssistLevel level = UserManager.PlayerInfo.Assists.get(type);
                count += (int)level;
            }

            m_text.text = count.ToString();
        }
    }
    #endregion
}
