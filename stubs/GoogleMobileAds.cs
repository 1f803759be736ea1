// Stand-in for the Google Mobile Ads (AdMob) Unity plugin, not Google's code: only what AdsManager
// calls. Every request is filled and its events come on the next frame of the player loop, as the
// SDK calls back later; each ad shown prints one line. A test may set MobileAds.noFill.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// A test's switch: while set, every load fails.
        /// </summary>
        public static bool noFill;

        public static void Initialize(string appId) { }

        /// <summary>
        /// For tests: fills again, and a new rewarded video instance drops the old handlers.
        /// </summary>
        public static void Reset()
        {
            noFill = false;
            RewardBasedVideoAd.Instance = new RewardBasedVideoAd();
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class Reward : EventArgs { }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top }

    /// <summary>
    /// The stand-in's own base of the full-screen ads: a load raises OnAdLoaded, or OnAdFailedToLoad
    /// on no fill; Show uses the loaded ad up, prints a line and raises Shown's events and OnAdClosed.
    /// </summary>
    public abstract class FullScreenAd
    {
        readonly string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        protected FullScreenAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        protected void Load()
        {
            bool filled = !MobileAds.noFill;
            PlayerLoop.Later(() =>
            {
                loaded = filled;
                if (filled)
                {
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
                }
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                Debug.Log("AdMob " + GetType().Name + " shown: " + adUnitId);
                PlayerLoop.Later(() =>
                {
                    Shown();
                    OnAdClosed?.Invoke(this, EventArgs.Empty);
                });
            }
        }

        protected virtual void Shown() { }
    }

    public class InterstitialAd : FullScreenAd
    {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            Load();
        }
    }

    /// <summary>
    /// A shown video opens, starts, rewards and closes.
    /// </summary>
    public class RewardBasedVideoAd : FullScreenAd
    {
        public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        // Raised when the user clicks the ad, which nobody does here.
        public event EventHandler<EventArgs> OnAdLeavingApplication { add { } remove { } }

        internal RewardBasedVideoAd() : base("rewarded video") { }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load();
        }

        protected override void Shown()
        {
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request) { }

        public void Show()
        {
            Debug.Log("AdMob banner shown at " + position + ": " + adUnitId);
        }

        public void Hide()
        {
            Debug.Log("AdMob banner hidden: " + adUnitId);
        }
    }
}
