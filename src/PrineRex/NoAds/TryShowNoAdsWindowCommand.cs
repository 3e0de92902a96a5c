/*
 * Runs on each completed ad and offers the no-ads window after an interstitial that did not fail;
 * other placements are ignored.
 */
using PrineRex.Ads;
using PrineRex.Strange;

namespace PrineRex.NoAds
{
    public class TryShowNoAdsWindowCommand : TapCommand
    {
        [Inject]
        private AdResultData adResultData = null;

        [Inject]
        private NoAdsModel noAdsModel = null;

        public override void Execute()
        {
            if (adResultData.placement.IsInterstitial() && adResultData.result != AdResult.Failed)
            {
                // The returned bool is ignored; NoAdsModel's limits decide whether the window
                // actually appears.
                noAdsModel.TryShowWindow();
            }
        }
    }
}
