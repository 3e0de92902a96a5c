/*
 * On click, logs the tab on which the player dismissed the prompt, then hides it. Unlike the other
 * button, it leaves the current tab unchanged.
 */
using PrineRex.Analytics;
using PrineRex.Strange;
using PrineRex.Tab;

namespace PrineRex.BackToGame
{
    public class CloseBackToGameButtonMediator : TapButtonMediator<CloseBackToGameButton>
    {
        [Inject] private HideBackToGameSignal hideBackToGame;
        [Inject] private IAnalyticsService analyticsService;
        [Inject] private TabModel tabModel;
        
        protected override void OnClick()
        {
            analyticsService.LogEvent(AnalyticsEvent
                .Create("BackToGameClose")
                .Parameter("tab", tabModel.currentTab.ToString()));
            hideBackToGame.Dispatch();
        }
    }
}
