/*
 * Connects the daily spin button to the spin model: each frame it copies availability and
 * remaining time into the view, and a tap logs an analytics event and requests the spin window.
 */
using PrineRex.Analytics;
using PrineRex.Spin;
using PrineRex.Strange;

namespace PrineRex.Marketplace
{
    public class DailyShopItemButtonMediator : TapButtonMediator<DailyShopItemButton>
    {
        [Inject]
        private ShowSpinWindowSignal showSpinWindow = null;

        [Inject]
        private SpinModel spinModel = null;

        [Inject]
        private IAnalyticsService analyticsService = null;

        void Update()
        {
            view.Interactable = spinModel.IsDailySpinAvailable;
            view.SetTime(spinModel.TimeToNextDailySpin);
        }

        protected override void OnClick()
        {
            analyticsService.LogEvent(AnalyticsEvent.Create("DailySpinClick"));
            showSpinWindow.Dispatch(true);
        }
    }
}
