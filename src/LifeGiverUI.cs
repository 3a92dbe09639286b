/*
 * Popup that appears just before a game ends and offers one more life. If the player has enough
 * candy or a rewarded video can be shown, it pauses time and shows those options; otherwise the
 * game is lost at once. Buying or watching sets m_choseNewLife and plays the UIWiggler reverse
 * animation. When shrinking finishes, FinishedShrinking either resumes the countdown and adds a
 * life, or unpauses and loses the game. The free video can be used once per game, until
 * OnResetGame clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(UIWiggler))]
public class LifeGiverUI : MonoBehaviour
{
	[SerializeField]
	int m_lifePrice;

	[SerializeField]
	Text m_priceText;

    [SerializeField]
    AudioSourceTemplate m_newLifeSound;

    [SerializeField]
    GameObject m_watchVideoObject;

    [SerializeField]
    GameObject m_buyLifeObject;

    /// <summary>
    /// FinishedShrinking reads this flag, and Show resets it. Any way of closing the popup other
    /// than buying or watching therefore counts as declining.
    /// </summary>
    bool m_choseNewLife = false;

    int m_maxDailyAds;

    bool m_sawFreeVideo = false;

    /// <summary>
    /// Static, so all instances share one AudioSource; only the first Start to find it null creates
    /// it.
    /// </summary>
    static AudioSource m_lifeSound;

    #region MonoBehaviour

    void Awake()
	{
		LevelManager.OnResetGame += OnResetGame;
		LevelManager.Instance.BeforeGameEnd += BeforeGameEnd;
		UIWiggler wiggler =  GetComponent<UIWiggler>();
		wiggler.FinishedShrinking += FinishedShrinking;

		m_priceText.text = m_lifePrice + string.Empty;
		// Because the object starts inactive, Start, and with it creation of the shared sound,
		// waits until Show first activates it.
		gameObject.SetActive( false );
    }

    void Start()
    {
        if(m_lifeSound == null)
        {
            m_lifeSound = AudioManager.Instance.InstantiateSFX(m_newLifeSound, null);

            //no longer needed
            m_newLifeSound = null;
        }
    }

	void OnDestroy()
	{
		LevelManager.OnResetGame -= OnResetGame;
		LevelManager.Instance.BeforeGameEnd -= BeforeGameEnd;
		UIWiggler wiggler = GetComponent<UIWiggler>();
		wiggler.FinishedShrinking -= FinishedShrinking;

		// Releases this component's pause in case the object is destroyed while the popup is still
		// up.
		TimeManager.Instance.UnPause( this, TimeManager.PauseMode.INSTANT );
	}
	#endregion

	void OnResetGame()
    {
        m_sawFreeVideo = false;
        m_choseNewLife = false;
    }

	public void BuyNewLife()
    {
        // With too little candy the call does nothing and the popup stays open.
        if (UserManager.PlayerInfo.Candy >= m_lifePrice)
        {
            m_choseNewLife = true;
            CandyManager.Instance.SpendCandyAmount(m_lifePrice);
            PopupCanvasManager.Instance.HideCanvas();
			UnityAnalyticsCustomEvents.LevelGotLife (LevelManager.Instance.CurrentStage + " " + LevelManager.Instance.CurrentLevel().LevelAssetName,
				LevelManager.Instance.CurrentLevel().levelValue,
				LevelManager.Instance.Score,
				(int)LevelManager.Instance.TimeElapsed,
				false);
			// The life itself is granted only after the shrink animation ends, in
			// FinishedShrinking.
			GetComponent<UIWiggler>().ReverseAndDeactivate();
        }
    }

    #region Watch Video
    public void WatchVideo()
    {
        UnityAction<bool> adWatchedCb = (watched) =>
        {
            if (watched)
            {
                //hide it for the rest of the game play
                m_watchVideoObject.SetActive(false);
                m_choseNewLife = true;
                m_sawFreeVideo = true;

                PopupCanvasManager.Instance.HideCanvas();

				UnityAnalyticsCustomEvents.LevelGotLife (LevelManager.Instance.CurrentStage + " " + LevelManager.Instance.CurrentLevel().LevelAssetName,
					LevelManager.Instance.CurrentLevel().levelValue,
					LevelManager.Instance.Score,
					(int)LevelManager.Instance.TimeElapsed,
					true);
				GetComponent<UIWiggler>().ReverseAndDeactivate();
            }
            else
            {
                PopupCanvasManager.Instance.ShowCGenericError("VideoWatchIncomplete");
            }
        };

		// A false return means no ad started. Only the video option is hidden, so the player can
		// still buy or decline.
		if (!AdManager.Instance.ShowVideo(adWatchedCb, AdLocation.GameOver)) 
		{
			PopupCanvasManager.Instance.ShowCGenericError("VideoLoadFailed");
			m_watchVideoObject.SetActive( false );
		}
    }
    #endregion

    #region LevelEvents
    void BeforeGameEnd()
    { 
        // These are the same conditions Show uses for its two buttons, so the popup only appears
        // when at least one option will be visible.
        if (UserManager.PlayerInfo.Candy >= m_lifePrice || MayOfferVideo())
        {
            Show();
        }
        else
        {
            LevelManager.Instance.LoseGame();
        }
    }

    bool MayOfferVideo()
    {
        return !m_sawFreeVideo && AdManager.Instance.HasVideoToOffer();
    }
    #endregion

    void Show()
    {
        TimeManager.Instance.Pause(this);

        m_choseNewLife = false;

        if (UserManager.PlayerInfo.Candy >= m_lifePrice)
        {
            m_buyLifeObject.SetActive(true);
        }
        else
        {
            m_buyLifeObject.SetActive(false);
        }

        // After a watched video the button was already hidden in the ad callback, so it is left
        // alone.
        if (!m_sawFreeVideo)
        {
            if (AdManager.Instance.HasVideoToOffer())
            {
                UnityAnalyticsCustomEvents.VideoOffered(AdLocation.GameOver);
                m_watchVideoObject.SetActive(true);
            }
            else
            {
                m_watchVideoObject.SetActive(false);
            }
        }

        gameObject.SetActive(true);
    }

	#region UIWiggler
	private void FinishedShrinking()
	{
		if(m_choseNewLife)
		{
			//let the time countdown continue
			TimeManager.Instance.UnPause( this, TimeManager.PauseMode.COUNTDOWN );
			LevelManager.Instance.AddLives( 1 );
            // Plays through the static source created in the first Start.
            m_lifeSound.Play();
        }
		else
		{
			TimeManager.Instance.UnPause( this, TimeManager.PauseMode.INSTANT );
			LevelManager.Instance.LoseGame();

			UnityAnalyticsCustomEvents.DontBuyLife (LevelManager.Instance.CurrentStage + " " + LevelManager.Instance.CurrentLevel().LevelAssetName,
				LevelManager.Instance.CurrentLevel().levelValue,
				LevelManager.Instance.Score,
				(int)LevelManager.Instance.TimeElapsed);
		}
	}
	#endregion
}
