/*
 * Controls the level spin button. Every frame it makes the view interactable only before the first
 * click, and only when the spin is free or a LevelSpin ad can be shown. A click logs an analytics
 * event, then either opens the spin window at once for a free spin or requests a LevelSpin ad. In
 * the ad case, the window opens from OnAdComplete once that ad reports Finished.
 */
using PrineRex.Ads;
using PrineRex.Spin;
using PrineRex.Strange;
using PrineRex.Analytics;

namespace PrineRex.Result
{
    public class LevelSpinButtonMediator : TapButtonMediator<LevelSpinButton>
    {
        [Inject]
        IAdsModel adsModel { get; set; }
        [Inject]
        SpinModel spinModel { get; set; }
        [Inject]
        ShowSpinWindowSignal showSpinWindow { get; set; }
        [Inject]
        AdCompleteSignal adComplete { get; set; }
        [Inject]
        IAnalyticsService analyticsService { get; set; }

        /// <summary>
        /// Set on the first click and not cleared here, so the button stays non-interactable for
        /// the rest of this mediator's life and cannot start a second spin or ad.
        /// </summary>
        bool clicked;

        public override void OnRegister()
        {
            adComplete.AddListener(OnAdComplete);
            base.OnRegister();
        }

        public override void OnRemove()
        {
            adComplete.RemoveListener(OnAdComplete);
            base.OnRemove();
        }

        void Update()
        {
            view.Interactable = !clicked && (view.IsSpinFree || adsModel.CanShow(AdPlacement.LevelSpin));
        }

        void OnAdComplete(AdResultData resultData)
        {
            // Results for other placements, and any LevelSpin result other than Finished, are
            // ignored. Only a finished LevelSpin ad opens the spin window.
            if(resultData.placement != AdPlacement.LevelSpin || resultData.result != AdResult.Finished)
                return;

            showSpinWindow.Dispatch(false);
        }

        protected override void OnClick()
        {
            clicked = true;
            analyticsService.LogEvent(AnalyticsEvent.Create("LevelSpinClick").Parameter("isFree", spinModel.IsLevelSpinFree));
            if(spinModel.IsLevelSpinFree)
            {
                showSpinWindow.Dispatch(false);
            }
            else
            {
                adsModel.TryShowAd(AdPlacement.LevelSpin);
            }
        }
    }
}
