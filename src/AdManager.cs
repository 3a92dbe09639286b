using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

using GoogleMobileAds.Api;
using System;
using System.Globalization;

/// <summary>
/// Single persistent ad controller for Google banners and interstitials, plus Unity Ads videos.
/// </summary>
public class AdManager : MonoBehaviour
{
	
	public static AdManager Instance { get; private set; }

	public bool debugGUI;

	private AdRequest.Builder adBuilder;

	private int m_lastInterstitialBeforeMapShownAt;

	private BannerView bannerView;
	private BannerView mediumView;

	private InterstitialAd interstitial;
	
	AdSize adsize;
	
	public bool mediumShowing = false;
	public bool bannerShowing = false;
	public bool interstitialShowing = false;

	[SerializeField] private int m_interstitialIntervalMap = 120;

	public BannerView BannerView {
		get {
			return bannerView;
		}
		set {
			// This setter can be used only once. A second assignment throws, which is why
			// RequestBanner checks for null first.
			if(bannerView == null)
				bannerView = value;
			else
				throw new Exception("Duplicate banner view");
		}
	}

	public BannerView MediumView {
		get {
			return mediumView;
		}
		set {
			mediumView = value;
		}
	}
	
	private void Awake()
	{
		if( Instance != null )
		{
			Destroy(gameObject);
			return;
		}
		
		Instance = this;

		SceneManager.activeSceneChanged += SceneChanged;
		
		// The computed size is compared in inches against 8 and 6, and it picks adsize.
		float _ppi = UnityEngine.Screen.dpi;
		float _xInch = Mathf.Pow(UnityEngine.Screen.width / _ppi, 2);
		float _yInch = Mathf.Pow(UnityEngine.Screen.height / _ppi, 2);

		float _screenSize= Mathf.Sqrt(_xInch + _yInch);
		
		if( _screenSize > 8 )// ccoloca o banner em 728x90 para telas MUITO grandes
		{
			adsize = AdSize.Leaderboard;
		}
		else if( _screenSize > 6 )// ccoloca o banner em IABBanner para telas grandes
		{
			adsize = AdSize.IABBanner;
		}
		else // coloca o banner em 320x50 para as telas pequenas
		{
			adsize = AdSize.Banner;
		}
		
		// Banners are created and loaded up front, then hidden until a screen asks for them.
		RequestBanner();
		RequestInterstitial();
		
		HideAll();
	}

	public static bool AdsEnabled()
	{
		return !UserManager.PlayerInfo.RemovedAds;
	}

	private void RequestBanner()
	{
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
		
		if(BannerView == null) {

			BannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);	
			
			// Called when an ad request has successfully loaded.
			BannerView.OnAdLoaded += HandleAdLoaded;
			// Called when an ad request failed to load.
			BannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
			// Called when an ad is clicked.
			BannerView.OnAdOpening += HandleAdOpened;
			// Called when the user returned from the app after an ad click.
			BannerView.OnAdClosed += HandleAdClosed;
			// Called when the ad click caused the user to leave the application.
			BannerView.OnAdLeavingApplication += HandleAdLeftApplication;
			
			// Any argument longer than 5 characters adds the white background extra.
			BannerView.LoadAd(createAdRequest("FFFFFF"));	
		}

		if(MediumView == null) {
			
			MediumView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);	
			
			// Called when an ad request has successfully loaded.
			MediumView.OnAdLoaded += HandleAdLoaded;
			// Called when an ad request failed to load.
			MediumView.OnAdFailedToLoad += HandleAdFailedToLoad;
			// Called when an ad is clicked.
			MediumView.OnAdOpening += HandleAdOpened;
			// Called when the user returned from the app after an ad click.
			MediumView.OnAdClosed += HandleAdClosed;
			// Called when the ad click caused the user to leave the application.
			MediumView.OnAdLeavingApplication += HandleAdLeftApplication;
			
			MediumView.LoadAd(createAdRequest(string.Empty));	
		}
	}

	private void SceneChanged(Scene prev, Scene curr)
	{
		if( !AdsEnabled() )
			return;

		// Load the interstitial with an ad request.
		interstitial.LoadAd(createAdRequest(string.Empty));	
	}

	private void RequestInterstitial()
	{
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		
		// Clean up interstitial ad before creating a new one.
		if(interstitial != null)
		{
			// The old ad is destroyed so that its event handlers no longer fire.
			interstitial.Destroy();
		}
		
		// Create an interstitial.
		interstitial = new InterstitialAd(adUnitId);

		// Called when an ad request has successfully loaded.
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		// Called when an ad request failed to load.
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		
		// Called when an ad is shown.
		interstitial.OnAdOpening += HandleInterstitialOpened;
		// Called when the user returned from the app after an ad click.
		interstitial.OnAdClosed += HandleInterstitialClosed;
		// Called when the ad click caused the user to leave the application.
		interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

		interstitial.LoadAd(createAdRequest(string.Empty));

	}

	/// <summary>
	/// Creates the ad request with test devices.
	/// </summary>
	/// <returns>The ad request.</returns>
	private AdRequest createAdRequest(string color = "")
	{

		AdRequest.Builder _builder = new AdRequest.Builder()
			.AddTestDevice("SIMULATOR")        // Simulator
			.AddTestDevice("0123456789ABCDEF0123456789ABCDEF")	//iPhone SE
			.AddTestDevice("TEST_DEVICE_ID_2")	// Samsung Galaxy S7
			.AddTestDevice("TEST_DEVICE_ID_3")	// iPhone 4s
			.AddKeyword("game")
			.TagForChildDirectedTreatment(false);
		
		// Only the length is checked. The extra's value is always the fixed white colour, not the
		// argument.
		if(color.Length>5)
		{
			_builder.AddExtra("color_bg", "FFFFFF");
		}

		// Targeting data is added only for Facebook-logged-in players.
		if( Facebook.Unity.FB.IsLoggedIn )
		{
			string gender = UserManager.PlayerInfo.Gender;

			Gender type = Gender.Unknown;
			// Female is checked first because "female" contains "male".
			if( ContainsIgnoreCase(gender,"female") ) type = Gender.Female;
			else if( ContainsIgnoreCase(gender,"male") ) type = Gender.Male;

			_builder.SetGender(type);

			// A zero day and month are replaced with 01/01 on the saved profile itself, so
			// the parse below gets a valid date.
			if( UserManager.PlayerInfo.Birthday.StartsWith("00/00") )
				UserManager.PlayerInfo.Birthday = UserManager.PlayerInfo.Birthday.Replace("00/00", "01/01");

			// The birthday is kept month first (MM/DD/YYYY) whatever the device's culture; one
			// that is empty or in another form is not sent.
			DateTime time;
			if( DateTime.TryParseExact(UserManager.PlayerInfo.Birthday, "M/d/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out time) )
				_builder.SetBirthday(time);
		}
	
		return _builder.Build();
	}

	bool ContainsIgnoreCase(string main, string sub)
	{
		return CultureInfo.CurrentCulture.CompareInfo.IndexOf(main, sub, CompareOptions.IgnoreCase) >= 0;
	}

	public void ShowMedium()//   banner menor, bottom
	{
		Debug.Log("ShowMedium");

		if( AdsEnabled() )
		{
			// Skips the work, and the analytics event, when this banner is already up.
			if(!mediumShowing)
			{
				UnityAnalyticsCustomEvents.MediumBannerShown();

				HideAll();
				MediumView.Show();
				mediumShowing = true;
				bannerShowing = false;
				interstitialShowing = false;
			}
		}
		else
			HideAll();
	}

	public void ShowBanner()//   banner maior, top
	{
		Debug.Log("ShowBanner");

		if( AdsEnabled() )
		{
			if(!bannerShowing)
			{
				UnityAnalyticsCustomEvents.BannerShown();

				HideAll();
				BannerView.Show();
				mediumShowing = false;
				bannerShowing = true;
				interstitialShowing = false;
			}
		}
		else
			HideAll();
	}

	public void ShowInterstitial()
	{
		Debug.Log("ShowInterstitial");

		if( AdsEnabled() )
		{
			if( !interstitialShowing )
			{
				// Banners are hidden even when the interstitial is not ready, so nothing is left
				// on screen.
				HideAll();

				if( interstitial.IsLoaded() )
				{
					UnityAnalyticsCustomEvents.InterstitialBannerShown();

					Debug.Log("Interstitial.Show");
					interstitial.Show();
					mediumShowing = false;
					bannerShowing = false;
					interstitialShowing = true;

					Debug.Log("Interstitial success");
				}
				else
				{
					print("Interstitial is not ready yet.");
					interstitialShowing = false;
				}
			}
		}
		else
		{
			Debug.LogWarning("Failed: Ads not enabled");

			HideAll();
		}
	}
	
	public void HideAll()
	{
		Debug.Log("HideAll");

		if( interstitialShowing )
		{
			// Load the interstitial with an ad request.
			Debug.Log("HideAll: interstitial.LoadAd");
			// A shown interstitial cannot be shown again, so a fresh one is created and loaded.
			RequestInterstitial();
			interstitial.LoadAd(createAdRequest(string.Empty));	
		}

		BannerView.Hide();
		MediumView.Hide();

		// All flags are reset, since only one ad kind is tracked as showing at a time.
		interstitialShowing = bannerShowing = mediumShowing = false;
	}

	public bool HasVideoToOffer()
	{
		return UnityAdsManager.Instance.IsReadyToShow;
	}

	public void ShowStaticInterstitial(AdLocation inLocation)
	{
		Debug.Log("ShowStaticInterstitial: "+inLocation);

		if( !AdsEnabled() )
		{
			Debug.LogWarning("Failed: Ads not enabled");
			return;
		}

		if( UserManager.PlayerInfo.CompletedStages < LivesSystem.Instance.CompletedStagesUntilActivation )
		{
			Debug.LogWarning("Failed: Wait for activation");
			return;
		}

		if( interstitial.IsLoaded() )
		{
			Debug.Log("Interstitial is Loaded");

			if( inLocation == AdLocation.Map )
			{
				// Map interstitials are rate-limited to one per m_interstitialIntervalMap units of
				// session length (120 by default).
				if( m_lastInterstitialBeforeMapShownAt + m_interstitialIntervalMap < GameManager.Instance.SessionLength )
				{
					m_lastInterstitialBeforeMapShownAt = GameManager.Instance.SessionLength;
					ShowInterstitial();
				}
			}
			else
				ShowInterstitial();

		}
		else
		{
			Debug.LogWarning("Failed: Interstitial not loaded yet");

			// Load the interstitial with an ad request.
			interstitial.LoadAd(createAdRequest(string.Empty));	
		}
	}

	/// <summary>
	/// Returns false without calling the callback when no video is ready. Otherwise the callback
	/// gets true only for a finished video.
	/// </summary>
	public bool ShowVideo(UnityAction<bool> callback, AdLocation location)
	{
		if(UnityAdsManager.Instance.IsReadyToShow)
		{
			UnityAdsManager.Instance.Show((ShowResult result) =>
			{
				if(result == ShowResult.Finished)
				{
					UnityAnalyticsCustomEvents.VideoWatched(location);
					callback(true);
				}
				else
				{
					if(result == ShowResult.Skipped)
						UnityAnalyticsCustomEvents.VideoSkipped(location);

					callback(false);
				}
			});
			
			return true;
		}
		
		return false;
	}


	public void HandleAdLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdLoaded event received.");

		// Any sender other than BannerView is counted as the medium banner.
		if( sender.Equals(BannerView) )
		{
			UnityAnalyticsCustomEvents.BannerShown();
		}
		else
		{
			UnityAnalyticsCustomEvents.MediumBannerShown();
		}
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print(
			"HandleFailedToReceiveAd event received with message: " + args.Message);
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdOpening event received");
	}

	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		if( sender.Equals(BannerView) )
		{
			UnityAnalyticsCustomEvents.BannerClicked();
		}
		else
		{
			UnityAnalyticsCustomEvents.MediumBannerClicked();
		}

		MonoBehaviour.print("HandleAdLeftApplication event received");
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		if( sender.Equals(BannerView) )
		{
			UnityAnalyticsCustomEvents.BannerClosed();
		}
		else
		{
			UnityAnalyticsCustomEvents.MediumBannerClosed();
		}

		MonoBehaviour.print("HandleAdClosed event received");
	
	}

	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialLoaded event received.");
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print(
			"HandleInterstitialFailedToLoad event received with message: " + args.Message);
			UnityAnalyticsCustomEvents.InterstitialBannerLoadFailed(args.Message);
	}
	
	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialOpened event received");
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialClosed event received");
		UnityAnalyticsCustomEvents.InterstitialBannerClosed();
	}
	
	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialLeftApplication event received");
		UnityAnalyticsCustomEvents.InterstitialBannerClicked();
	}
}
