/*
 * Shows one tutorial panel at a time over a blocking overlay. It pauses the game through
 * TimeManager and keeps the OK button locked until the panel's minimum time has passed in unscaled
 * time. ShowTutorial picks the panel by Type, and HideTutorial either chains into the panel's
 * NextTutorial or closes everything and unpauses. m_linkedTutorial spans a chain, so the game is
 * paused once at its start and unpaused once at its end. Only the first instance is kept.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialManagerUI : MonoBehaviour {
    
    public enum Type {
        NONE, HOLD, KICK_OFF, MAGGY, JEREMIAH, SMUDGE, FLUFFY, NICKNOPE, STORE, COLLECTIBLE, EXPLOSIVE, REQUIRED
    }

    [System.Serializable]
    private class Tutorial {
        /// <summary>
        /// Unity does not serialize this auto-property, so Awake assigns it; HideTutorial reads it
        /// only to spot KICK_OFF.
        /// </summary>
        public Type TutorialType { get; set; }

        [SerializeField] private GameObject m_tutorial;
        public GameObject TutorialGameObject { get { return m_tutorial; } }
        

        [SerializeField] private float m_minTutorialTime = 2.5f;
        public float MinTutorialTime { get { return m_minTutorialTime; } }

        [SerializeField] private Type m_nextTutorial;
        public Type NextTutorial { get { return m_nextTutorial; } }
    }

    [SerializeField] private Tutorial m_MagaliTutorial;
    [SerializeField] private Tutorial m_SmudgeTutorial;
    [SerializeField] private Tutorial m_NickTutorial;
    [SerializeField] private Tutorial m_FluffyTutorial;
    [SerializeField] private Tutorial m_JimmyTutorial;
    [SerializeField] private Tutorial m_kickoffTutorial;
    [SerializeField] private Tutorial m_JeremiahTutorial;
    [SerializeField] private Tutorial m_StoreTutorial;
    [SerializeField] private Tutorial m_collectibleTutorial;
    [SerializeField] private Tutorial m_explosiveBrickTutorial;
    [SerializeField] private Tutorial m_requiredBrickTutorial;
    
    [SerializeField] private Button m_buttonOK;
    [SerializeField] private Image m_overlay;

    [SerializeField] private Animator m_animator;

    private bool _debugGui;

    private bool m_linkedTutorial;

    private float m_timeShown;

    public static TutorialManagerUI Instance {
        get;
        private set;
    }

    private Tutorial m_activeTutorial;

    // -----------------------------------------------
    // MonoBehaviour Methods
    // -----------------------------------------------

    void Awake () {
        // A second instance destroys its whole GameObject and returns before any setup, so
        // Instance stays on the first one.
        if (Instance != null) {
            Destroy(gameObject);
            return;
        } else {
            Instance = this;
        }

        m_MagaliTutorial.TutorialType = Type.MAGGY;
        m_SmudgeTutorial.TutorialType = Type.SMUDGE;
        m_NickTutorial.TutorialType = Type.NICKNOPE;
        m_FluffyTutorial.TutorialType = Type.FLUFFY;
        // The HOLD tutorial is the Jimmy panel.
        m_JimmyTutorial.TutorialType = Type.HOLD;
        m_JeremiahTutorial.TutorialType = Type.JEREMIAH;
		m_StoreTutorial.TutorialType = Type.STORE;
        m_collectibleTutorial.TutorialType = Type.COLLECTIBLE;
        m_explosiveBrickTutorial.TutorialType = Type.REQUIRED;
        m_requiredBrickTutorial.TutorialType = Type.EXPLOSIVE;
        m_kickoffTutorial.TutorialType = Type.KICK_OFF;
    }

    void Start () {
        m_linkedTutorial = false;
    }
	
	void Update () {
	    // Counts up only while a tutorial is shown and its button is still locked;
	    // unscaledDeltaTime keeps counting while Time.timeScale is zero. The check runs before the
	    // add, so with MinTutorialTime 2.5 the button unlocks on the frame after the total reaches
	    // 2.5 seconds.
	    if (m_activeTutorial != null && !m_buttonOK.interactable) {
            if (m_timeShown >= m_activeTutorial.MinTutorialTime) {
                m_buttonOK.interactable = true;
            } else {
                m_timeShown += Time.unscaledDeltaTime;
            }
        }
	}

    // -----------------------------------------------
    // Public Methods
    // -----------------------------------------------

    public void ShowTutorial(Type inTutorial) {

        // Type.NONE matches no case and leaves m_activeTutorial as it was, so Show runs again only
        // if a tutorial is already active.
        switch (inTutorial) {
            case Type.NICKNOPE:
                m_activeTutorial = m_NickTutorial;
                
                // Character tutorials also mark the matching team member as unlocked in
                // CollectibleManager.
                CollectibleManager.Instance.SetTeamMemberAvailability(Collectible.TYPE.NICKNOPE, t_CharacterStatus.UNLOCKED);
                
                break;
            case Type.HOLD:
                m_activeTutorial = m_JimmyTutorial;
                
                CollectibleManager.Instance.SetTeamMemberAvailability(Collectible.TYPE.JIMMY, t_CharacterStatus.UNLOCKED);
                
                break;
            case Type.KICK_OFF:
                m_activeTutorial = m_kickoffTutorial;
                break;
            case Type.SMUDGE:
                m_activeTutorial = m_SmudgeTutorial;
                
                CollectibleManager.Instance.SetTeamMemberAvailability(Collectible.TYPE.SMUDGE, t_CharacterStatus.UNLOCKED);
                break;

            case Type.MAGGY:
                m_activeTutorial = m_MagaliTutorial;
                
                CollectibleManager.Instance.SetTeamMemberAvailability(Collectible.TYPE.MAGGY, t_CharacterStatus.UNLOCKED);
                break;
            case Type.JEREMIAH:
                m_activeTutorial = m_JeremiahTutorial;
                
                CollectibleManager.Instance.SetTeamMemberAvailability(Collectible.TYPE.JEREMIAH, t_CharacterStatus.UNLOCKED);
                break;
            case Type.FLUFFY:
                m_activeTutorial = m_FluffyTutorial;

                CollectibleManager.Instance.SetTeamMemberAvailability(Collectible.TYPE.FLUFFY, t_CharacterStatus.UNLOCKED);
                break;
            case Type.STORE:
                m_activeTutorial = m_StoreTutorial;
                break;
            case Type.COLLECTIBLE:
                m_activeTutorial = m_collectibleTutorial;
                break;
            case Type.EXPLOSIVE:
                m_activeTutorial = m_explosiveBrickTutorial;
                break;
            case Type.REQUIRED:
                m_activeTutorial = m_requiredBrickTutorial;
                break;
        }

        if (m_activeTutorial != null) {
            Show ();
        }
    }

    /// <summary>
    /// Every show restarts the timer, makes the overlay catch clicks and relocks the OK button.
    /// </summary>
    private void Show() {
        m_timeShown = 0;

        m_overlay.raycastTarget = true;

        m_buttonOK.gameObject.SetActive(true);
        m_buttonOK.interactable = false;
        m_activeTutorial.TutorialGameObject.SetActive(true);

        // Panels reached through a chain skip pausing, because the first panel already paused with
        // this object as owner.
        if (!m_linkedTutorial) {
            TimeManager.Instance.Pause(this);
        }

        m_animator.enabled = true;
        m_animator.SetBool("Show", true);
    }

    public void HideTutorial() {
        if (m_activeTutorial != null) {
            // Finishing the kick-off tutorial sets the completion flag on PlayerInfo, without
            // saving here.
            if (m_activeTutorial.TutorialType == Type.KICK_OFF) {
                UserManager.PlayerInfo.CompletedKickoffTutorial = true;
            }

            m_activeTutorial.TutorialGameObject.SetActive(false);
            m_overlay.raycastTarget = false;

            // Chaining keeps the animator shown and the game paused; m_linkedTutorial stops the
            // next Show from pausing a second time.
            if (m_activeTutorial.NextTutorial != Type.NONE) {
                m_linkedTutorial = true;
                ShowTutorial(m_activeTutorial.NextTutorial);

            } else {
                m_activeTutorial = null;

                m_animator.SetBool("Show", false);
                // Unpauses with the same owner passed in Show, then clears the chain flag so the
                // next standalone tutorial pauses again.
                TimeManager.Instance.UnPause(this, TimeManager.PauseMode.COUNTDOWN);

                m_linkedTutorial = false;

                m_buttonOK.gameObject.SetActive(false);
            }     
        }      
    }

}
