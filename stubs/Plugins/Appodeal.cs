// Stand-in for the Appodeal Unity SDK (AppodealAds.Unity.Api / .Common): every initialized ad type is always
// loaded; show "plays" the ad at once and reports back through the listener that was set.
using UnityEngine;

namespace AppodealAds.Unity.Common
{
    public interface IInterstitialAdListener
    {
        void onInterstitialLoaded(bool isPrecache);
        void onInterstitialFailedToLoad();
        void onInterstitialShown();
        void onInterstitialClosed();
        void onInterstitialClicked();
        void onInterstitialExpired();
    }

    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded(bool precache);
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(double amount, string name);
        void onRewardedVideoClosed(bool finished);
        void onRewardedVideoExpired();
    }
}

namespace AppodealAds.Unity.Api
{
    using AppodealAds.Unity.Common;

    public class Appodeal
    {
        public const int INTERSTITIAL = 3;
        public const int REWARDED_VIDEO = 128;

        static int initializedTypes;
        static IInterstitialAdListener interstitialListener;
        static IRewardedVideoAdListener rewardedListener;

        public static void disableNetwork(string network) => Debug.Log($"[appodeal] disable network {network}");
        /// <summary>
        /// Both do nothing in this stub, while in the SDK they turn off its Android permission
        /// checks for location and for writing external storage.
        /// </summary>
        public static void disableLocationPermissionCheck() { }
        public static void disableWriteExternalStoragePermissionCheck() { }

        public static void initialize(string appKey, int adTypes)
        {
            initializedTypes |= adTypes;
            Debug.Log($"[appodeal] initialize {appKey} types={adTypes}");
        }

        public static void setInterstitialCallbacks(IInterstitialAdListener listener) => interstitialListener = listener;
        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) => rewardedListener = listener;

        public static bool isLoaded(int adTypes) => adTypes != 0 && (initializedTypes & adTypes) == adTypes;
        public static bool canShow(int adTypes, string placement) => isLoaded(adTypes);

        public static bool show(int adTypes, string placement)
        {
            if (!canShow(adTypes, placement))
                return false;
            if (adTypes == INTERSTITIAL)
            {
                Debug.Log($"[appodeal] show interstitial {placement}");
                interstitialListener?.onInterstitialShown();
                interstitialListener?.onInterstitialClosed();
                return true;
            }
            if (adTypes == REWARDED_VIDEO)
            {
                Debug.Log($"[appodeal] show rewarded video {placement}");
                rewardedListener?.onRewardedVideoShown();
                // The SDK reports the reward amount and currency name set for the placement; this
                // stub always reports 1 and the placement name.
                rewardedListener?.onRewardedVideoFinished(1, placement);
                rewardedListener?.onRewardedVideoClosed(true);
                return true;
            }
            return false;
        }
    }
}
