// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api): no ad network, no native views.
// An ad loads as soon as it is requested and shows at once; its events are raised synchronously
// (callers subscribe before they load, so none is missed), and an exception in a handler is logged,
// not thrown at the caller.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>Nothing to set up: no ad network is reached.</summary>
        public static void Initialize(string appId) { }

        /// <summary>Raises an ad event; an exception in a handler is logged and does not reach the caller.</summary>
        internal static void Raise<T>(EventHandler<T> handler, object sender, T args)
        {
            if (handler == null) return;
            try { handler(sender, args); }
            catch (Exception e) { UnityEngine.Debug.LogException(e); }
        }

        /// <summary>For tests: forgets the shared rewarded video (and its handlers).</summary>
        public static void Reset()
        {
            RewardBasedVideoAd.instance = null;
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        /// <summary>Full screen width, height chosen by the device.</summary>
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    /// <summary>A banner: shown as soon as it is loaded, until destroyed.</summary>
    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public bool IsVisible { get; private set; }

        public void LoadAd(AdRequest request) { IsVisible = true; }

        public void Destroy() { IsVisible = false; }
    }

    public class InterstitialAd
    {
        private bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { loaded = true; }

        public bool IsLoaded() { return loaded; }

        /// <summary>Opens and closes at once; an interstitial is good for one show.</summary>
        public void Show() { loaded = false; }
    }

    /// <summary>The shared rewarded video: a show plays it through and grants the reward.</summary>
    public class RewardBasedVideoAd
    {
        internal static RewardBasedVideoAd instance;
        private string adUnitId;

        public static RewardBasedVideoAd Instance
        {
            get { return instance ?? (instance = new RewardBasedVideoAd()); }
        }

        private RewardBasedVideoAd() { }

        public event EventHandler<EventArgs> OnAdLoaded;
        // Loading never fails and the user never leaves the app here: OnAdFailedToLoad and
        // OnAdLeavingApplication are never raised.
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            MobileAds.Raise(OnAdLoaded, this, EventArgs.Empty);
        }

        public bool IsLoaded() { return adUnitId != null; }

        public void Show()
        {
            if (adUnitId == null) return;
            adUnitId = null;
            MobileAds.Raise(OnAdOpening, this, EventArgs.Empty);
            MobileAds.Raise(OnAdStarted, this, EventArgs.Empty);
            MobileAds.Raise(OnAdRewarded, this, new Reward { Type = "coins", Amount = 1 });
            MobileAds.Raise(OnAdClosed, this, EventArgs.Empty);
        }
    }
}
