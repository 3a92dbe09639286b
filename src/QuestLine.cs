/*
 * Base UI line for one quest, with its state saved in PlayerPrefs under QuestKey. A NEW line
 * becomes IN_PROGRESS once its grow animation ends. A line moves to COMPLETED_NOT_SHOWN when its
 * condition pref matches ExpectedResult or when FinishedQuest is called. It then shows a claim
 * button. Claiming asks QuestManager to pay the reward, saves COMPLETED and plays the explode
 * animation. Daily quests go back to NEW once a new day begins after the stored start date.
 */
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(UIWiggler))]
public class QuestLine : MonoBehaviour
{
	public enum State
	{
		INVALID = -1,
		NEW,
		IN_PROGRESS,
		COMPLETED_NOT_SHOWN,
		COMPLETED,
	}

	[SerializeField]
	private RectTransform m_candySprite;
	public RectTransform CandySprite
	{
		get
		{
			return m_candySprite;
		}
	}

	[SerializeField]
	private Button m_claimButton;

	[SerializeField]
	private Text m_reward;

	[SerializeField]
	private QuestInfo m_quest;
	public QuestInfo Quest
	{
		get
		{
			return m_quest;
		}
	}

	private string m_questKey = string.Empty;
	protected string QuestKey
	{
		get
		{
			if (string.IsNullOrEmpty(m_questKey))
			{
				// The key is built once and cached, because ConditionPrefsKey concatenates strings
				// on each call.
				m_questKey = m_quest.ConditionPrefsKey + "_QUEST";
			}
			return m_questKey;
		}
	}

	private string QuestDailyKey
	{
		get
		{
			return ("player_info_" + m_quest.ConditionPrefsKey + "_QUEST_DAY");
		}
	}
	protected State m_state;

	private UIWiggler m_wiggler;

	private Animator m_animator;

	#region unity methods
	protected void Awake()
	{
		// Enum.Parse throws if the stored string is not a State name. A missing key reads as NEW.
		m_state = (State)State.Parse(typeof(State), PlayerPrefs.GetString(QuestKey, (State.NEW).ToString()));
		m_animator = GetComponent<Animator>();
		m_wiggler = GetComponent<UIWiggler>();
	}

	protected void OnEnable()
	{
		// The saved state is reloaded first, so a daily quest from an earlier day starts over as
		// NEW.
		ValidateDailyQuest();

		m_reward.text = m_quest.CandyReward.ToString();

		switch (m_state)
		{
			case State.NEW:
				if (Quest.Daily)
				{
					// Stamps the day the daily quest was handed out. ValidateDailyQuest compares
					// later days against this stamp.
					PlayerPrefs.SetString(QuestDailyKey, System.DateTime.Now.ToString());
				}
				CheckQuestState(State.NEW);
				break;
			case State.IN_PROGRESS:
				CheckQuestState(State.IN_PROGRESS);
				break;
			case State.COMPLETED: // no break
			case State.INVALID:
				// Claimed and invalid lines hide themselves before subscribing to the wiggler.
				// QuestManager.ShowQuests relies on this to detect claimed quests.
				// COMPLETED_NOT_SHOWN falls through to the subscription, so the claim button
				// appears after the grow animation.
				gameObject.SetActive(false);
				return;
		}

		m_wiggler.FinishedGrowing += OnShowComplete;
	}

	protected void Start()
	{

	}

	protected void OnDisable()
	{
		m_wiggler.FinishedGrowing -= OnShowComplete;
	}

	protected void OnDestroy()
	{
		// Lets the manager check whether every current quest is gone.
		QuestManager.Instance.QuestLineDestroyed();
	}
	#endregion

	public void FinishedQuest()
	{
		m_state = State.COMPLETED_NOT_SHOWN;
		PlayerPrefs.SetString(QuestKey, m_state.ToString());

		PrepareToClaimReward();
	}

	public State GetState()
	{
		// Callers get the saved state with the daily reset applied. Only IN_PROGRESS lines
		// re-check completion, which may move them to COMPLETED_NOT_SHOWN.
		ValidateDailyQuest();

		if (m_state == State.IN_PROGRESS)
		{
			CheckForCompletion();
		}

		return m_state;
	}

	protected virtual void CheckForCompletion() { }

	// used right before contacting quest manager for return type
	private State GetQuestSavedState()
	{
		return (State)State.Parse(typeof(State), PlayerPrefs.GetString(QuestKey, (State.NEW).ToString()));
	}

	private void ValidateDailyQuest()
	{
		m_state = GetQuestSavedState();
		if (Quest.Daily)
		{
			// A missing stamp parses as DateTime.MinValue, so the elapsed time is large and the
			// quest resets.
			System.DateTime questDay = System.DateTime.Parse(PlayerPrefs.GetString(QuestDailyKey, System.DateTime.MinValue.ToString()));
			System.TimeSpan elapsed = System.DateTime.Now - questDay;
			// if a new day has started since the quest was given
			if (elapsed.Days > 0 || (questDay.Day != System.DateTime.Now.Day && elapsed.Ticks > 0))
			{
				PlayerPrefs.SetString(QuestKey, State.NEW.ToString());
				m_state = State.NEW;
			}
		}
	}

	private void CheckQuestState(State inStartingState)
	{
		string currentQuestState = string.Empty;
		// A missing INT or FLOAT pref reads as 0, so it gives "0" rather than an empty string. Any
		// other KeyType leaves the string empty, and the quest never matches.
		switch (m_quest.KeyType)
		{
			case PrefsKeyType.INT:
				currentQuestState = PlayerPrefs.GetInt(m_quest.ConditionPrefsKey).ToString();
				break;
			case PrefsKeyType.FLOAT:
				currentQuestState = PlayerPrefs.GetFloat(m_quest.ConditionPrefsKey).ToString();
				break;
			case PrefsKeyType.STRING:
				currentQuestState = PlayerPrefs.GetString(m_quest.ConditionPrefsKey);
				break;
		}
		if (!string.IsNullOrEmpty(currentQuestState) && currentQuestState == m_quest.ExpectedResult && m_state != State.COMPLETED_NOT_SHOWN)
		{
			m_state = State.COMPLETED_NOT_SHOWN;
			PlayerPrefs.SetString(QuestKey, m_state.ToString());
			PlayerPrefs.Save();
		}
		else
		{
			// Without a match the line keeps the NEW or IN_PROGRESS state it was enabled with.
			m_state = inStartingState;
		}
	}

	private void OnShowComplete()
	{
		// set state to in progress after anim plays
		// (this is done here to avoid any clutter when flicking the menu back and forth)
		switch (m_state)
		{
			case State.NEW:
				PlayerPrefs.SetString(QuestKey, State.IN_PROGRESS.ToString());
				PlayerPrefs.Save();
				break;
			// and quest is finished
			case State.COMPLETED_NOT_SHOWN:
				PrepareToClaimReward();
				break;
		}

		m_animator.enabled = false;
	}

	protected virtual void PrepareToClaimReward()
	{
		m_claimButton.gameObject.SetActive(true);
		// Clearing the listeners first keeps repeated calls from stacking claim handlers on the
		// button.
		m_claimButton.onClick.RemoveAllListeners();
		m_claimButton.onClick.AddListener(() =>
		{
			m_animator.enabled = true;
			StartCoroutine(ClaimCoroutine());
		});
	}

	IEnumerator ClaimCoroutine()
	{
		// give time for button to start animating
		yield return null;
		AudioManager.Instance.PlayButtonSFX(ButtonSFX.QUEST_CLAIM, 1f);

		// The manager starts the candy fly animation and adds the reward. The state is saved as
		// COMPLETED right after, so the quest cannot be claimed twice.
		QuestManager.Instance.ClaimReward(this);
		m_animator.SetTrigger("explode");
		m_claimButton.gameObject.SetActive(false);

		PlayerPrefs.SetString(QuestKey, QuestLine.State.COMPLETED.ToString());

		// Subclasses delete their extra keys here before the final Save.
		CleanUpAfterClaim();

		PlayerPrefs.Save();
	}

	private void OnExplodeEnd()
	{
		// Destroying the line triggers OnDestroy, which reports to QuestManager.
		Destroy(gameObject);
	}

	protected virtual void CleanUpAfterClaim()
	{
		PlayerPrefs.Save();
	}

	public void Hide()
	{
		// The check skips lines whose wiggler has already been destroyed.
		if (m_wiggler)
		{
			m_wiggler.ReverseAndDeactivate();
		}
	}
}
