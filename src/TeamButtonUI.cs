/*
 * Drives one assist character's button on the team selection screen. Start fills the cost from the
 * member's collectible type and sets the look and click action from the player's character status.
 * An unlocked member, or one in tutorial, toggles on and off the team through TeamSelectionMenuUI.
 * A locked member is tinted, shows a padlock, and opens a purchase popup instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamButtonUI : MonoBehaviour {

    [SerializeField]
    Image m_padlock;
    [SerializeField]
    Image m_check;
    [SerializeField]
    GameObject m_price;
    [SerializeField]
    Color m_lockedColor;
    [SerializeField]
    Image m_memberImage;
    [SerializeField]
    t_AssistType m_memberType;
    [SerializeField]
    Text m_cost;
    /// <summary>
    /// Whether this button's member is currently on the team. It starts false, so each button
    /// begins unselected.
    /// </summary>
    bool m_wasAdded = false;

    public t_AssistType MemberType
    {
        get{ return m_memberType; }
    }

    public Text Cost 
    {
        get { return m_cost; }
    }

	// Use this for initialization
	void Start () {

        // The cost table is indexed by the collectible type that matches this assist type.
        m_cost.text = CollectibleManager.TeamMemberCost[(int)UserManager.PlayerInfo.Characters.ToCollectibleType(m_memberType)].ToString();
        m_memberImage.gameObject.SetActive(true);

        t_CharacterStatus l_status = UserManager.PlayerInfo.Characters.getAssistCharacterStatus(m_memberType);
        if(l_status == t_CharacterStatus.UNLOCKED || l_status == t_CharacterStatus.TUTORIAL_ON)
        {
            m_padlock.gameObject.SetActive(false);
            m_price.SetActive(true);
            Button l_button = m_memberImage.GetComponent<Button>();
            // Clearing listeners first leaves exactly one click handler, whichever branch runs.
            l_button.onClick.RemoveAllListeners();
            l_button.onClick.AddListener(AddOrRemoveOnTeam);
        }
        else
        {
            m_price.SetActive(false);
            m_padlock.gameObject.SetActive(true);
            m_memberImage.color = m_lockedColor;
            Button l_button = m_memberImage.GetComponent<Button>();
            l_button.onClick.RemoveAllListeners();
            l_button.onClick.AddListener(() => { 
                // Member types other than the three below leave the key null when it is passed to
                // the popup.
                string l_reasonKey = null; 
                switch(m_memberType)
                {
                    case t_AssistType.Fluffy:
                        l_reasonKey = "Buy_Unlock_Fluffly";
                        break;

                    case t_AssistType.Jeremiah:
                        l_reasonKey = "Buy_Unlock_Jeremiah";
                        break;

                    case t_AssistType.Maggy:
                        l_reasonKey = "Buy_Unlock_Maggy";
                        break;
                }

                PopupCanvasManager.Instance.ShowBuyAssistPopup(l_reasonKey); }
            );
        }
	}

    /// <summary>
    /// Removal always goes through, while adding needs TeamSelectionMenuUI to accept the member. A
    /// refused add leaves the check hidden and m_wasAdded false.
    /// </summary>
    public void AddOrRemoveOnTeam()
    {
        if(m_wasAdded)
        {
            TeamSelectionMenuUI.Instance.RemoveTeamMember(m_memberType);
            m_check.gameObject.SetActive(false);
            m_wasAdded = false;

            AudioManager.Instance.PlayButtonSFX(ButtonSFX.GENERIC_REMOVE_FROM_TEAM); 
        }
        else if(TeamSelectionMenuUI.Instance.AddTeamMember(m_memberType))
        {
            m_wasAdded = true;
            m_check.gameObject.SetActive(true);

            AudioManager.Instance.PlayButtonSFX(ButtonSFX.GENERIC_ADD_TO_TEAM);
        }
    }
}
