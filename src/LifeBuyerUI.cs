/*
 * A popup that offers lives for candy or for watching a rewarded video. ShowOffer stores an
 * optional callback, shows the video button only when an ad is available, and activates the popup.
 * Enabling the popup raises a blocker and rewires the candy button. Buying with candy reports
 * success or failure to the callback and closes the popup either way. The video path adds lives
 * only when the video was watched in full.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LifeBuyerUI : MonoBehaviour
{
	[SerializeField] private Text m_priceText;
	[SerializeField] private int m_price = 300;
	[SerializeField] private int m_livesWithCandy = 3;
	[SerializeField] private int m_livesWithVideo = 1;

	[SerializeField] private Button m_buyWithCandyButton;
	[SerializeField] private Button m_buyWithVideoButton;

	[SerializeField] private GameObject m_blocker;

	private UnityAction<bool> m_callback;

	private void Awake()
	{
		m_buyWithVideoButton.onClick.AddListener(WatchVideo);
	}

	private void OnEnable()
	{
		m_blocker.SetActive(true);
		
		// Removing the listeners first stops the candy button from adding another handler each
		// time the popup shows.
		m_buyWithCandyButton.onClick.RemoveAllListeners();

		m_priceText.text = m_price.ToString();
		m_buyWithCandyButton.onClick.AddListener(BuyWithCandy);
	}

	private void OnDisable()
	{
		m_blocker.SetActive(false);
	}

	private void BuyWithCandy()
	{
		// Affordability is judged from PlayerInfo.Candy, the copy of the store balance that
		// CandyManager keeps.
		if (UserManager.PlayerInfo.Candy >= m_price)
		{
			CandyManager.Instance.SpendCandyAmount(m_price);
			UnityAnalyticsCustomEvents.MapBuyThreeLives();
			LivesSystem.Instance.AddLives(m_livesWithCandy);
			if (m_callback != null)
			{
				m_callback(true);
			}
		}
		else
		{
			UnityAnalyticsCustomEvents.SoftPurchaseFailed("threeLives","OUT_OF_CANDY");
			PopupCanvasManager.Instance.ShowBuyCandyPopup();
			if (m_callback != null)
			{
				m_callback(false);
			}
		}

		// Runs after both outcomes, so the popup closes even when the player lacked candy.
		GetComponent<UIWiggler>().ReverseAndDeactivate();
	}

	public void ShowOffer(UnityAction<bool> callback = null)
	{
		m_callback = callback;
		if (AdManager.Instance.HasVideoToOffer())
		{
			UnityAnalyticsCustomEvents.VideoOffered(AdLocation.MapOutOfLives);
			m_buyWithVideoButton.transform.gameObject.SetActive(true);
		}
		else
		{
			m_buyWithVideoButton.transform.gameObject.SetActive(false);
		}
		
		gameObject.SetActive(true);
	}

	private void WatchVideo()
	{
		// The video result either grants lives and closes the popup, or shows an error and leaves
		// it open. m_callback is not called on this path.
		UnityAction <bool> done = delegate(bool watched)
		{

			if (watched)
			{
				LivesSystem.Instance.AddLives(m_livesWithVideo);
				GetComponent<UIWiggler>().ReverseAndDeactivate();
			}
			else
			{
				PopupCanvasManager.Instance.ShowCGenericError("VideoWatchIncomplete");
			}
		};

		// A false result from ShowVideo shows a load-failure error.
		if (!AdManager.Instance.ShowVideo(done, AdLocation.MapOutOfLives))
		{
			PopupCanvasManager.Instance.ShowCGenericError("VideoLoadFailed");
		}
		
	}

}
