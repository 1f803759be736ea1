/*
 * Checks which ad network each AdsManager placement falls back to, what the loading ad and the
 * rewarded videos do, the top banner, and the greying of the ad buttons. Each test reads the
 * console text an action prints through Output, which also runs a few frames afterwards. Tests set
 * the noFill flags on MobileAds, Advertisement and HeyzapAds to empty one network at a time. The
 * constructor takes the default manager and runs a few frames, so the manager's first frames have
 * already passed before a test acts.
 */
using System;
using GoogleMobileAds.Api;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// AdsManager on the stand-in networks, which fill every request unless a test sets no fill.
/// </summary>
public class AdsManagerTests : SceneTest
{
    /// <summary>
    /// These are the exact console lines each network prints when it shows an ad. Assertions
    /// compare them whole against the text Output returns, which it trims first.
    /// </summary>
    const string admob = "AdMob InterstitialAd shown: YOUR_ADMOB_INTERSTITIAL_ID", unity = "Unity Ads video shown", heyzap = "Heyzap interstitial shown";

    readonly AdsManager ads;

    public AdsManagerTests()
    {
        ads = AdsManager.defaultManager;
        // Run turns 0.05 s into whole frames by rounding seconds times PlayerLoop.frameRate.
        Run(0.05f);
    }

    [Fact]
    public void PlacementsShowTheFirstNetworkThatHasAnAd()
    {
        // Advertisement.Reset runs in the base constructor, so each test initialises Unity Ads
        // itself when it needs a Unity ad.
        Advertisement.Initialize("game", false);
        // With every network filling, pre-level and failure expect AdMob first, victory and pause
        // expect Unity first, and quit expects Heyzap first.
        Assert.Equal(admob, Output(ads.ShowPreLevelAd));
        Assert.Equal(admob, Output(ads.ShowFailureAd));
        Assert.Equal(unity, Output(ads.ShowVictoryAd));
        Assert.Equal(unity, Output(ads.ShowPauseAd));
        Assert.Equal(heyzap, Output(ads.ShowQuitAd));

        // After noFill is set, the interstitial is requested again so that the next AdMob load
        // comes back empty. Only then do pre-level and failure drop to Unity.
        MobileAds.noFill = true;
        Output(ads.RequestInterstitial);
        Assert.Equal(unity, Output(ads.ShowPreLevelAd));
        Assert.Equal(unity, Output(ads.ShowFailureAd));
        // With Unity Ads also empty, victory and pause fall through to Heyzap.
        Advertisement.noFill = true;
        Assert.Equal(heyzap, Output(ads.ShowVictoryAd));
        Assert.Equal(heyzap, Output(ads.ShowPauseAd));
        // Unity is refilled and Heyzap emptied. Fetch loads the Heyzap interstitial again under no
        // fill, so quit drops to Unity.
        Advertisement.noFill = false;
        HeyzapAds.noFill = true;
        HZInterstitialAd.Fetch();
        Assert.Equal(unity, Output(ads.ShowQuitAd));
    }

    [Fact]
    public void LoadingAdShowsThenLevelOneLoadsAndUnityAdsStartsAlsoWithoutAnAd()
    {
        // There are two passes: showloadingad while AdMob fills, and showloderad while it does
        // not. Each pass starts on a cleared loop with Unity Ads reset, so nothing from the first
        // pass carries over.
        foreach ((bool noFill, Action show) in new (bool, Action)[] { (false, ads.showloadingad), (true, ads.showloderad) })
        {
            PlayerLoop.Clear();
            Advertisement.Reset();
            MobileAds.noFill = noFill;
            string output = Output(show);
            // The loading interstitial line is printed only when AdMob fills. Level 1 loading and
            // Unity Ads starting are expected in both passes.
            Assert.Equal(!noFill, output.Contains("AdMob InterstitialAd shown: YOUR_ADMOB_LOADING_INTERSTITIAL_ID"));
            Assert.Equal(1, Application.loadedLevel);
            Assert.True(Advertisement.isInitialized);
        }
    }

    [Fact]
    public void FinishedVideosGrantTheirRewardsAndSkippedOnesNothing()
    {
        // Each row holds an action, the PlayerPrefs key it credits and the amount. In the fourth
        // row, isinteravialable is expected both to report true and to credit 100 cash.
        Advertisement.Initialize("game", false);
        (Action show, string key, int amount)[] rewards =
        {
            (ads.ShowUnityRewardedVideo, "cash", 500), (ads.ShowUnityRewardedVideo1, "MyCoins", 200),
            (ads.ShowUnityRewardedVideohealth, "cash", 200), (() => Assert.True(ads.isinteravialable()), "cash", 100),
            (ads.ShowAdmobRewarded, "TotCoin", 300),
        };
        // Each key is read before the action because earlier rows also add to cash. Each action
        // must print something and raise its key by exactly its amount.
        foreach ((Action show, string key, int amount) in rewards)
        {
            int before = PlayerPrefs.GetInt(key);
            Assert.NotEqual("", Output(show));
            Assert.Equal(before + amount, PlayerPrefs.GetInt(key));
        }
        Assert.True(ads.AdmobRewardedAvalaible());
        // A skipped Unity video credits nothing, so cash stays at 800, which is the 500 + 200 +
        // 100 credited by the rows above.
        Advertisement.result = ShowResult.Skipped;
        Output(ads.ShowUnityRewardedVideo);
        Assert.Equal(800, PlayerPrefs.GetInt("cash"));
    }

    [Fact]
    public void TopBannerIsRequestedShownAndHidden()
    {
        // No banner has been requested yet, so hiding and showing print nothing.
        Assert.Equal("", Output(ads.Hidebanner));
        Assert.Equal("", Output(ads.ShowBanner));
        ads.RequestBannerTop();
        Assert.Equal("AdMob banner shown at Top: YOUR_ADMOB_BANNER_ID", Output(ads.ShowBanner));
        Assert.Equal("AdMob banner hidden: YOUR_ADMOB_BANNER_ID", Output(ads.Hidebanner));
    }

    [Fact]
    public void AdButtonsGreyWhileTheirAdCannotPlayAndForTheirCooldown()
    {
        // Each button gets a single child, an overlay. Greyed reads that child's active flag, so
        // an active overlay means a greyed button.
        GameObject[] buttons = { new GameObject("Interstitial button"), new GameObject("Rewarded button") };
        foreach (GameObject button in buttons)
        {
            new GameObject("Overlay").transform.parent = button.transform;
        }
        // adbtn holds the interstitial button at index 0 and the rewarded button at index 1.
        Script<ActivateInteraction>().adbtn = buttons;
        // With AdMob empty and Unity Ads not initialised, both buttons grey.
        MobileAds.noFill = true;
        Output(ads.RequestInterstitial);
        Assert.True(Greyed(buttons[0]));
        Assert.True(Greyed(buttons[1]));

        MobileAds.noFill = false;
        Advertisement.Initialize("game", false);
        Output(ads.RequestInterstitial);
        Assert.False(Greyed(buttons[0]));
        Assert.False(Greyed(buttons[1]));

        // Showing both ads starts their cooldowns. The timed checks show the interstitial button
        // greyed until between 29.5 s and 30.5 s, and the rewarded button until between 59.5 s and
        // 60.5 s.
        ads.isinteravialable();
        ads.ShowUnityRewardedVideo();
        ads.RequestInterstitial();
        Run(29.5f);
        Assert.True(Greyed(buttons[0]));
        Run(1f);
        Assert.False(Greyed(buttons[0]));
        Assert.True(Greyed(buttons[1]));
        Run(29f);
        Assert.True(Greyed(buttons[1]));
        Run(1f);
        Assert.False(Greyed(buttons[1]));
    }

    static bool Greyed(GameObject button)
    {
        // Child 0 is the overlay added to each button above.
        return button.transform.GetChild(0).gameObject.activeSelf;
    }
}
