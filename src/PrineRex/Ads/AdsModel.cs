/*
 * Decides whether an ad may show and, if it may, asks the injected provider to show it.
 * Interstitial placements must also pass the no-ads flag, a count of levels loaded since the last
 * interstitial, a real-time interval and the playing safeguard; other placements only need the
 * provider to have an ad ready. Init must run first: it picks the limits and subscribes to the
 * gameplay-loaded signal and the provider's completion event. Successful shows and completions are
 * rebroadcast as AdShownSignal and AdCompleteSignal.
 */
using JetBrains.Annotations;
using PrineRex.Gameplay;
using PrineRex.NoAds;
using PrineRex.PlayerPrefs;
using PrineRex.Utils.Structures;
using UnityEngine;

namespace PrineRex.Ads
{
    [UsedImplicitly]
    public class AdsModel : IAdsModel
    {
        [Inject]
        private IAdsProviderService adsProvider;
        [Inject]
        private AdsConfig config;

        [Inject]
        private GameplayLoadedSignal gameplayLoaded;
        [Inject]
        private AdShownSignal adShown;
        [Inject]
        private AdCompleteSignal adComplete;
        [Inject]
        private NoAdsModel noAdsModel;

        /// <summary>
        /// Last loaded level. The level counter and lastAdTime both start at zero, so the first
        /// interstitial waits for the first-ad level count and for that many seconds since startup.
        /// </summary>
        private Tuple<int, int> currentLevel;
        private int levelsBeforeAd;
        private float timeBeforeAd;

        private int numLevelsSinceLastAd;
        private float lastAdTime;

        /// <summary>
        /// Stored flag that defaults to true. Init reads it and then writes false, so only the
        /// first launch uses the first-ad limits.
        /// </summary>
        private readonly BoolPP isNew = new BoolPP("Ads.IsNew", true);
        private readonly AdPlayingSafeguard safeguard = new AdPlayingSafeguard();

        public void Init()
        {
            // Must come before the flag is cleared, or even the first launch would get the
            // between-ads limits.
            SetLimits(isNew);
            isNew.Value = false;

            adsProvider.OnAdComplete += HandleAdComplete;
            gameplayLoaded.AddListener(OnGameplayLoaded);
        }

        private void OnGameplayLoaded(Tuple<int, int> level)
        {
            // Reloading a level that compares equal to the current one adds nothing, so with
            // levelsBetweenAds of 3, three differing level loads are needed after an interstitial.
            if (level != currentLevel) numLevelsSinceLastAd++;
            currentLevel = level;
        }

        public bool CanShow(AdPlacement placement, bool ignoreFill = false)
        {
            // Each check returns false early, so the provider is only asked about readiness once
            // every interstitial limit has passed.
            if (placement.IsInterstitial())
            {
                if (noAdsModel.NoAds) return false;

                if (!CheckLevelLimit()) return false;

                if (!CheckTimeLimit()) return false;

                if (!CheckAdPlayingSafeguard()) return false;
            }

            // Lets callers test the limits alone, even when the provider has no ad loaded.
            if (ignoreFill) return true;

            return adsProvider.IsAdReady(placement);
        }

        public bool TryShowAd(AdPlacement placement)
        {
            if (!CanShow(placement))
                return false;

            bool success = adsProvider.TryShowAd(placement);

            if (success)
            {
                // Counters are reset only after a successful interstitial, and the limits switch
                // to the between-ads values from then on.
                if (placement.IsInterstitial())
                {
                    ResetLevelCounter();
                    ResetTimeCounter();
                    SetLimits();
                }

                // Any successful show arms the safeguard, including a non-interstitial one, so it
                // can hold back the next interstitial.
                safeguard.AdShown();
            }

            if (success) adShown.Dispatch(new AdShowData(placement, adsProvider.ProviderID));

            return success;
        }

        private void HandleAdComplete(AdResultData data)
        {
            safeguard.AdComplete();
            adComplete.Dispatch(data);
        }

        private void SetLimits(bool isNew = false)
        {
            if (isNew)
            {
                levelsBeforeAd = config.levelsBeforeFirstAd;
                timeBeforeAd = config.timeBeforeFirstAd;
            }
            else
            {
                levelsBeforeAd = config.levelsBetweenAds;
                timeBeforeAd = config.timeBetweenAds;
            }
        }

        private void ResetLevelCounter()
        {
            numLevelsSinceLastAd = 0;
        }

        private void ResetTimeCounter()
        {
            lastAdTime = Time.realtimeSinceStartup;
        }

        private bool CheckLevelLimit()
        {
            return numLevelsSinceLastAd >= levelsBeforeAd;
        }

        private bool CheckTimeLimit()
        {
            return Time.realtimeSinceStartup - lastAdTime >= timeBeforeAd;
        }

        private bool CheckAdPlayingSafeguard()
        {
            return safeguard.CanShowAd;
        }
    }
}
