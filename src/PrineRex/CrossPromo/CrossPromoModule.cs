/*
 * Binds CrossPromoModel as a singleton and pairs each placement view type with its mediator. On
 * Initialize it calls the model's Init, which picks the randomizer and starts loading images.
 */
using PrineRex.Analytics;
using PrineRex.Audio;
using PrineRex.LevelPacks;
using PrineRex.Localization;
using PrineRex.Skins;
using PrineRex.Strange;
using PrineRex.Tab;
using PrineRex.Utils.Behaviours;
using PrineRex.Windows;
using UnityEngine;

namespace PrineRex.CrossPromo
{
    public class CrossPromoModule : ContextModule
    {
        public override void MapBindings()
        {
            injectionBinder.Bind<CrossPromoModel>().ToSingleton();
            mediationBinder.BindView<CrossPromoPlacementView>().ToMediator<CrossPromoPlacementMediator>();
            
            // Marketplace is a separate tab
            mediationBinder.BindView<MarketCrossPromoPlacementView>()
                .ToMediator<MarketCrossPromoPlacementMediator>();
        }

        public override void Initialize()
        {
            // Runs after MapBindings, once the model and its injected config can be resolved.
            injectionBinder.GetInstance<CrossPromoModel>().Init();
        }
    }
}
