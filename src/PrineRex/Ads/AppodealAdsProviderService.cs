/*
 * Wraps the Appodeal SDK as an ads provider that shows interstitial and rewarded video ads and
 * reports each closed ad through OnAdComplete. Init starts a polling coroutine, disables the
 * configured networks, initializes the SDK for both ad types and registers this object as the
 * listener for both. TryShowAd checks readiness, caches the placement and asks the SDK to show it.
 * The SDK close callbacks only set two flags. The coroutine picks those flags up at the end of a
 * frame and dispatches an AdResultData carrying the cached placement, so Init must run before
 * results can be delivered.
 */
using System.Collections;
using AppodealAds.Unity.Api;
using JetBrains.Annotations;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;

namespace PrineRex.Ads
{
    [UsedImplicitly]
    public class AppodealAdsProviderService : IAdsProviderService, AppodealAds.Unity.Common.IInterstitialAdListener, AppodealAds.Unity.Common.IRewardedVideoAdListener
    {
        // dependencies
        [Inject]
        private AdsProviderConfig providerConfig;
        
        [Inject]
        private AppodealConfig appodealConfig;

        // common properties
        public UnityAction<AdResultData> OnAdComplete { get; set; }

        public string ProviderID => "Appodeal";

        // private properties
        private AdPlacement lastUsedPlacement;
        /// <summary>
        /// Set by the close callbacks and cleared by the coroutine, so OnAdComplete is raised from
        /// the coroutine loop rather than from inside the SDK callback.
        /// </summary>
        private bool shouldFireCallback;
        /// <summary>
        /// Outcome of the last closed ad; it is reset to false after each dispatch.
        /// </summary>
        private bool adFinished;

        public void Init()
        {
            // The coroutine is started before any SDK setup, so it is already polling when the
            // first close callback arrives.
            CoroutineManager.StartCoroutine(CheckIfAdComplete());

            foreach (var disabledNetwork in appodealConfig.DisabledNetworks)
            {
                Debug.Log($"[AppodealAdsProviderService] disabling network: {disabledNetwork}");
                Appodeal.disableNetwork(disabledNetwork);
            }
            
            Appodeal.disableLocationPermissionCheck();
            Appodeal.disableWriteExternalStoragePermissionCheck();
            // Both ad types are OR-ed into one flags value so a single initialize call covers
            // interstitials and rewarded videos.
            Appodeal.initialize(providerConfig.AppID, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
            Appodeal.setInterstitialCallbacks(this);
            Appodeal.setRewardedVideoCallbacks(this);
        }

        IEnumerator CheckIfAdComplete()
        {
            // Loops for as long as the coroutine runs and checks once per frame, so at most one
            // result is dispatched per frame; if two closes land before a check, only the latest
            // outcome is reported.
            while (true)
            {
                if (shouldFireCallback)
                {
                    shouldFireCallback = false;
                    // For example, a rewarded video closed with finished false yields
                    // AdResult.Failed, tagged with the placement cached by TryShowAd.
                    OnAdComplete.Dispatch(new AdResultData(lastUsedPlacement, adFinished ? AdResult.Finished : AdResult.Failed, ProviderID));
                    adFinished = false;
                }
                yield return new WaitForEndOfFrame();
            }
        }

        #region Appodeal Callbacks

        /// <summary>
        /// Only logs; the reward amount and name go nowhere, and the result comes solely from
        /// onRewardedVideoClosed.
        /// </summary>
        public void onRewardedVideoFinished(double amount, string name)
        {
            Debug.Log("[AppodealAdsProviderService] onRewardedVideoFinished");
        }

        public void onRewardedVideoClosed(bool finished)
        {
            Debug.Log($"[AppodealAdsProviderService] onRewardedVideoClosed. Finished: {finished}");
            shouldFireCallback = true;
            adFinished = finished;
        }

        public void onRewardedVideoLoaded(bool precache)
        {
            Debug.Log("[AppodealAdsProviderService] onRewardedVideoLoaded");
        }

        public void onRewardedVideoFailedToLoad()
        {
            Debug.Log("[AppodealAdsProviderService] onRewardedVideoFailedToLoad");
        }

        public void onRewardedVideoShown()
        {
            Debug.Log("[AppodealAdsProviderService] onRewardedVideoShown");
        }

        public void onRewardedVideoExpired()
        {
            Debug.Log("[AppodealAdsProviderService] onRewardedVideoExpired");
        }

        public void onInterstitialLoaded(bool isPrecache)
        {
            Debug.Log("[AppodealAdsProviderService] OnInterstitialLoaded");
        }

        public void onInterstitialFailedToLoad()
        {
            Debug.Log("[AppodealAdsProviderService] onInterstitialFailedToLoad");
        }

        public void onInterstitialShown()
        {
            Debug.Log("[AppodealAdsProviderService] onInterstitialShown");
        }

        public void onInterstitialClosed()
        {
            Debug.Log("[AppodealAdsProviderService] onInterstitialClosed");
            // An interstitial close is always reported as Finished.
            shouldFireCallback = true;
            adFinished = true;
        }

        public void onInterstitialClicked()
        {
            Debug.Log("[AppodealAdsProviderService] onInterstitialClicked");
        }

        public void onInterstitialExpired()
        {
            Debug.Log("[AppodealAdsProviderService] onInterstitialExpired");
        }
        #endregion
        
        #region Provider API methods

        public bool IsAdReady(AdPlacement placement)
        {
            if (placement.IsInterstitial())
            {
                // Readiness needs both a loaded interstitial and canShow for the placement's
                // configured ID. A placement that is neither interstitial nor rewarded falls
                // through to false.
                return Appodeal.isLoaded(Appodeal.INTERSTITIAL) && Appodeal.canShow(Appodeal.INTERSTITIAL, providerConfig.GetAdPlacementData(placement).ID);
            }

            if (placement.IsRewarded())
            {
                return Appodeal.isLoaded(Appodeal.REWARDED_VIDEO) && Appodeal.canShow(Appodeal.REWARDED_VIDEO, providerConfig.GetAdPlacementData(placement).ID);
            }
            
            return false;
        }

        public bool TryShowAd(AdPlacement placement)
        {
            if (!IsAdReady(placement))
            {
                return false;
            }
            
            // cache this info to get back after closing ad
            if (placement.IsInterstitial())
            {
                // The placement is cached before show, so the later close callback's result can be
                // tagged with it.
                lastUsedPlacement = placement;
                Appodeal.show(Appodeal.INTERSTITIAL, providerConfig.GetAdPlacementData(placement).ID);
            }
            else if (placement.IsRewarded())
            {
                lastUsedPlacement = placement;
                Appodeal.show(Appodeal.REWARDED_VIDEO, providerConfig.GetAdPlacementData(placement).ID);
            }
            else
            {
                return false;
            }

            return true;
        }
        
        #endregion
    }
}
