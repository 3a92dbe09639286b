/*
 * Drives a settings screen. It mirrors the saved music, sound and ad-removal state onto its UI,
 * toggles and persists those settings through UserManager, and switches between English and
 * Portuguese. It also grants ad removal from a purchase, a restore or an existing purchase count.
 * Setup is the refresh step each change ends with, and the store paths reach it through
 * ProcessRemoveAds.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class SettingsManager : MonoBehaviour {
	
	[SerializeField] private Button m_removeAdsBtn;
	[SerializeField] private Image m_languageImage;
	[SerializeField] private Image m_toggleSFX;
	[SerializeField] private Image m_toggleMusic;

	[SerializeField] private Sprite m_enSprite;
	[SerializeField] private Sprite m_ptBrSprite;

	[SerializeField] private GameObject m_musicOff;
	[SerializeField] private GameObject m_sfxOff;
	[SerializeField] private GameObject m_adControl;

	private bool m_isPortuguese;

	public delegate void GeneralDelegate();
	public static event GeneralDelegate OnToggleSFX;
	public static event GeneralDelegate OnToggleMusic;

	/// <summary>
	/// Static flag set to true when the comic scene is opened from this screen; nothing in this
	/// class sets it back.
	/// </summary>
	public static bool PLAYING_COMICS = false;

	// -----------------------------------------------
	// MonoBehaviour Methods
	// -----------------------------------------------

	void Start () {
		m_isPortuguese = false;	

		// The language flag and flag sprite start from the localization's current language;
		// anything other than the exact string "Português" is treated as English.
		if (LocalizationManager.CurrentLanguage == "Português")
		{
			m_isPortuguese = true;
			m_languageImage.sprite = m_ptBrSprite;
		}
		else
		{
			m_languageImage.sprite = m_enSprite;
		}

		Setup();
	}

	/// <summary>
	/// Subscriptions to the static store events are paired with the removals in OnDisable, so a
	/// disabled or destroyed screen stops receiving them.
	/// </summary>
	void OnEnable() {
		CandyManager.OnRemoveAdsPurchase += OnRemoveAdsPurchased;
		Unibiller.onTransactionsRestored += onTransactionsRestored;
	}

	void OnDisable() {
		CandyManager.OnRemoveAdsPurchase -= OnRemoveAdsPurchased;
		Unibiller.onTransactionsRestored -= onTransactionsRestored;
	}

	public void RestoreTransactions() {
		Unibiller.restoreTransactions();
	}

	/// <summary>
	/// Rebuilds the UI from PlayerInfo. The remove-ads button stays clickable only while ads are
	/// not removed, and each "off" marker shows when its setting is off.
	/// </summary>
	private void Setup() {
		// Remove Ads
		m_removeAdsBtn.interactable = !UserManager.PlayerInfo.RemovedAds;

		// Music
		if (UserManager.PlayerInfo.IsMusicOn) {
			m_musicOff.SetActive(false);
		} else {
			m_musicOff.SetActive(true);
		}
		

		// SFX
		if (UserManager.PlayerInfo.IsSFXOn) {
			m_sfxOff.SetActive(false);
		} else {
			m_sfxOff.SetActive(true);
		}
	}

	private void onTransactionsRestored (bool inRestored) {
		if (inRestored) {
			// Ads are removed only when the restore succeeded and the store reports at least one
			// purchase of the remove-ads item.
			int state = Unibiller.GetPurchaseCount (CandyManager.Instance.GetRemoveAdsItem ());
			if (state > 0) {		
				ProcessRemoveAds ();
			}
		}
	}

	private void OnRemoveAdsPurchased() {
		ProcessRemoveAds();
	}

	// -----------------------------------------------
	// Public Methods
	// -----------------------------------------------

	public void OpenComics() {
		// Go to Comic Book Scene
		PLAYING_COMICS = true;
		LoadingManager.Instance.SwitchToScene("Motion_Comix", false);
	}

	public void ToggleSFX() {
		UserManager.PlayerInfo.IsSFXOn = !UserManager.PlayerInfo.IsSFXOn;
		UserManager.SaveGameInfo();
		// The null check skips raising the event when no listener is subscribed.
		if (OnToggleSFX != null) {
			OnToggleSFX();
		}
		Setup();
	}

	public void ToggleMusic() {
		UserManager.PlayerInfo.IsMusicOn = !UserManager.PlayerInfo.IsMusicOn;
		UserManager.SaveGameInfo();
		if (OnToggleMusic != null) {
			OnToggleMusic();
		}
		Setup();
	}

	public void ResetGame() {
		PopupCanvasManager.Instance.ShowResetGamePopup();
	}

	public void ToggleLanguage() {
		m_isPortuguese = !m_isPortuguese;

		string language = "";
		
		// The flag and sprite flip before the language is checked. Only a language the
		// localization has is applied and saved to PlayerInfo.
		if (m_isPortuguese) {
			m_languageImage.sprite = m_ptBrSprite;
			language = "Português";
		} else {
			m_languageImage.sprite = m_enSprite;
			language = "English";
		}

		if (LocalizationManager.HasLanguage(language, true)) {
			LocalizationManager.CurrentLanguage = language;

			UserManager.PlayerInfo.Language = language;
			UserManager.SaveGameInfo();
		} else {
			Debug.LogError("LocalizationManager doesnt have language " + language);
		}
	}

	private void ProcessRemoveAds() {
		UserManager.PlayerInfo.RemovedAds = true;
		UserManager.SaveGameInfo();

		// Hides the ad object; the following Setup also disables the remove-ads button.
		m_adControl.SetActive(false);

		Setup();
	}

	public void RemovedAds() {
		// An existing purchase is applied at once. Otherwise a purchase starts, and its success
		// returns through the OnRemoveAdsPurchase subscription to ProcessRemoveAds.
		int state = Unibiller.GetPurchaseCount(CandyManager.Instance.GetRemoveAdsItem());
		if (state > 0) {
			ProcessRemoveAds();
		} else {
			CandyManager.Instance.BuyRemoveAds();
		}
	}

}
