/*
 * Registers the purchase signals, the model and the Unity IAP service as singletons, and wires the
 * purchase flow. Starting a purchase shows the async loader. Completing one hides the loader and
 * runs the market-product and no-ads consumption commands. Initialize starts the model.
 */
using PrineRex.AsyncLoader;
using PrineRex.Strange;

namespace PrineRex.IAP
{
    public class IAPModule : ContextModule
    {
        public override void MapBindings()
        {
            injectionBinder.Bind<IAPInitializedSignal>().ToSingleton();

            injectionBinder.Bind<PurchaseInitiatedSignal>().ToSingleton();
            injectionBinder.Bind<PurchaseCompleteSignal>().ToSingleton();

            injectionBinder.Bind<IAPModel>().ToSingleton();
            injectionBinder.Bind<IIAPService>().To<UnityIAPService>().ToSingleton();

            mediationBinder.Bind<RestorePurchasesBtn>().To<RestorePurchasesBtnMediator>();
            
            // Both commands receive the same PurchaseResultData, and each one checks the status
            // itself.
            commandBinder.Bind<PurchaseCompleteSignal>()
                .To<TryConsumeMarketProductCommand>()
                .To<TryConsumeNoAdsCommand>();
            
            this.BindSignalToCommand<PurchaseInitiatedSignal, ShowAsyncLoaderCommand>();
            this.BindSignalToCommand<PurchaseCompleteSignal, HideAsyncLoaderCommand>();
        }

        public override void Initialize()
        {
            GetInstance<IAPModel>().Init();
        }
    }
}
