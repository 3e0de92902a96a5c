/*
 * Connects the hint button to HintsModel. A click logs an enable or disable analytics event with
 * the current pack and level, sends ToggleHintSignal, then redraws the button's on state and price
 * from the model. The button is hidden on tutorial levels, and the call-to-action flag is passed
 * straight to the view.
 */
using PrineRex.Analytics;
using PrineRex.LevelPacks;
using PrineRex.Strange;
using PrineRex.Utils.Structures;

namespace PrineRex.Gameplay.UI
{
    public class HintsButtonMediator : TapButtonMediator<HintsButton>
    {
        [Inject]
        private GameplayLoadedSignal gameplayLoaded;
        [Inject]
        private LevelPacksConfig levelPacksConfig;
        [Inject] 
        private ToggleHintSignal toggleHint;
        [Inject]
        private HintsCTARefreshSignal hintsCTARefresh;
        [Inject]
        private HintsModel hintsModel;
        [Inject]
        private IAnalyticsService analyticsService;
        [Inject]
        private GameplayModel gameplayModel;
        
        public override void OnRegister()
        {
            gameplayLoaded.AddListener(OnGameplayLoaded);
            hintsCTARefresh.AddListener(OnHintsCTARefresh);
            base.OnRegister();
            
            // Draws the model's current state right away instead of waiting for the next level
            // load.
            Refresh();
        }

        public override void OnRemove()
        {
            gameplayLoaded.RemoveListener(OnGameplayLoaded);
            hintsCTARefresh.RemoveListener(OnHintsCTARefresh);
            base.OnRemove();
        }

        private void OnGameplayLoaded(Tuple<int, int> level)
        {
            // The button is hidden for tutorial levels and shown for all others.
            view.gameObject.SetActive(!levelPacksConfig.GetLevel(level).isTutorial);
            Refresh();
        }

        private void OnHintsCTARefresh(bool cta)
        {
            view.cta = cta;
        }
        
        private void Refresh()
        {
            view.SetActive(hintsModel.IsHintActive);
            view.SetHintPrice(hintsModel.GetHintPrice());
        }

        protected override void OnClick()
        {
            // The event name is chosen from the state before the toggle, so an off state means
            // this click enables hints.
            if (!hintsModel.IsHintActive)
            {
                analyticsService.LogEvent(AnalyticsEvent.Create("HintsEnable")
                    .Parameter("packID", gameplayModel.currentLevel.first)
                    .Parameter("levelID", gameplayModel.currentLevel.second));
            }
            else
            {
                analyticsService.LogEvent(AnalyticsEvent.Create("HintsDisable")
                    .Parameter("packID", gameplayModel.currentLevel.first)
                    .Parameter("levelID", gameplayModel.currentLevel.second));
            }
            
            toggleHint.Dispatch();
            // The model is read straight after dispatching, so the new state shows only if the
            // toggle has already run by then.
            Refresh();
        }
    }
}
