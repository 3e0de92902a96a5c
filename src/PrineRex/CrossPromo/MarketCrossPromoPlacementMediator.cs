/*
 * Mediator for the marketplace placement. Besides the base refresh on registration, it logs a
 * try-show event and refreshes again each time the Marketplace tab shows, if the placement is
 * enabled.
 */
using PrineRex.Analytics;
using PrineRex.Tab;

namespace PrineRex.CrossPromo
{
    public class MarketCrossPromoPlacementMediator : AbstractCrossPromoPlacementMediator<MarketCrossPromoPlacementView>
    {
        [Inject]
        private TabShowingSignal tabShowing;
        [Inject]
        private CrossPromoConfig crossPromoConfig;

        public override void OnRegister()
        {
            tabShowing.AddListener(OnTabShowing);
            base.OnRegister();
        }

        public override void OnRemove()
        {
            // Unsubscribes so the signal stops calling this mediator after its view is gone.
            tabShowing.RemoveListener(OnTabShowing);
            base.OnRemove();
        }

        private void OnTabShowing(TabType tabType)
        {
            if (tabType == TabType.Marketplace && crossPromoConfig.IsPlacementEnabled(view.placement))
            {
                analyticsService.LogEvent(AnalyticsEvent.Create("CrossPromoTryShow")
                    .Parameter("placement", view.placement.ToString())
                    .DontLogTo("unity"));
                // Re-checks CanShow and, under RandomPerPlacement, may pick a different game.
                RefreshCrossPromo();
            }
        }
    }
}
