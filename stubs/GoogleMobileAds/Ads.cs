// Stand-in for the Google Mobile Ads plug-in for Unity (GoogleMobileAds.Api): banners and interstitials that load at
// once from any request and report their events with the ad itself as sender. Nothing is drawn; an interstitial is loaded
// until it is shown. Only what src/GoogleMobileAds lacks is here.
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>A banner placed at the top or bottom of the screen.</summary>
    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        /// <summary>Loads an ad and raises OnAdLoaded.</summary>
        public void LoadAd(AdRequest request)
        {
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public void Show() { }
        public void Hide() { }
    }

    /// <summary>A full-screen ad: loaded by LoadAd, shown once (opened then closed), then loaded again.</summary>
    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        bool m_loaded, m_destroyed;

        public InterstitialAd(string adUnitId) { }

        /// <summary>Loads an ad and raises OnAdLoaded; a destroyed ad does nothing.</summary>
        public void LoadAd(AdRequest request)
        {
            if (m_destroyed) return;
            m_loaded = true;
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return m_loaded; }

        /// <summary>Shows the loaded ad: OnAdOpening, then OnAdClosed when the player closes it; it must be loaded again.</summary>
        public void Show()
        {
            if (!m_loaded || m_destroyed) return;
            m_loaded = false;
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }

        /// <summary>Drops the ad; it raises no more events.</summary>
        public void Destroy()
        {
            m_destroyed = true;
            m_loaded = false;
        }
    }

    /// <summary>The targeting of one ad request, made by its Builder.</summary>
    public class AdRequest
    {
        AdRequest() { }

        public class Builder
        {
            readonly AdRequest m_request = new AdRequest();

            public Builder AddTestDevice(string deviceId) { return this; }
            public Builder AddKeyword(string keyword) { return this; }
            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) { return this; }
            public Builder AddExtra(string key, string value) { return this; }
            public Builder SetGender(Gender gender) { return this; }
            public Builder SetBirthday(DateTime birthday) { return this; }
            public AdRequest Build() { return m_request; }
        }
    }

    /// <summary>A banner size in density-independent pixels.</summary>
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public static readonly AdSize IABBanner = new AdSize(468, 60);
        public static readonly AdSize Leaderboard = new AdSize(728, 90);
        /// <summary>The screen's width, with a height chosen from it.</summary>
        public static readonly AdSize SmartBanner = new AdSize(0, 0);

        AdSize(int width, int height) { }
    }

    public enum AdPosition { Top, Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; internal set; }
    }

    /// <summary>What a custom native template ad loader reports (only named by src's IAdLoaderClient).</summary>
    public class CustomNativeEventArgs : EventArgs { }
}
