/*
 * Wires the gameplay feature into the context: models and signals become singletons, signals are
 * mapped to the commands they trigger, and view types are paired with their mediators. Initialize
 * runs after the bindings and calls HintsModel.Init.
 */
using UnityEngine;
using PrineRex.Strange;
using PrineRex.Skins;
using PrineRex.Gameplay.UI;

namespace PrineRex.Gameplay
{
    public class GameplayModule : ContextModule
    {
        public GameplayModule() { }

        public override void MapBindings()
        {
            // One GameplayModel and one HintsModel are shared by every command and mediator that
            // injects them.
            injectionBinder.Bind<GameplayModel>().ToSingleton();
            injectionBinder.Bind<HintsModel>().ToSingleton();

            injectionBinder.Bind<LoadGameplaySignal>().ToSingleton();
            injectionBinder.Bind<GameplayLoadedSignal>().ToSingleton();
            injectionBinder.Bind<StarsChangedSignal>().ToSingleton();
            injectionBinder.Bind<GameplayWonSignal>().ToSingleton();
            injectionBinder.Bind<ContinueGameplaySignal>().ToSingleton();
            injectionBinder.Bind<RestartGameplaySignal>().ToSingleton();
            injectionBinder.Bind<HintsCTARefreshSignal>().ToSingleton();

            // Each dispatch of a bound signal runs a new command instance; the signal's payload,
            // such as GameplayWinData or the level pair, is what those commands inject.
            commandBinder.Bind<ContinueGameplaySignal>().To<ContinueGameplayCommand>();
            commandBinder.Bind<RestartGameplaySignal>().To<RestartGameplayCommand>();
            commandBinder.Bind<LoadGameplaySignal>().To<LoadGameplayCommand>();
            commandBinder.Bind<GameplayWonSignal>().To<SaveLevelCompletedCommand>();
            // Both hint signals run the same command, which decides from HintsModel which TApi
            // event to send.
            commandBinder.Bind<HintActivatedSignal>().To<DispatchTApiHintCommand>();
            commandBinder.Bind<HintDeactivatedSignal>().To<DispatchTApiHintCommand>();
            commandBinder.Bind<ToggleHintSignal>().To<ToggleHintCommand>();
            commandBinder.Bind<LoadingGameplaySignal>().To<SetTApiCurrentSkinCommand>();

            // Each view type listed here gets the mediator paired with it.
            mediationBinder.BindView<FrameworkCamera>().ToMediator<FrameworkCameraMediator>();
            mediationBinder.BindView<PrineRex.Gameplay.GameplayView>().ToMediator<GameplayMediator>();
            mediationBinder.BindView<RestartButton>().ToMediator<RestartButtonMediator>();
            mediationBinder.BindView<HintsButton>().ToMediator<HintsButtonMediator>();
            mediationBinder.BindView<GameplayUIView>().ToMediator<GameplayUIMediator>();
            mediationBinder.BindView<GameplayStarsView>().ToMediator<GameplayStarsMediator>();
            mediationBinder.BindView<GameplayContinueButton>().ToMediator<GameplayContinueButtonMediator>();
            mediationBinder.BindView<LevelNumberView>().ToMediator<LevelNumberMediator>();
        }

        public override void Initialize()
        {
            injectionBinder.GetInstance<HintsModel>().Init();
        }
    }
}
