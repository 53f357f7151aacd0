/*
 * Wraps Google Mobile Ads: Start initializes the SDK, attaches this component's handlers to the
 * shared rewarded-video object and preloads an interstitial. Callers load a rewarded video with
 * RequestRewardedAds and show it with ShowRewardedAds, and when none is loaded an interstitial is
 * shown instead. A completed rewarded video reaches HandleOnAdRewarded, which passes the prize to
 * GameController. Banners are made on demand at the bottom of the screen, each new one replacing
 * the last, and each interstitial that is shown triggers loading of the next.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleAds : MonoBehaviour
{
    /// <summary>
    /// Kept so RequestBanner can destroy the previous banner before making another.
    /// </summary>
    private BannerView bannerView;
    /// <summary>
    /// Replaced by each RequestInterstitial call; only the newest object is checked and shown.
    /// </summary>
    private InterstitialAd interstitial;
    /// <summary>
    /// Holds RewardBasedVideoAd.Instance from Start; null before then.
    /// </summary>
    private RewardBasedVideoAd rewardBasedVideoAd;

    private string appId = "YOUR_ADMOB_APP_ID";
    private string bannerId = "YOUR_ADMOB_BANNER_ID";
    private string interstitialId = "YOUR_ADMOB_INTERSTITIAL_ID";
    private string rewardId = "YOUR_ADMOB_REWARDED_ID";

    // Start is called before the first frame update
    private void Start()
    {
        appId = "YOUR_ADMOB_APP_ID";
        bannerId = "YOUR_ADMOB_BANNER_ID";
        interstitialId = "YOUR_ADMOB_INTERSTITIAL_ID";
        rewardId = "YOUR_ADMOB_REWARDED_ID";

        // Initialized with appId before any ad object below is created or loaded.
        MobileAds.Initialize(appId);


        // Instance is the library's shared rewarded object, so the handlers are taken off again in
        // OnDestroy; otherwise a component of an earlier scene would grant the prize again.
        rewardBasedVideoAd = RewardBasedVideoAd.Instance;
        rewardBasedVideoAd.OnAdRewarded += HandleOnAdRewarded;
        rewardBasedVideoAd.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideoAd.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideoAd.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideoAd.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideoAd.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideoAd.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        // Only the interstitial is requested here; ShowInterstitialAd requests the next one.
        RequestInterstitial();
    }

    private void OnDestroy()
    {
        // Start may not have run, and then there is nothing to detach.
        if (rewardBasedVideoAd == null)
            return;
        rewardBasedVideoAd.OnAdRewarded -= HandleOnAdRewarded;
        rewardBasedVideoAd.OnAdLoaded -= HandleRewardBasedVideoLoaded;
        rewardBasedVideoAd.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideoAd.OnAdOpening -= HandleRewardBasedVideoOpened;
        rewardBasedVideoAd.OnAdStarted -= HandleRewardBasedVideoStarted;
        rewardBasedVideoAd.OnAdClosed -= HandleRewardBasedVideoClosed;
        rewardBasedVideoAd.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
    }

    // Returns an ad request with test devices registered.
    private AdRequest CreateAdRequest()
    {
        // Used only by RequestBanner; the interstitial and rewarded requests are built without
        // these test devices.
        return new AdRequest.Builder()
                .AddTestDevice("SIMULATOR")
                .AddTestDevice("YOUR_TEST_DEVICE_ID")
            .Build();
    }

    // Update is called once per frame
    private void Update()
    {
    }
    public void ShowRewardedAds()
    {
        ShowRewardBasedAd();
    }

    public void RequestRewardedAds()
    {
        // Loads through the library's shared rewarded object, so it works before Start has run.
        // ShowRewardedAds can show only what this has loaded.
        RewardBasedVideoAd.Instance.LoadAd(new AdRequest.Builder().Build(), rewardId);
    }


    private void ShowRewardBasedAd()
    {
        // Uses the field set in Start, so this must not run before Start. The fallback
        // interstitial grants no prize, because HandleOnAdRewarded is attached only to the
        // rewarded object.
        if (this.rewardBasedVideoAd.IsLoaded())
            this.rewardBasedVideoAd.Show();
        else
        {
            ShowInterstitialAd();
            Debug.LogError("Unity_rewarded video is not loaded yet");
        }
    }

    /// <summary>
    /// Loads a new banner on each call, replacing any earlier one.
    /// </summary>
    public void RequestBannerFromAbove()
    {
        RequestBanner();
    }
    private void RequestBanner()
    {
        Debug.LogError("Unity_RequestBanner");

        // Clean up banner ad before creating a new one.
        if (this.bannerView != null)
        {
            this.bannerView.Destroy();
        }

        // Create a smart banner at the bottom of the screen.
        this.bannerView = new BannerView(bannerId, AdSize.SmartBanner, AdPosition.Bottom);

        this.bannerView.LoadAd(this.CreateAdRequest());
    }
    private void RequestInterstitial()
    {
        // A new object for each request; IsLoaded stays false until its load finishes, so
        // ShowInterstitialAd called right after Start only prints.
        this.interstitial = new InterstitialAd(interstitialId);

        AdRequest request = new AdRequest.Builder().Build();

        this.interstitial.LoadAd(request);
    }

    public void ShowInterstitialAd()
    {
        // interstitial is assigned in Start, so calling this earlier throws. An interstitial shows
        // once, so the next one is requested right after.
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
            RequestInterstitial();
        }
        else
            print("Unity_Interstitial is not ready yet");
    }

    #region Banner callback handlers

    public void HandleAdLoaded(object sender, System.EventArgs args)
    {
        print("Unity_HandleAdLoaded event received");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("Unity_HandleFailedToReceiveAd event received with message: "
                            + args.Message);
    }

    public void HandleAdOpened(object sender, System.EventArgs args)
    {
        print("Unity_HandleAdOpened event received");
    }

    public void HandleAdClosed(object sender, System.EventArgs args)
    {
        print("Unity_HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, System.EventArgs args)
    {
        print("Unity_HandleAdLeftApplication event received");
    }
    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
        print("Unity_HandleInterstitialLoaded event received");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("Unity_HandleInterstitialFailedToLoad event received with message: "
                            + args.Message);
    }

    public void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
        print("Unity_HandleInterstitialOpened event received");
    }

    public void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        print("Unity_HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {
        print("Unity_HandleInterstitialLeftApplication event received");
    }
    #endregion

    #region RewardBasedVideo callback handlers

    /// <summary>
    /// The rewarded-video handlers below only print; Start attaches them next to
    /// HandleOnAdRewarded.
    /// </summary>
    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        print("Unity_HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print(
            "Unity_HandleRewardBasedVideoFailedToLoad event received with message: "
                             + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {
        print("Unity_HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
        print("Unity_HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        print("Unity_HandleRewardBasedVideoClosed event received");
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {
        print("Unity_HandleRewardBasedVideoLeftApplication event received");
    }

    /// <summary>
    /// Logs the reward's amount and type, then gives the prize in the game.
    /// </summary>
    void HandleOnAdRewarded(object sender, Reward reward)
    {
        Debug.Log(string.Format("you just got {0} {1}!", reward.Amount, reward.Type));

        // GameController.instance and its view must be set when the reward arrives, or this
        // throws.
        GameController.instance.view.RewardedVideoPrize();
    }

    #endregion
}
