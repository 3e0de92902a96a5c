/*
 * Mediator for ordinary placements; it logs a try-show event, without the "unity" destination,
 * whenever the placement is enabled in config.
 */
using PrineRex.Analytics;

namespace PrineRex.CrossPromo
{
    public class CrossPromoPlacementMediator : AbstractCrossPromoPlacementMediator<CrossPromoPlacementView>
    {
        [Inject]
        private CrossPromoConfig crossPromoConfig;

        public override void OnRegister()
        {
            if (crossPromoConfig.IsPlacementEnabled(view.placement))
            {
                analyticsService.LogEvent(AnalyticsEvent.Create("CrossPromoTryShow")
                    .Parameter("placement", view.placement.ToString())
                    .DontLogTo("unity"));
            }
            // Logged before the base refresh, so try-show precedes any show event.
            base.OnRegister();
        }
    }
}
