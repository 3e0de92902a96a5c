/*
 * Pairs each of the five marketplace view types with its mediator, so when such a view is created
 * the binder attaches the matching mediator, which then receives its injected models and signals.
 */
using UnityEngine;

namespace PrineRex.Marketplace
{
    public class MarketplaceModule : PrineRex.Strange.ContextModule
    {
        public override void MapBindings()
        {
            mediationBinder.BindView<CurrencyShopItemButton>().ToMediator<CurrencyShopItemButtonMediator>();
            mediationBinder.BindView<RewardedShopItemButton>().ToMediator<RewardedShopItemButtonMediator>();
            mediationBinder.BindView<SpecialShopItemButton>().ToMediator<SpecialShopItemButtonMediator>();
            mediationBinder.BindView<DailyShopItemButton>().ToMediator<DailyShopItemButtonMediator>();
            mediationBinder.BindView<NoCurrencyWindow>().ToMediator<NoCurrencyWindowMediator>();
        }
    }
}
