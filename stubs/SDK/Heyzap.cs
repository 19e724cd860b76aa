// Stand-in for the Heyzap ads SDK: no ad network here. A fetch makes an ad available and tells the
// rewarded-ad listener "available"; showing a rewarded ad tells it the outcome the host has set.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        public static void Start(string publisherId, int options) { Debug.Log("Heyzap started"); }
        public static void ShowMediationTestSuite() { Debug.Log("Heyzap mediation test suite"); }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        /// <summary>Set by the host: "incentivized_result_complete", "incentivized_result_incomplete" or "fetch_failed".</summary>
        public static string outcome = "incentivized_result_complete";

        static AdDisplayListener listener;
        static bool available;

        public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }

        public static void Fetch()
        {
            available = outcome != "fetch_failed";
            listener?.Invoke(available ? "available" : "fetch_failed", "default");
        }

        public static bool IsAvailable() { return available; }

        public static void Show()
        {
            string state = available ? outcome : "failed";
            available = false;
            listener?.Invoke(state, "default");
        }
    }

    public static class HZInterstitialAd
    {
        static bool available;
        public static void Fetch() { available = true; }
        public static bool IsAvailable() { return available; }
        public static void Show() { available = false; }
    }

    public static class HZVideoAd
    {
        static bool available;
        public static void Fetch() { available = true; }
        public static bool IsAvailable() { return available; }
        public static void Show() { available = false; }
    }
}
