/*
 * Rate button view and its mediator. A click logs a RateClick analytics event, then calls
 * RaterModel.RateClicked, which forwards to the rater service and stores that rating was clicked.
 */
using PrineRex.Strange;

namespace PrineRex.Rater
{
    public class RateButton : TapButton
    {
    }

    public class RateButtonMediator : TapButtonMediator<RateButton>
    {
        [Inject]
        RaterModel raterModel { get; set; }
        [Inject]
        Analytics.IAnalyticsService analyticsService { get; set; }

        protected override void OnClick()
        {
            analyticsService.LogEvent(Analytics.AnalyticsEvent.Create("RateClick"));
            raterModel.RateClicked();
        }
    }
}
