/*
 * Drives one level pod on the map. Start picks the star sprite from the stars collected and, by
 * pod type, shows the pod as unlocked, locked, glowing or blocked until enough overall stars
 * exist. Wiggle plays the start animation and sound on a normal pod, and PodWiggleAnimationEnd
 * then loads the level if lives remain or asks the map UI to offer lives. A star-locked pod is
 * opened by UnblockMe, which records the stage by GameObject name and saves, and DoUnblock turns
 * it into a normal pod.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapLevelElementUI : MonoBehaviour
{
    public LevelObject Level
    {
        get { return m_level; }
    }

    public Type LevelType { get { return m_type; } }

    [SerializeField]
    private LevelObject m_level = null;
    [SerializeField]
    private Type m_type = Type.NORMAL;

    [SerializeField] private GameObject m_podGlow = null;
    [SerializeField] private Animator m_podAnimator = null;
    [SerializeField] private Animator m_animator = null;
    [SerializeField] private Image m_podImage = null;
    [SerializeField] private Image m_starImage = null;
    [SerializeField] private Text m_stageName = null;
    private AudioSourceTemplate m_levelStartSound = null;

    //Tutorial for locked by stars, new user tutorial
    [SerializeField] private Animator m_bonusTutorial = null;
    [SerializeField] private bool m_shouldPlayBonusTutorial = false;

    [SerializeField] private Image m_blockingImage = null;
    [SerializeField] private Button m_blockingButton = null;
    [SerializeField] private Text m_blockingNumber = null;
    /// <summary>
    /// Overall stars needed to open a LOCKED_BY_STARS pod; zero or less is logged as an error and
    /// the blockers are just hidden.
    /// </summary>
    [SerializeField] private int m_starsRequired = 0;

    private bool m_locked = false;
    private GameObject m_activeButton = null;

    private void Awake()
    {
        // Without a level asset nothing here works, so the component removes itself; Unity
        // destroys it only at the end of the frame, so the rest of Awake still runs.
        if (m_level == null) {
            Debug.LogError("No level asset assigned to game object named " + gameObject.name);
            Destroy(this);
        }

        // Stays off until Wiggle or a star-locked pod turns it on.
        m_animator.enabled = false;
    }

    private void Start()
    {
        // Counts 0, 1 and 2 get their own sprite; any other count, such as 3, shows StarLevel3.
        if (m_level.levelInfo.TotalStarsCollected == 0) {
            m_starImage.sprite = MapElementHelper.Instance.StarLevel0;
        } else if (m_level.levelInfo.TotalStarsCollected == 1) {
            m_starImage.sprite = MapElementHelper.Instance.StarLevel1;
        } else if (m_level.levelInfo.TotalStarsCollected == 2) {
            m_starImage.sprite = MapElementHelper.Instance.StarLevel2;
        } else {
            m_starImage.sprite = MapElementHelper.Instance.StarLevel3;
        }

        switch (m_type) {
            case Type.NORMAL:
                // A normal pod is unlocked when its level is perfect, passed or has stars
                // collected, or is a tutorial; otherwise it shows the locked sprite and loses its
                // star image and animator.
                if (m_level.levelInfo.Status == (int)LevelInfo.STATUS.PERFECT || m_level.levelInfo.Status == (int)LevelInfo.STATUS.PASSED || m_level.levelInfo.Status == (int)LevelInfo.STATUS.STARS_COLLECTED || m_level.mode == LevelManager.MODE.TUTORIAL) {
                    m_podImage.sprite = MapElementHelper.Instance.UnlockedPodSprite;
                } else {
                    m_podImage.sprite = MapElementHelper.Instance.LockedPodSprite;
                    m_locked = true;
                    Destroy(m_starImage);
                    Destroy(m_animator);
                }
                // The glow marks a level that is only passed, or a tutorial level without stars
                // collected; a PERFECT level is unlocked but gets no glow.
                if (m_level.levelInfo.Status == (int)LevelInfo.STATUS.PASSED || (m_level.mode == LevelManager.MODE.TUTORIAL && m_level.levelInfo.Status != (int)LevelInfo.STATUS.STARS_COLLECTED)) {
                    m_podGlow.SetActive(true);
                    m_podAnimator.enabled = true;
                } else {
                    Destroy(m_podGlow);
                    m_podAnimator.enabled = false;
                }
                break;

            case Type.LOCKED_BY_STARS:
                m_starImage.gameObject.SetActive(false);
                m_podGlow.SetActive(false);
                m_blockingNumber.text = "" + m_starsRequired;
                m_blockingImage.gameObject.SetActive(true);
                m_blockingNumber.gameObject.SetActive(true);
                m_animator.enabled = true;

                if (m_starsRequired > 0) {
                    if (UserManager.PlayerInfo.OverallStarsCollected >= m_starsRequired) {
                        //Level UnLocking Animations 
                        if (UserManager.PlayerInfo.UnblockedStages.Contains(gameObject.name)) {
                            m_type = Type.NORMAL;
                            DoUnblock();
                        }
                        else if (m_shouldPlayBonusTutorial) {
                            m_bonusTutorial.gameObject.SetActive(true);
                            m_bonusTutorial.SetBool("Show", true);
                        }
                    }

                } else {
                    Debug.LogError("Bonus stage with no required number of stars " + gameObject.name);
                    DeactivateProgressBlockers();
                }

                break;
        }


    }

    /// <summary>
    /// Order matters: interstitial first, then level selection, stage label, game and team reset,
    /// and only then the scene switch.
    /// </summary>
    public void LoadLevel()
    {
        AdManager.Instance.ShowStaticInterstitial(AdLocation.LevelStart);

        LevelManager.Instance.SetCurrentLevel(m_level.id);
        LevelManager.Instance.CurrentStage = m_stageName.text;
        LevelManager.Instance.ResetGame();
        LevelManager.Instance.Team.Clear(); //Solving a bug reported
        LoadingManager.Instance.SwitchToScene("game", false);
    }

    /// <summary>
    /// With zero lives the level is not loaded and the animator stays enabled.
    /// </summary>
    public void PodWiggleAnimationEnd()
    {
        // Check if there are lives left before deciding if we let player play this level.
        if (LivesSystem.Instance.m_currentLives > 0) {
            LoadLevel();
            m_animator.enabled = false;
        } else {
            // No lives left, offer some
            FindObjectOfType<LevelMenuMapUI>().ShowLivesOffer();
        }
    }

    public void Wiggle()
    {
        // Only normal pods react; a star-locked pod ignores this until DoUnblock has changed its
        // type.
        switch (m_type) {
            case Type.NORMAL:
                m_animator.enabled = true;
                m_animator.SetTrigger("Wiggle");
                MapElementHelper.Instance.LevelStartSource.Play();
                break;

            case Type.LOCKED_BY_STARS:

                break;
        }

    }

    public void UnblockMe()
    {
        // Rechecks the requirement, e.g. 30 required with 30 collected passes; the saved stage
        // name lets Start unblock the pod directly next time.
        if (UserManager.PlayerInfo.OverallStarsCollected >= m_starsRequired) {
            //Animation -unblock pod and call oneUnblockAnimationEnd
            m_animator.SetTrigger("Unblock Pod");
            AudioManager.Instance.PlayButtonSFX(ButtonSFX.ROAD_BLOCKER, 1f);
            UserManager.Instance.AddBrokenStage(gameObject.name);
            UserManager.Save();
            if (m_shouldPlayBonusTutorial) {
                m_bonusTutorial.gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Public entry that performs the unblock; UnblockMe itself only starts the animation.
    /// </summary>
    public void OnUnblockAnimationEnd()
    {
        DoUnblock();
    }

    /// <summary>
    /// Makes the pod normal so Wiggle responds and shows its glow and stars; the tutorial is hidden
    /// only if it is currently active.
    /// </summary>
    private void DoUnblock()
    {
        DeactivateProgressBlockers();
        m_type = Type.NORMAL;
        m_podGlow.SetActive(true);
        m_starImage.gameObject.SetActive(true);
        if (m_shouldPlayBonusTutorial && m_bonusTutorial.gameObject.activeInHierarchy) {
            m_bonusTutorial.gameObject.SetActive(false);
        }
    }

    private void DeactivateProgressBlockers()
    {
        m_blockingNumber.gameObject.SetActive(false);
        m_blockingNumber.gameObject.SetActive(false);
        m_blockingImage.gameObject.SetActive(false);
    }

    public enum Type
    {
        LOCKED_BY_STARS,
        NORMAL,
    }
}
