/*
 * Runs the team picker shown before a level starts. When LoadingManager reports the scene ready,
 * it either skips straight to level setup, or opens slots, pauses time through TimeManager and,
 * after an unscaled delay, sets the animator's Show flag. Adding and removing members only changes
 * a running cost and the slot images, while a slot unlock is paid for as soon as it is confirmed.
 * OnHideCompleted then hands the team to LevelManager, spends the team cost, sets lives and
 * destroys the object.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using System.Collections.Generic;

public class TeamSelectionMenuUI : MonoBehaviour
{
	/// <summary>
	/// Inspector pairing of an assist type with the sprite a slot shows for it; FindPossibleMember
	/// looks entries up by type.
	/// </summary>
	[System.Serializable]
	public class TeamMemberImage
	{
		public Sprite m_member;
		public t_AssistType m_type;
	}

	[SerializeField] private Animator m_animator;
	[SerializeField] private Transform m_slotsParent;
	[SerializeField] private Transform m_buttonsParent;
	[SerializeField] private LayerManager m_layerManager;
	[SerializeField] private Text m_costText;
	
	[SerializeField] private List<TeamMemberImage> m_possibleTeamMembers;
	[SerializeField] private Image m_confirmBuyingSlot;

	/// <summary>
	/// Set by Show and cleared by Update once the delay has passed, so the animator's Show flag is
	/// set once per Show.
	/// </summary>
	private bool m_shouldShow;
	private int m_currentNumberOfMembers;
	/// <summary>
	/// Candy the chosen members will cost; it is not spent until OnHideCompleted, but it is
	/// subtracted from the balance wherever affordability or the displayed amount is worked out.
	/// </summary>
	private int m_currentTeamCost;
	/// <summary>
	/// Price of the slot awaiting confirmation, stored by UnlockSlot and spent by
	/// ConfirmBuyingSlot.
	/// </summary>
	private int m_slotPrice;
	private float m_unscaledTimer;

	[SerializeField] private float m_delayBeforeShowing = 1f;

	private List<Collectible.TYPE> m_team;
	private List<TeamSlotUI> m_slots;
	private List<TeamButtonUI> m_buttons;
	private List<t_AssistType> m_lineup;	// needed for analytics, since m_team is only characters (ex: 'Brewski' will come as 'Browski')

	public int GetCurrentNumberOfMembers()
	{
		return m_currentNumberOfMembers;
	}

	public int GetCurrentTeamCost()
	{
		return m_currentTeamCost;
	}

	public static TeamSelectionMenuUI Instance
	{
		get;
		private set;
	}

	private void Awake()
	{
		// A second instance removes only this component and leaves the first as the Instance.
		if (Instance != null)
		{
			Destroy(this);
			return;
		}
		
		Instance = this;
		
		// Slots are gathered once, in hierarchy order, so slot indices line up with the
		// PlayerInfo.TeamSlots count used by UnlockSlots.
		m_slots = new List<TeamSlotUI>(m_slotsParent.GetComponentsInChildren<TeamSlotUI>());
		m_buttons = new List<TeamButtonUI>(m_buttonsParent.GetComponentsInChildren<TeamButtonUI>());

		m_lineup = new List<t_AssistType>();
		m_team = new List<Collectible.TYPE>();

		m_unscaledTimer = 0f;
		m_currentNumberOfMembers = 0;
		m_currentTeamCost = 0;
	}

	private  void OnEnable()
	{
		LoadingManager.SceneIsReady += SceneIsReady;
	}
	
	private  void OnDisable()
	{
		LoadingManager.SceneIsReady  -= SceneIsReady;
	}

	private void Update()
	{
		// Uses unscaled time because Show pauses the game; with the default delay of 1, a Show at
		// time 10.0 opens the menu on the first frame after 11.0.
		if( m_shouldShow && m_unscaledTimer + m_delayBeforeShowing < Time.unscaledTime )
		{
			m_animator.SetBool("Show", true);
			m_shouldShow = false;
		}
	}

	private void OnDestroy()
	{
		// Releases the pause taken in Show on whichever path destroys the object.
		TimeManager.Instance.UnPause(this, TimeManager.PauseMode.INSTANT);
	}

	private void LevelFinalSetup()
	{
		// Lives are taken from LivesSystem only once the player has completed enough stages, and
		// the level then uses the count RemoveLives returns; before that it starts with the full
		// MAX_LIVES_PER_LEVEL.
		int lives = LivesSystem.MAX_LIVES_PER_LEVEL;

		if( UserManager.PlayerInfo.CompletedStages >= LivesSystem.Instance.CompletedStagesUntilActivation )
			lives = LivesSystem.Instance.RemoveLives(LivesSystem.MAX_LIVES_PER_LEVEL);

		LevelManager.Instance.Lives = lives;
		
		UnityAnalyticsCustomEvents.StartLevel();
	}
	
	private void SceneIsReady() 
	{
		// Skips the picker and starts the level with an empty team when Smudge is locked or the level
		// never drops power-ups.
		if( UserManager.PlayerInfo.Characters.Smudge == (int)t_CharacterStatus.LOCKED || 
		LevelManager.Instance.CurrentLevel().GetBrickInfo().avgPowerUpDropRate == 0 )
		{
			m_team.Clear ();

			// The skip path ends like OnHideCompleted but spends no candy and leaves
			// LevelManager.Team unset.
			m_layerManager.LoadLayers();
			LevelFinalSetup();
			Destroy(gameObject);
			return;
		}

		UpdateCostText();

		UnlockSlots();
		Show();
	}

	private TeamMemberImage FindPossibleMember(t_AssistType inType)
	{
		foreach(TeamMemberImage image in m_possibleTeamMembers)
			if( image.m_type == inType )
				return image;

		return null;
	}

	private void UnlockSlots()
	{
		// i carries over between the loops: the first TeamSlots slots lose their padlock, and
		// every later slot gets one and is emptied. With TeamSlots 2 and four slots, slots 0 and 1
		// are open and 2 and 3 locked.
		int i = 0;
		for(; i < UserManager.PlayerInfo.TeamSlots; i++)
			m_slots[i].Padlock.gameObject.SetActive(false);

		for(; i < m_slots.Count; i++)
		{
			m_slots[i].Padlock.gameObject.SetActive(true);
			m_slots[i].Clear();
		}
	}

	private void UpdateTeam()
	{
		for(int i = 0; i < m_currentNumberOfMembers; i++)
			m_slots[i].TeamMember.enabled = true;
	}

	private void Show()
	{
		m_unscaledTimer = Time.unscaledTime;
		m_shouldShow = true;

		TimeManager.Instance.Pause(this);
	}

	private void Hide()
	{
		m_animator.SetBool("Show", false);
	}

	public void CancelBuyingSlot()
	{
		// Cancelling forgets the pending price and logs a failed soft purchase for the next slot
		// number.
		m_slotPrice = 0;

		UnityAnalyticsCustomEvents.SoftPurchaseFailed("unlockSlot_"+UserManager.PlayerInfo.TeamSlots, "USER_CANCELLED");

		m_confirmBuyingSlot.gameObject.SetActive(false);
	}

	public void ConfirmBuyingSlot()
	{
		// The slot is paid at once, unlike team members; UnlockSlots and UpdateCostText then
		// redraw the padlocks and the remaining balance.
		CandyManager.Instance.SpendCandyAmount(m_slotPrice);
		UserManager.PlayerInfo.TeamSlots++;
		UserManager.Save();
		UnlockSlots();

		UpdateCostText();

		m_confirmBuyingSlot.gameObject.SetActive(false);
	}

	public void UnlockSlot(int inPrice)		// called from TeamSlotUI
	{
		UnityAnalyticsCustomEvents.PurchaseAttempt(UnityEngine.Analytics.Experimental.StoreType.Soft, "unlockSlot_"+UserManager.PlayerInfo.TeamSlots, "unlockSlot_"+UserManager.PlayerInfo.TeamSlots);

		// Affordability counts candy already committed to chosen members: with 1000 candy, 300
		// committed and a price of 800, 700 is below 800, so the buy-candy popup opens.
		if( UserManager.PlayerInfo.Candy-m_currentTeamCost >= inPrice )
		{
			m_slotPrice = inPrice;
			m_confirmBuyingSlot.gameObject.SetActive(true);
		}
		else
		{
			UnityAnalyticsCustomEvents.SoftPurchaseFailed("unlockSlot_"+UserManager.PlayerInfo.TeamSlots, "OUT_OF_CANDY");
			PopupCanvasManager.Instance.ShowBuyCandyPopup();
		}
	}

	public void OnHideCompleted()
	{
		m_layerManager.LoadLayers();
		TimeManager.Instance.UnPause(this, TimeManager.PauseMode.INSTANT);
		// Passes a new list so LevelManager does not hold this object's list.
		LevelManager.Instance.Team = new List<Collectible.TYPE>(m_team);

		// Candy is spent and the lineup reported only when the chosen members cost something.
		if( m_currentTeamCost > 0 )
		{
			CandyManager.Instance.SpendCandyAmount(m_currentTeamCost);

			UnityAnalyticsCustomEvents.TeamLineup(LevelManager.Instance.CurrentStage + " " + LevelManager.Instance.CurrentLevel().LevelAssetName, m_lineup);
		}

		LevelFinalSetup();

		Destroy(gameObject);
	}

	public bool AddTeamMember(t_AssistType inType)
	{
		// The team is full when the member count equals the unlocked slot count.
		if( m_currentNumberOfMembers == UserManager.PlayerInfo.TeamSlots )
			return false;
			
		// The new member's cost is added to what is already committed before comparing with the
		// balance: 500 committed plus 400 against 800 candy is refused.
		if( m_currentTeamCost + CollectibleManager.TeamMemberCost[(int)UserManager.PlayerInfo.Characters.ToCollectibleType(inType)] > UserManager.PlayerInfo.Candy )
		{
			PopupCanvasManager.Instance.ShowBuyCandyPopup();
			return false;
		}

		m_currentTeamCost += CollectibleManager.TeamMemberCost[(int)UserManager.PlayerInfo.Characters.ToCollectibleType(inType)];

		// Fills the first slot whose member image is disabled; removal keeps members packed at the
		// front, so this is normally slot m_currentNumberOfMembers.
		for(int i = 0; i < m_slots.Count; i++)
		{
			TeamSlotUI slot = m_slots[i];
			if( slot.TeamMember.enabled )
				continue;

			slot.SetType(inType, FindPossibleMember(inType).m_member);
			m_team.Add(UserManager.PlayerInfo.Characters.ToCollectibleType(inType));
			
			m_currentNumberOfMembers++;
			break;
		}
		
		UpdateCostText();
		m_lineup.Add(inType);
		return true;
	}

	public void RemoveTeamMember(t_AssistType inType)
	{
		// The count is lowered first so it indexes the last occupied slot. Members after the
		// removed one shift left one place and that last slot is cleared: removing B from A, B, C
		// copies C into slot 1 and clears slot 2.
		m_currentNumberOfMembers--;
		int foundIndex = m_slots.FindIndex(s => s.Type == inType);

		for(int i = foundIndex; i < m_currentNumberOfMembers; i++)
		{
			t_AssistType type = m_slots[i+1].Type;
			m_slots[i].SetType(type, FindPossibleMember(type).m_member);
		}
		m_slots[m_currentNumberOfMembers].Clear();

		// Takes the member's cost back out of the running total and drops one matching entry from
		// m_team and m_lineup.
		m_currentTeamCost -= CollectibleManager.TeamMemberCost[(int)UserManager.PlayerInfo.Characters.ToCollectibleType(inType)];
		m_team.Remove(UserManager.PlayerInfo.Characters.ToCollectibleType(inType));

		UpdateCostText();

		m_lineup.Remove(inType);
	}

	private void UpdateCostText()
	{
		// Shows the balance left after the chosen team's cost, not the raw candy amount.
		m_costText.text = string.Empty+(UserManager.PlayerInfo.Candy-m_currentTeamCost);
	}

	public void AcceptTeam() // Called from the TeamSelection button
	{
		// Only starts hiding; spending and level setup are done in OnHideCompleted.
		Hide();
	}
}
