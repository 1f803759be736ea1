// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements), not Unity's code: only what AdsManager
// calls. Once initialised every placement is ready; a shown video prints a line and ends with result
// on the next frame. A test may set noFill and result.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>
        /// A test's switches: no placement is ready while noFill is set; a shown video ends with result.
        /// </summary>
        public static bool noFill;
        public static ShowResult result = ShowResult.Finished;

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady()
        {
            return isInitialized && !noFill;
        }

        public static bool IsReady(string placementId)
        {
            return IsReady();
        }

        public static void Show()
        {
            Show("video", new ShowOptions());
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Unity Ads " + placementId + " shown");
            ShowResult shown = result;
            PlayerLoop.Later(() => showOptions.resultCallback?.Invoke(shown));
        }

        /// <summary>
        /// For tests: not initialised, filled, and videos finish.
        /// </summary>
        public static void Reset()
        {
            isInitialized = false;
            noFill = false;
            result = ShowResult.Finished;
        }
    }
}
