// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api): no ad network, no native views.
// An ad loads as soon as it is requested and shows at once; its events are raised synchronously
// (callers subscribe before they load, so none is missed), and an exception in a handler is logged,
// not thrown at the caller. Readable state: BannerView.All / IsVisible, MobileAds.Shown.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static string AppId { get; private set; }

        /// <summary>Every full-screen ad shown, as "interstitial AD_UNIT_ID" or "rewarded AD_UNIT_ID".</summary>
        public static readonly List<string> Shown = new List<string>();

        public static void Initialize(string appId) { AppId = appId; }

        /// <summary>Raises an ad event; an exception in a handler is logged and does not reach the caller.</summary>
        internal static void Raise<T>(EventHandler<T> handler, object sender, T args)
        {
            if (handler == null) return;
            try { handler(sender, args); }
            catch (Exception e) { UnityEngine.Debug.LogException(e); }
        }

        /// <summary>For tests: forgets the banners, the ads shown and the shared rewarded video (and its handlers).</summary>
        public static void Reset()
        {
            BannerView.All.Clear();
            Shown.Clear();
            RewardBasedVideoAd.instance = null;
        }
    }

    public class AdRequest
    {
        public List<string> TestDevices { get; private set; }

        public class Builder
        {
            private readonly List<string> testDevices = new List<string>();

            public Builder AddTestDevice(string deviceId) { testDevices.Add(deviceId); return this; }
            public AdRequest Build() { return new AdRequest { TestDevices = new List<string>(testDevices) }; }
        }
    }

    public class AdSize
    {
        /// <summary>Full screen width, height chosen by the device (-1 for both here).</summary>
        public static readonly AdSize SmartBanner = new AdSize(-1, -1);

        public AdSize(int width, int height) { Width = width; Height = height; }
        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    /// <summary>A banner: shown as soon as it is loaded, until hidden or destroyed.</summary>
    public class BannerView
    {
        /// <summary>Banners created and not destroyed yet (native views outlive scene loads).</summary>
        public static readonly List<BannerView> All = new List<BannerView>();

        public event EventHandler<EventArgs> OnAdLoaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            AdUnitId = adUnitId;
            Size = adSize;
            Position = position;
            All.Add(this);
        }

        public string AdUnitId { get; private set; }
        public AdSize Size { get; private set; }
        public AdPosition Position { get; private set; }
        public bool IsLoaded { get; private set; }
        public bool IsVisible { get; private set; }
        public bool IsDestroyed { get; private set; }

        public void LoadAd(AdRequest request)
        {
            if (IsDestroyed) return;
            IsLoaded = true;
            IsVisible = true;
            MobileAds.Raise(OnAdLoaded, this, EventArgs.Empty);
        }

        public void Show() { IsVisible = IsLoaded && !IsDestroyed; }
        public void Hide() { IsVisible = false; }

        public void Destroy()
        {
            IsDestroyed = true;
            IsVisible = false;
            All.Remove(this);
        }
    }

    public class InterstitialAd
    {
        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { AdUnitId = adUnitId; }

        public string AdUnitId { get; private set; }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            MobileAds.Raise(OnAdLoaded, this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        /// <summary>Opens and closes at once; an interstitial is good for one show.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            MobileAds.Shown.Add("interstitial " + AdUnitId);
            MobileAds.Raise(OnAdOpening, this, EventArgs.Empty);
            MobileAds.Raise(OnAdClosed, this, EventArgs.Empty);
        }

        public void Destroy() { loaded = false; }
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
            string shown = adUnitId;
            adUnitId = null;
            MobileAds.Shown.Add("rewarded " + shown);
            MobileAds.Raise(OnAdOpening, this, EventArgs.Empty);
            MobileAds.Raise(OnAdStarted, this, EventArgs.Empty);
            MobileAds.Raise(OnAdRewarded, this, new Reward { Type = "coins", Amount = 1 });
            MobileAds.Raise(OnAdClosed, this, EventArgs.Empty);
        }
    }
}
