/*
 * Runs for each TryShowAdSignal with the injected placement. Focus and Level placements first give
 * cross-promo (and, for Level, the rater) a chance, and stop if one shows; every other placement
 * goes straight to the ads model. When an ad shows, the async loader signal is dispatched, and the
 * module hides it again on ad completion.
 */
using PrineRex.Analytics;
using PrineRex.AsyncLoader;
using PrineRex.CrossPromo;
using PrineRex.Gameplay;
using PrineRex.LevelPacks;
using PrineRex.Rater;
using PrineRex.Settings;
using PrineRex.Strange;

namespace PrineRex.Ads
{
    public class TryShowAdCommand : TapCommand
    {
        [Inject]
        private AdPlacement placement;

        [Inject]
        private IAdsModel adsModel;

        [Inject]
        private CrossPromoModel crossPromoModel;

        [Inject]
        private RaterModel raterModel;

        [Inject]
        private IAnalyticsService analyticsService;

        [Inject]
        private ShowAsyncLoaderSignal showAsyncLoader;

        [Inject]
        private GameplayModel gameplayModel;

        [Inject]
        private LevelPacksModel levelPacksModel;

        public override void Execute()
        {
            switch (placement)
            {
                case AdPlacement.Focus:
                    HandleFocusPlacement();
                    break;
                case AdPlacement.Level:
                    HandleLevelPlacement();
                    break;
                default:
                    TryShowAd();
                    break;
            }
        }

        private void HandleLevelPlacement()
        {
            // No ad after the last level of a pack while its reward (pack taken from the level's
            // first element) is still unclaimed.
            if (levelPacksModel.IsLevelLastInPack(gameplayModel.currentLevel) && !levelPacksModel.IsRewardClaimed(gameplayModel.currentLevel.first)) return;

            // Cross-promo comes before the rater, and whichever shows first ends the command, so
            // at most one of the three appears.
            if (crossPromoModel.TryShowInterstitial()) return;

            if (raterModel.TryShowRater()) return;

            TryShowAd();
        }

        private void HandleFocusPlacement()
        {
            if (crossPromoModel.TryShowInterstitial()) return;

            TryShowAd();
        }

        private void TryShowAd()
        {
            // Logs an attempt when the interstitial limits pass even if no ad is loaded, since
            // fill is ignored here; the real call below checks fill again.
            if (adsModel.CanShow(placement, true))
            {
                analyticsService.LogEvent(AnalyticsEvent.Create("AdTryShow").Parameter("placement", placement.ToString()).DontLogTo("unity"));
            }

            if (adsModel.TryShowAd(placement))
            {
                showAsyncLoader.Dispatch();
            }
        }
    }
}
