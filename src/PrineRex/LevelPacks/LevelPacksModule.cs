/*
 * Registers the level pack bindings for the injection context. The two button factories are taken
 * from objects already in the scene, the model and four signals are shared singletons, and six
 * view types are paired with their mediators.
 */
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.LevelPacks
{
    public class LevelPacksModule : ContextModule
    {
        public override void MapBindings()
        {
            // FindObjectOfType returns null when no such active object exists, so the factories
            // must be in the scene when MapBindings runs.
            injectionBinder.Bind<LevelPackButtonFactory>().ToValue(Object.FindObjectOfType<LevelPackButtonFactory>());
            injectionBinder.Bind<LevelButtonFactory>().ToValue(Object.FindObjectOfType<LevelButtonFactory>());
            injectionBinder.Bind<LevelPacksModel>().ToSingleton();

            injectionBinder.Bind<ShowLevelPackSignal>().ToSingleton();
            injectionBinder.Bind<HideLevelPackSignal>().ToSingleton();
            injectionBinder.Bind<LevelPackUnlockedSignal>().ToSingleton();
            injectionBinder.Bind<SetLevelPackInfoRefreshPauseSignal>().ToSingleton();

            mediationBinder.BindView<LevelPackInfoView>().ToMediator<LevelPackInfoMediator>();
            mediationBinder.BindView<LevelPackButton>().ToMediator<LevelPackButtonMediator>();
            mediationBinder.BindView<LevelPacksView>().ToMediator<LevelPacksMediator>();
            mediationBinder.BindView<LevelPackView>().ToMediator<LevelPackMediator>();
            mediationBinder.BindView<CloseLevelPackButton>().ToMediator<CloseLevelPackButtonMediator>();
            mediationBinder.BindView<LevelButton>().ToMediator<LevelButtonMediator>();
        }
    }
}
