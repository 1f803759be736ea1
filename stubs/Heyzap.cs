// Stand-in for the Heyzap SDK, not Heyzap's code: only what AdsManager calls. A fetch makes an
// interstitial available, a shown one prints a line and is used up. A test may set HeyzapAds.noFill.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        /// <summary>
        /// A test's switch: while set, a fetch finds no ad.
        /// </summary>
        public static bool noFill;

        public static void Start(string publisherId, int options) { }
    }

    public static class HZInterstitialAd
    {
        static bool available;

        public static void Fetch()
        {
            available = !HeyzapAds.noFill;
        }

        public static bool IsAvailable()
        {
            return available;
        }

        public static void Show()
        {
            if (available)
            {
                available = false;
                Debug.Log("Heyzap interstitial shown");
            }
        }
    }
}
