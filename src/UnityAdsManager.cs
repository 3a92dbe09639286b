using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Single ad manager. Any extra instance removes only its own component.
/// </summary>
public class UnityAdsManager : MonoBehaviour
{
    public static UnityAdsManager Instance { get; private set; }

    /// <summary>
    /// Enables Test mode only for debug builds. 
    /// To disable completely, use this. Otherwise Ads won't appear if testing in the Editor.
    /// </summary>
    [SerializeField]
    private bool m_disableTestMode;

    void Awake()
    {
        //Make sure its the only instance
        if (Instance != null)
        {
            // Only the component is destroyed, so the GameObject it sits on is kept.
            Destroy(this);
            return;
        }

        Instance = this;

        // testMode is computed here but never passed to anything.
        bool testMode = Debug.isDebugBuild && !m_disableTestMode;

        if (Advertisement.isSupported)
        {
        }
        else
        {
            Debug.LogError("Platform not supported");
            Destroy(this);
        }
    }

    /// <summary>
    /// Ready means the default placement is loaded and no ad is showing right now.
    /// </summary>
    public bool IsReadyToShow
    {
        get
        {
            return Advertisement.IsReady() && !Advertisement.isShowing;
        }
    }

    public void Show(Action<ShowResult> callback = null)
    {
        ShowOptions options = null;
        if (callback != null)
        {
            options = new ShowOptions();
            options.resultCallback = callback;
        }

        // A null placement shows the default placement. A null callback means no result is
        // reported.
        Advertisement.Show(placementId: null, showOptions: options);
    }
}
