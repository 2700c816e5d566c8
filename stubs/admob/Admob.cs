// Stand-in for the mobile ad plugin: it shows nothing and reaches no network; each call writes one
// line of what a phone would show. An interstitial loads at once.
using UnityEngine;

namespace admob
{
    public delegate void AdmobEventHandler(string eventName, string msg);

    public static class AdmobEvent
    {
        public const string onAdLoaded = "onAdLoaded";
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public static class AdPosition
    {
        public const int TOP_CENTER = 1;
        public const int BOTTOM_CENTER = 4;
    }

    public class Admob
    {
        internal static Admob instance;
        bool interstitialReady;

        public event AdmobEventHandler bannerEventHandler;
        public event AdmobEventHandler interstitialEventHandler;

        public static Admob Instance() => instance ?? (instance = new Admob());

        /// <summary>
        /// Both IDs are ignored here and no request is made; the plugin itself hands them to the ad
        /// network to request ads.
        /// </summary>
        public void initAdmob(string bannerID, string fullID) => Debug.Log("admob: ready");

        public void showBannerRelative(AdSize size, int position, int marginY)
        {
            Debug.Log("admob: banner shown at the " + (position == AdPosition.TOP_CENTER ? "top" : "bottom"));
            bannerEventHandler?.Invoke("onAdLoaded", "");
        }

        public void removeBanner() => Debug.Log("admob: banner removed");

        public void loadInterstitial()
        {
            Debug.Log("admob: interstitial loaded");
            interstitialReady = true;
            interstitialEventHandler?.Invoke(AdmobEvent.onAdLoaded, "");
        }

        public bool isInterstitialReady() => interstitialReady;

        public void showInterstitial()
        {
            if (!interstitialReady) return;
            interstitialReady = false;
            Debug.Log("admob: interstitial shown");
        }
    }
}
