/*
 * Feeds the gameplay UI view two flags: whether the Gameplay tab is the one shown, and whether the
 * current level has been won. A win sets the won flag and each level load clears it, so the
 * buttons stay hidden from a win until the next load.
 */
using PrineRex.Strange;
using PrineRex.Tab;
using PrineRex.Utils.Structures;

namespace PrineRex.Gameplay.UI
{
    public class GameplayUIMediator : TapMediator<GameplayUIView>
    {
        [Inject]
        private TabShownSignal tabShown;
        [Inject]
        private GameplayWonSignal gamepalyWon;
        [Inject]
        private GameplayLoadedSignal gameplayLoaded;

        public override void OnRegister()
        {
            tabShown.AddListener(OnTabShown);
            gamepalyWon.AddListener(OnGameplayWon);
            gameplayLoaded.AddListener(OnGameplayLoaded);
        }

        public override void OnRemove()
        {
            tabShown.RemoveListener(OnTabShown);
            gamepalyWon.RemoveListener(OnGameplayWon);
            gameplayLoaded.RemoveListener(OnGameplayLoaded);
        }

        private void OnTabShown(TabType tabType)
        {
            view.SetGameplayTab(tabType == TabType.Gameplay);
        }

        private void OnGameplayWon(GameplayWinData data)
        {
            view.SetGameplayWon(true);
        }

        private void OnGameplayLoaded(Tuple<int, int> level)
        {
            view.SetGameplayWon(false);
        }
    }
}
