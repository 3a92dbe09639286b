/*
 * Sets up the level map. It applies the ad-free layout, totals stars and normal/bonus level counts
 * into UserManager.PlayerInfo, and shows the end-game panel once, when every created normal level
 * is complete. It also opens the candy or assist store in two cases. After a store button click,
 * it presses the menu blocker and waits half a second. One second after Start, it does so if
 * GoToStoreButton reports a pending request. It also forwards requests to the lives offer popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LevelMenuMapUI: MonoBehaviour
{
	[SerializeField] private RectTransform m_mapRectTransform;
	[SerializeField] private RectTransform m_levelsParent;
	[SerializeField] private GameObject m_endGamelPanel;
	[SerializeField] private Button m_candyStoreButton;
	[SerializeField] private Button m_assistStoreButton;
	[SerializeField] private Button m_menuBlocker;
	[SerializeField] private LifeBuyerUI m_livesOfferPopup;
	[SerializeField] private float m_bgMusicFade = 0.2f;

	private void OnEnable()
	{
		// Subscribed only while enabled, so a purchase made while the map is active changes the
		// layout at once.
		CandyManager.OnRemoveAdsPurchase += OnRemoveAdsPurchase;
		GoToStoreButton.OnGoToStoreButtonClicked += OnGoToStoreButtonClicked;
	}

	private void OnDisable()
	{
		CandyManager.OnRemoveAdsPurchase -= OnRemoveAdsPurchase;
		GoToStoreButton.OnGoToStoreButtonClicked -= OnGoToStoreButtonClicked;
	}

	private void Start()
	{
		StartCoroutine(ShouldOpenStore());

		if (UserManager.PlayerInfo.RemovedAds)
		{
			RemoveAds();
		}

		// Map elements are keyed by level id, and Dictionary.Add throws if two elements share an
		// id.
		MapLevelElementUI[] mles = m_levelsParent.GetComponentsInChildren<MapLevelElementUI>();
		Dictionary<int, MapLevelElementUI> elementsById = new Dictionary<int, MapLevelElementUI>();
		
		int createdLevel = 0; 
		int completedLevels = 0; 
		int createdLevelBonus = 0; 
		int completedLevelsBonus = 0;

		foreach (MapLevelElementUI mapLevelElementUI in mles)
		{
			elementsById.Add(mapLevelElementUI.Level.id, mapLevelElementUI);
		}

		int stars = 0;
		// Each map element counts as three possible stars, so 20 elements give 60.
		int max = mles.Length * 3;
		for (int i = 0; i < UserManager.WorldInfo.Levels.Length; i++)
		{
			// Entries with id 0 are skipped. Stars count even without a matching map element, but
			// the created and completed counts need one.
			if (UserManager.WorldInfo.Levels[i].ID != 0)
			{
				stars += UserManager.WorldInfo.Levels[i].TotalStarsCollected;

				if (elementsById.ContainsKey(UserManager.WorldInfo.Levels[i].ID))
				{			
					if (elementsById[UserManager.WorldInfo.Levels[i].ID].LevelType == MapLevelElementUI.Type.NORMAL)
					{
						createdLevel++;
					} 
					else
					{
						createdLevelBonus++;
					}
				
					if (UserManager.WorldInfo.Levels[i].Status == (int)t_LevelStatus.COMPLETED)
					{
						if (elementsById[UserManager.WorldInfo.Levels[i].ID].LevelType == MapLevelElementUI.Type.NORMAL)
						{
							completedLevels++;
						}
						else
						{
							completedLevelsBonus++;
						}
					}
				}
			}
		}

		UserManager.PlayerInfo.OverallStarsCollected = stars;
		UserManager.PlayerInfo.TotalStars = max;
		UserManager.PlayerInfo.Stages = createdLevel;
		UserManager.PlayerInfo.BonusStages = createdLevelBonus;
		UserManager.PlayerInfo.CompletedBonusStages = completedLevelsBonus;
		UserManager.PlayerInfo.CompletedStages = completedLevels;

		// Needs at least one star, every created normal level completed (bonus levels are ignored)
		// and the panel not shown before. The flag is saved at once, so the panel appears only
		// once.
		if (stars > 0 && createdLevel == completedLevels && !UserManager.PlayerInfo.EndGamePanelWasShown)
		{
			m_endGamelPanel.SetActive(true);
			AudioManager.Instance.ChangeBgMusicVolume(m_bgMusicFade);
			UserManager.PlayerInfo.EndGamePanelWasShown = true;
			UserManager.Save();
		}
	}
	

	private void OnGoToStoreButtonClicked(GoToStoreButton.Type type)
	{
		// The blocker's click runs first, and the store button is pressed half a second later by
		// the coroutine.
		m_menuBlocker.onClick.Invoke();
		StartCoroutine(ShowStoreMenu(type));
	}

	private IEnumerator ShowStoreMenu(GoToStoreButton.Type type)
	{
		yield return new WaitForSeconds(0.5f);
		
		if (type == GoToStoreButton.Type.ASSIST_STORE)
		{
			m_assistStoreButton.onClick.Invoke();
		}
		else
		{
			m_candyStoreButton.onClick.Invoke();
		}
	}

	private IEnumerator ShouldOpenStore()
	{
		yield return new WaitForSeconds(1f);
		GoToStoreButton.Type outType;
		if (GoToStoreButton.ShouldOpenStore(out outType))
		{
			// Needs a Pulley in the scene; its state is toggled before the store button is
			// pressed.
			Pulley pulley = FindObjectOfType<Pulley>();
			pulley.ChangeState();

			if (outType == GoToStoreButton.Type.ASSIST_STORE)
			{
				m_assistStoreButton.onClick.Invoke();
			}
			else
			{
				m_candyStoreButton.onClick.Invoke();
			}
		}
	}

	private void OnRemoveAdsPurchase()
	{
		RemoveAds();
	}

	private void RemoveAds()
	{
		Vector2 anchorMin = m_mapRectTransform.anchorMin;
		// Moves the map's bottom anchor to a fixed fraction and zeroes sizeDelta, so the map fills
		// its anchors.
		anchorMin.y = 0.02760234f;
		m_mapRectTransform.anchorMin = anchorMin;
		m_mapRectTransform.sizeDelta = Vector2.zero;
	}

	public void HideEndGamePanel()
	{
		// Counterpart to the m_bgMusicFade call in Start. The volume used is ChangeBgMusicVolume's
		// default.
		AudioManager.Instance.ChangeBgMusicVolume();
	}
	
	public void ShowLivesOffer()
	{
		m_livesOfferPopup.ShowOffer();
	}
	
}
