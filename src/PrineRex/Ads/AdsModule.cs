/*
 * Registers the ad signals, the model and the Appodeal-backed provider as singletons, and wires
 * two signals to commands: TryShowAdSignal runs TryShowAdCommand, and a completed ad hides the
 * async loader that the command shows. Initialize starts the model and provider and asks for a
 * focus ad whenever the app regains focus.
 */
using PrineRex.AsyncLoader;
using PrineRex.Strange;
using PrineRex.Utils.Behaviours;

namespace PrineRex.Ads
{
    public class AdsModule : ContextModule
    {
        public override void MapBindings()
        {
            injectionBinder.Bind<TryShowAdSignal>().ToSingleton();
            injectionBinder.Bind<AdShownSignal>().ToSingleton();
            injectionBinder.Bind<AdCompleteSignal>().ToSingleton();
            injectionBinder.Bind<AdsRemovedSignal>().ToSingleton();
            injectionBinder.Bind<IAdsModel>().To<AdsModel>().ToSingleton();
            injectionBinder.Bind<IAdsProviderService>().To<AppodealAdsProviderService>().ToSingleton();

            this.BindSignalToCommand<TryShowAdSignal, TryShowAdCommand>();
            this.BindSignalToCommand<AdCompleteSignal, HideAsyncLoaderCommand>();
        }

        public override void Initialize()
        {
            // The model subscribes to the provider's completion event in its Init, which here runs
            // before the provider's own Init.
            GetInstance<IAdsModel>().Init();
            GetInstance<IAdsProviderService>().Init();

            ApplicationFocusManager.ApplicationFocusChanged += (focus) =>
            {
                // Losing focus does nothing; only regaining it tries a Focus placement.
                if (!focus) return;

                GetInstance<TryShowAdSignal>().Dispatch(AdPlacement.Focus);
            };
        }
    }
}
