/*
 * Each time GameplayLoadedSignal fires, the gameplay view rebuilds its link to the scene camera.
 * The level identifier sent with the signal is ignored.
 */
using PrineRex.Strange;
using PrineRex.Utils.Structures;

namespace PrineRex.Gameplay
{
    public class GameplayMediator : TapMediator<GameplayView>
    {
        [Inject]
        private GameplayLoadedSignal gameplayLoaded;

        public override void OnRegister()
        {
            gameplayLoaded.AddListener(OnGameplayLoaded);
        }

        public override void OnRemove()
        {
            gameplayLoaded.RemoveListener(OnGameplayLoaded);
        }

        private void OnGameplayLoaded(Tuple<int, int> level)
        {
            view.Refresh();
        }
    }
}
