/*
 * Registers the back-to-game model and its two signals as singletons and pairs the prompt view and
 * its two buttons with their mediators. Initialize makes the model start listening to tab and
 * level pack signals.
 */
using PrineRex.Strange;

namespace PrineRex.BackToGame
{
    public class BackToGameModule : ContextModule
    {
        public override void MapBindings()
        {
            injectionBinder.Bind<BackToGameModel>().ToSingleton();
            injectionBinder.Bind<ShowBackToGameSignal>().ToSingleton();
            injectionBinder.Bind<HideBackToGameSignal>().ToSingleton();

            mediationBinder.BindView<BackToGameView>().ToMediator<BackToGameMediator>();
            mediationBinder.BindView<BackToGameButton>().ToMediator<BackToGameButtonMediator>();
            mediationBinder.BindView<CloseBackToGameButton>().ToMediator<CloseBackToGameButtonMediator>();
        }

        public override void Initialize()
        {
            injectionBinder.GetInstance<BackToGameModel>().Init();
        }
    }
}
