/*
 * Registers the skins feature with the context. It binds the scene's two factories, the signals
 * and the model as shared instances, maps the signals to commands and pairs each view with its
 * mediator.
 */
using PrineRex.Api;
using PrineRex.Gameplay;
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.Skins
{
    public class SkinsModule : ContextModule
    {
        public override void MapBindings()
        {
            // Binds the instances found when the bindings are made, so both factories must already
            // be in the loaded scene.
            injectionBinder.Bind<SkinsCategoryFactory>().ToValue(Object.FindObjectOfType<SkinsCategoryFactory>());
            injectionBinder.Bind<SkinShopItemButtonFactory>().ToValue(Object.FindObjectOfType<SkinShopItemButtonFactory>());
            injectionBinder.Bind<ActiveSkinChangedSignal>().ToSingleton();
            injectionBinder.Bind<SkinUnlockedSignal>().ToSingleton();
            injectionBinder.Bind<SkinsModel>().ToSingleton();
            commandBinder.Bind<ToggleSkinSignal>().To<ToggleSkinCommand>();
            // A change of active skin runs both commands, the API-skin update first and then the
            // gameplay restart.
            commandBinder.Bind<ActiveSkinChangedSignal>().To<SetTApiCurrentSkinCommand>().To<RestartGameplayCommand>();
            mediationBinder.BindView<SkinShopItemButton>().ToMediator<SkinShopItemButtonMediator>();
            mediationBinder.BindView<SkinsCategoryView>().ToMediator<SkinsCategoryMediator>();
            mediationBinder.BindView<SkinsShopView>().ToMediator<SkinsShopMediator>();
        }
    }
}
