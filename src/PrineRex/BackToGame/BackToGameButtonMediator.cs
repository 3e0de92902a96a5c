/*
 * On click, logs an analytics event naming the tab the player is on, hides the prompt and switches
 * to the gameplay tab.
 */
using DG.Tweening;
using PrineRex.Analytics;
using PrineRex.Strange;
using PrineRex.Tab;
using UnityEngine;

namespace PrineRex.BackToGame
{
    public class BackToGameButtonMediator : TapButtonMediator<BackToGameButton>
    {
        [Inject] private ShowTabSignal showTab;
        [Inject] private HideBackToGameSignal hideBackToGame;
        [Inject] private IAnalyticsService analyticsService;
        [Inject] private TabModel tabModel;

        protected override void OnClick()
        {
            // Logged before the tab switch, so the parameter records the tab the player is
            // leaving.
            analyticsService.LogEvent(AnalyticsEvent
                .Create("BackToGameClick")
                .Parameter("tab", tabModel.currentTab.ToString()));
            hideBackToGame.Dispatch();
            showTab.Dispatch(TabType.Gameplay);
        }
    }
}
