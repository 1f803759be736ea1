/*
 * Lazily created singleton that wraps three ad networks: Google Mobile Ads for a banner, two
 * interstitials and a rewarded video, Heyzap for interstitials, and Unity Ads for plain and
 * rewarded videos. The private constructor runs on the first read of defaultManager. It starts
 * AdMob and Heyzap, requests the first interstitial and rewarded video, and wires the
 * rewarded-video events. The Show*Ad methods pick a network for each game moment in a fixed
 * fallback order. Rewards are added to PlayerPrefs counters, and the static iswait and iswaitA
 * flags set here are cleared again by ActivateInteraction.
 */
using GoogleMobileAds.Api;
using Heyzap;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using System;
public class AdsManager
{
    private static AdsManager _manager = null;
    public string admobAppID = "YOUR_ADMOB_APP_ID";
    public string admobBannerID = "YOUR_ADMOB_BANNER_ID";
    public string admobInterstitialID = "YOUR_ADMOB_INTERSTITIAL_ID";
    public string admobLoadingInterstitialID = "YOUR_ADMOB_LOADING_INTERSTITIAL_ID";
    public string admobRewardedID = string.Empty;

    public string heyzapPublisherID = "YOUR_HEYZAP_PUBLISHER_ID";

    public string unityGameID = "YOUR_UNITY_GAME_ID";

    private bool testMode = false;
    private BannerView bannerView;
    private InterstitialAd interstitial;
    private InterstitialAd loadingInterstitial;
    private RewardBasedVideoAd rewardBasedVideo;

    private string SceneToLoad = string.Empty;
    private System.Action<RewardedAdResult> _handler;
    private bool shouldFetchNewAd = false;
    private bool UnityInitialized = false;
    private bool HeyzapInitialized = false;
    private bool bannerInitialized = false;
    public static bool iswait;
    public static bool iswaitA;
    public static string msg;
    /// <summary>
    /// MobileAds.Initialize runs before any request. The rewarded handlers are attached before the
    /// first LoadAd, so events from that load reach them. Because the constructor runs only once,
    /// each handler is attached once.
    /// </summary>
    private AdsManager()
    {
        MobileAds.Initialize(admobAppID);
        RequestInterstitial();
        Heyzap.HeyzapAds.Start(heyzapPublisherID, HeyzapAds.FLAG_NO_OPTIONS);
        HZInterstitialAd.Fetch();
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
        RequestRewardBasededVideo();
    }

    /// <summary>
    /// Only the first read constructs the manager, and every later read returns that same instance.
    /// </summary>
    public static AdsManager defaultManager
    {
        get
        {
            if (_manager == null)
            {
                _manager = new AdsManager();
            }

            return _manager;
        }
    }

    private BannerView bannerViewTop;
    /// <summary>
    /// Writes bannerView, not bannerViewTop, so ShowBanner and HideBanner act on this banner. Each
    /// call replaces the reference with a newly created BannerView.
    /// </summary>
    public void RequestBannerTop()
    {
        bannerView = new BannerView(admobBannerID, AdSize.Banner, AdPosition.Top);
        AdRequest requestBanner = new AdRequest.Builder().Build();
        bannerView.LoadAd(requestBanner);
    }
    public void ShowBanner()
    {
        // Does nothing until RequestBannerTop has created a banner.
        bannerView?.Show();
    }
    public void Hidebanner()
    {
        HideBanner();
    }
    /// <summary>
    /// Creates a new InterstitialAd object on every call. An AdMob interstitial can be shown only
    /// once, so a fresh one is needed after each Show.
    /// </summary>
    public void RequestInterstitial()
    {
        interstitial = new InterstitialAd(admobInterstitialID);
        AdRequest requestIntertitial = new AdRequest.Builder().Build();
        interstitial.LoadAd(requestIntertitial);
    }
    /// <summary>
    /// The attached handlers make this interstitial run by itself: it shows as soon as it loads,
    /// and scene 1 loads when it closes or fails to load. showloderad and showloadingad both start
    /// this flow.
    /// </summary>
    public void RequestInterstitial1()
    {
        loadingInterstitial = new InterstitialAd(admobLoadingInterstitialID);
        loadingInterstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        loadingInterstitial.OnAdClosed += HandleOnAdClosed;
        loadingInterstitial.OnAdLoaded += HandleOnAdLoaded;
        AdRequest requestLoadingInterstitial = new AdRequest.Builder().Build();
        loadingInterstitial.LoadAd(requestLoadingInterstitial);
    }
    /// <summary>
    /// Tries the AdMob interstitial first and otherwise falls to Unity Ads. ShowUnityAd checks
    /// readiness itself, so this path may show nothing. interstitial is never null here because the
    /// constructor already requested one.
    /// </summary>
    public void ShowPreLevelAd()
    {
        if (interstitial.IsLoaded())
        {
            ShowAdmobInterstitial();
        }
        else
        {
            ShowUnityAd();
        }
    }
    IEnumerable loadlevel()
    {
        yield return new WaitForSeconds(2);
        Application.LoadLevel(2);
    }
    /// <summary>
    /// Uses the same order as ShowPreLevelAd. If neither network is ready, nothing is shown.
    /// </summary>
    public void ShowFailureAd()
    {
        if (interstitial.IsLoaded())
        {
            ShowAdmobInterstitial();
        }
        else if (Advertisement.IsReady())
        {
            ShowUnityAd();
        }
    }
    /// <summary>
    /// Tries Unity Ads first and falls back to Heyzap; ShowHeyzapInterstitial still fetches when
    /// nothing is available.
    /// </summary>
    public void ShowVictoryAd()
    {
        if (Advertisement.IsReady())
        {
            ShowUnityAd();
        }
        else
        {
            ShowHeyzapInterstitial();
        }
    }
    /// <summary>
    /// Uses the same order as the victory ad.
    /// </summary>
    public void ShowPauseAd()
    {
        if (Advertisement.IsReady())
        {
            ShowUnityAd();
        }
        else
        {
            ShowHeyzapInterstitial();
        }
    }
    /// <summary>
    /// Tries Heyzap first, then Unity Ads. When neither is ready nothing is shown, and unlike
    /// ShowHeyzapInterstitial no fetch is queued.
    /// </summary>
    public void ShowQuitAd()
    {
        if (HZInterstitialAd.IsAvailable())
        {
            ShowHeyzapInterstitial();
        }
        else if (Advertisement.IsReady())
        {
            ShowUnityAd();
        }
    }
    public void showloderad()
    {
        RequestInterstitial1();
    }

    /// <summary>
    /// Shows without checking IsLoaded, so callers check first, as ShowPreLevelAd and ShowFailureAd
    /// do. It then requests a replacement at once.
    /// </summary>
    public void ShowAdmobInterstitial(string targetScene = "")
    {
        interstitial.Show();
        RequestInterstitial();
    }
    public void showloadingad()
    {
        RequestInterstitial1();
    }
    /// <summary>
    /// Whether the loading ad fails or is closed, scene 1 is loaded, so the loading flow always
    /// goes on. These two handlers are the only place where Unity Ads is initialized.
    /// </summary>
    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(unityGameID, testMode);
        }
        Application.LoadLevel(1);
    }
    public void HandleOnAdClosed(object sender, System.EventArgs args)
    {
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(unityGameID, testMode);
        }
        Application.LoadLevel(1);
    }
    /// <summary>
    /// Shows the loading interstitial the moment it finishes loading.
    /// </summary>
    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        loadingInterstitial.Show();
    }
    private void RequestRewardBasededVideo()
    {
        AdRequest requestRewardBasedVideo = new AdRequest.Builder().Build();
        // The ad unit id is passed here, on each load, rather than when the shared instance is
        // created.
        rewardBasedVideo.LoadAd(requestRewardBasedVideo, admobRewardedID);
    }
    #region RewardBasedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    /// <summary>
    /// Requests the next rewarded video once the current one closes, so another is ready for the
    /// next call.
    /// </summary>
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        RequestRewardBasededVideo();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // Calls the callback stored by ShowAdmobRewardedVideo, always with Finished.
        _handler(RewardedAdResult.Finished);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }

    #endregion
    public void ShowHeyzapInterstitial()
    {
        if (HZInterstitialAd.IsAvailable())
        {
            HZInterstitialAd.Show();
        }
        // Fetch runs whether or not an ad was shown, so the next Heyzap interstitial is queued.
        HZInterstitialAd.Fetch();
    }


    public void ShowUnityAd()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

    /// <summary>
    /// If no video is loaded, nothing is shown and the handler is not stored.
    /// </summary>
    public void ShowAdmobRewardedVideo(System.Action<RewardedAdResult> handler)
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
            _handler = handler;
        }
    }
    public void HideBanner()
    {
        bannerView?.Hide();
    }
    /// <summary>
    /// These three methods differ only in their result callback. Each sets iswait right after Show,
    /// which starts the 60-second cooldown on adbtn[1] in ActivateInteraction.
    /// </summary>
    public void ShowUnityRewardedVideo()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;
        if (Advertisement.IsReady("rewardedVideo"))
        {
            MonoBehaviour.print("rewarded");
            Advertisement.Show("rewardedVideo", options);
            iswait = true;
        }

    }
    public void ShowUnityRewardedVideo1()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhandler1;
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", options);
            iswait = true;
        }

    }
    public void ShowUnityRewardedVideohealth()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhandlerhealth;
        if (Advertisement.IsReady("rewardedVideo"))
        {
            MonoBehaviour.print("rewarded");
            Advertisement.Show("rewardedVideo", options);
            iswait = true;
        }

    }
    /// <summary>
    /// Despite its name, this shows the interstitial when one is loaded. It grants 100 "cash" at
    /// show time, before any result is known, and sets iswaitA, which starts the 30-second cooldown
    /// on adbtn[0]. When nothing is loaded it returns false and grants nothing.
    /// </summary>
    public bool isinteravialable()
    {
        if (interstitial.IsLoaded())
        {
            // GetInt returns 0 for a missing key, so on a fresh install this stores 100.
            PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 100);
            interstitial.Show();
            iswaitA = true;
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Only a Finished result pays, adding 500 to "cash"; Skipped and Failed add nothing.
    /// </summary>
    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 500);
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                MonoBehaviour.print("Failed");
                break;
        }
    }
    /// <summary>
    /// Adds 200 to the separate "MyCoins" counter, not to "cash".
    /// </summary>
    void AdCallbackhandler1(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins") + 200);

                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                MonoBehaviour.print("Failed");
                break;
        }
    }
    /// <summary>
    /// A finished video adds 200 to "cash".
    /// </summary>
    void AdCallbackhandlerhealth(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 200);
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                MonoBehaviour.print("Failed");
                break;
        }
    }
    /// <summary>
    /// Overload for the AdMob rewarded path. ShowAdmobRewarded selects it through the
    /// Action&lt;RewardedAdResult&gt; parameter type. Finished adds 300 to "TotCoin".
    /// </summary>
    void AdCallbackhandler(RewardedAdResult result)
    {
        switch (result)
        {
            case RewardedAdResult.Finished:
                PlayerPrefs.SetInt("TotCoin", PlayerPrefs.GetInt("TotCoin") + 300);
                break;
            case RewardedAdResult.Skipped:

                break;
            case RewardedAdResult.Failed:

                break;
        }
    }

    public bool AdmobRewardedAvalaible()
    {
        return rewardBasedVideo.IsLoaded();
    }

    public void ShowUnityRewarded()
    {
        ShowUnityRewardedVideo();
    }

    public void ShowAdmobRewarded()
    {
        ShowAdmobRewardedVideo(AdCallbackhandler);
    }




    /// <summary>
    /// Returns true only when an interstitial object exists and has finished loading.
    /// </summary>
    public bool AdmobAvailable()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Checks the Unity "rewardedVideo" placement, the same one the three ShowUnityRewardedVideo
    /// methods show.
    /// </summary>
    public bool rewardedVideoAvailable()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
