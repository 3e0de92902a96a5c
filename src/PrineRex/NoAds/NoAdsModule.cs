/*
 * Registers NoAdsModel as one shared instance, pairs the three no-ads views with their mediators,
 * and runs TryShowNoAdsWindowCommand each time AdCompleteSignal fires.
 */
using PrineRex.Ads;
using PrineRex.Strange;

namespace PrineRex.NoAds
{
    public class NoAdsModule : ContextModule
    {
        public override void MapBindings()
        {
            injectionBinder.Bind<NoAdsModel>().ToSingleton();

            mediationBinder.BindView<NoAdsBtn>().ToMediator<NoAdsBtnMediator>();
            mediationBinder.BindView<NoAdsWindow>().ToMediator<NoAdsWindowMediator>();
            mediationBinder.BindView<NoAdsWindowButton>().ToMediator<NoAdsWindowButtonMediator>();

            BindSignalToCommand<AdCompleteSignal, TryShowNoAdsWindowCommand>();
        }
    }
}
