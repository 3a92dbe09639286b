/*
 * Singleton that owns the popup canvas and shows one popup at a time, animating the canvas in and
 * out. Each public Show method runs the popup's Setup where it has one and calls Show only when
 * Setup returns true. Show moves the popup from the m_popups pool into m_activePopup and
 * deactivates the rest. HideCanvas starts the hide animation, and OnHideComplete returns the popup
 * to the pool, deactivates the canvas and runs the stored hide callback. OnShowComplete runs the
 * stored show callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Animator))]
public class PopupCanvasManager : MonoBehaviour
{
    /// <summary>
    /// The first instance is kept; any later one destroys its own GameObject in Awake.
    /// </summary>
    public static PopupCanvasManager Instance { get; private set; }

    [SerializeField]
    private CandyGiverPopup m_candyGiver;

    [SerializeField]
    private GenericErrorPopup m_genericErrorPopup;

    [SerializeField]
    private GenericInfoPopup m_genericInfoPopup;

    [SerializeField]
    private ResetGamePopup m_resetGamePopup;

    [SerializeField]
    private VideoForCandyPopup m_videoForCandyPopup;

    [SerializeField]
    private GameObject m_buyCandyPopup;

    [SerializeField]
    private BuyAssistPopup m_buyAssistPopup;

    [SerializeField]
    private AudioSourceTemplate m_popupIn;

    [SerializeField]
    private AudioSourceTemplate m_popupOut;

    /// <summary>
    /// Pool of the popups not currently shown; the active popup is taken out while it is displayed.
    /// </summary>
    private List<GameObject> m_popups;

    private int m_showHash;

    /// <summary>
    /// Set by HideCanvas and cleared by Show and OnHideComplete; it gates both completion methods.
    /// </summary>
    private bool m_isHiding = false;

    private GameObject m_activePopup;

    private Animator m_animator;
    private AudioSource m_audioSourceIn;
    private AudioSource m_audioSourceOut;

    private UnityAction m_hideCallback;
    private UnityAction m_showCallback;

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;

        m_animator = GetComponent<Animator>();

        m_showHash = Animator.StringToHash("show");

        m_popups = new List<GameObject>();

        // Add list of popups
       m_popups.Add(m_candyGiver.gameObject);
       m_popups.Add(m_genericErrorPopup.gameObject);
       m_popups.Add(m_resetGamePopup.gameObject);
       m_popups.Add(m_genericInfoPopup.gameObject);
       m_popups.Add(m_videoForCandyPopup.gameObject);
       m_popups.Add(m_buyCandyPopup.gameObject);
       m_popups.Add(m_buyAssistPopup.gameObject);
    }

    IEnumerator Start()
    {
        // The sound sources are created one frame after start; until then Show and HideCanvas skip
        // their sounds because the sources are null.
        yield return null;
        m_audioSourceOut = AudioManager.Instance.InstantiateSFX(m_popupOut, gameObject);
        m_audioSourceIn = AudioManager.Instance.InstantiateSFX(m_popupIn, gameObject);
        // The canvas starts hidden, and Show reactivates it.
        gameObject.SetActive(false);
    }

    public void ShowCandyGiver(string inReasonI2Key, int inQuantity, UnityAction hideCallback =null)
    {
        if(m_candyGiver.Setup(inReasonI2Key, inQuantity))
        {
            Show(m_candyGiver.gameObject, hideCallback);
        }
    }

    public void ShowBuyAssistPopup(string inReasonI2Key)
    {
        if(m_buyAssistPopup.Setup(inReasonI2Key))
        {
            Show(m_buyAssistPopup.gameObject);
        }
    }

    public void ShowBuyCandyPopup()
    {
        Show(m_buyCandyPopup);
    }

    public void ShowVideoForCandyPopup()
    {
        Show(m_videoForCandyPopup.gameObject);

        UnityAnalyticsCustomEvents.VideoOffered(AdLocation.Map);
    }

    public void ShowCGenericError(string inReasonI2Key)
    {
        if(m_genericErrorPopup.Setup(inReasonI2Key))
        {
            Show(m_genericErrorPopup.gameObject);
        }
    }

    public void ShowResetGamePopup()
    {
        Show(m_resetGamePopup.gameObject);
    }

    public void ShowGenericInfo(string inReasonI2Key)
    {
        if (m_genericInfoPopup.Setup(inReasonI2Key))
        {
            Show(m_genericInfoPopup.gameObject);
        }
    }

    public void HideCanvas(UnityAction hideCallback)
    {
        // Stored before hiding so OnHideComplete runs it; a Show before the hide completes
        // replaces it.
        m_hideCallback = hideCallback;
        HideCanvas();
    }

    public void HideCanvas()
    {
        m_isHiding = true;

        // Clearing the "show" parameter starts the hide animation; the canvas stays active until
        // OnHideComplete.
        m_animator.SetBool(m_showHash, false);

        if(m_audioSourceOut != null)
        {
            m_audioSourceOut.Play();
        }
    }

    public void OnHideComplete()
    {
        // Ignored unless a hide is pending, so a call after a newer Show does not close the new
        // popup.
        if (m_isHiding)
        {
            m_popups.Add(m_activePopup);
            m_activePopup = null;
            gameObject.SetActive(false);

            m_isHiding = false;
            
            // Cleared before running, so a callback fires at most once; it may itself call Show,
            // since the active popup is already cleared, and the hide callback Show stores stays.
            if (m_hideCallback != null)
            {
                UnityAction hideCallback = m_hideCallback;
                m_hideCallback = null;
                hideCallback();
            }
        }
    }

    public void OnShowComplete()
    {
        // Skipped while hiding; the show callback runs at most once because it is cleared after it
        // runs.
        if(!m_isHiding && m_showCallback != null)
        {
            m_showCallback();
            m_showCallback = null;
        }
    }

    private void Show(GameObject inPopup,
        UnityAction inHideCallback = null,
        UnityAction inShowCallback = null)
    {
        // A second Show while a popup is active is refused and only logged; that popup's Setup has
        // already changed its text.
        if (m_activePopup != null)
        {
            Debug.LogError("There is an active popup, must wait.");
            return;
        }

        // The popup being shown leaves the pool, so the loop below deactivates only the others.
        m_popups.Remove(inPopup);

        // Hide other popups if it is showing any
        for (int i = 0; i < m_popups.Count; i++)
        {
            m_popups[i].SetActive(false);
        }

        m_activePopup = inPopup;
        m_activePopup.SetActive(true);
        gameObject.SetActive(true);
        m_animator.SetBool(m_showHash, true);
        // Clears a pending hide, so a late OnHideComplete does not put back the popup that was
        // just shown.
        m_isHiding = false;

        // Both callbacks are replaced, even by null, dropping any left from an earlier call.
        m_hideCallback = inHideCallback;
        m_showCallback = inShowCallback;

        if (m_audioSourceIn != null)
        {
            m_audioSourceIn.Play();
        }
    }
}
