/*
 * Application context that assembles the framework from feature modules, covering config, windows
 * and level packs through economy, ads, IAP, analytics and notifications. AddModules registers
 * each module type with Add in the listed sequence. The constructor hands the hosting
 * MonoBehaviour view straight to TapContext.
 */
using JetBrains.Annotations;
using PrineRex.Ads;
using PrineRex.Analytics;
using PrineRex.AsyncLoader;
using PrineRex.Audio;
using PrineRex.BackToGame;
using PrineRex.Config;
using PrineRex.CrossPromo;
using PrineRex.Economy;
using PrineRex.FTUE;
using PrineRex.Gameplay;
using PrineRex.IAP;
using PrineRex.LevelPackEconomy;
using PrineRex.LevelPacks;
using PrineRex.Localization;
using PrineRex.LocalNotifications;
using PrineRex.Marketplace;
using PrineRex.NoAds;
using PrineRex.QuitGame;
using PrineRex.Rater;
using PrineRex.Result;
using PrineRex.Settings;
using PrineRex.Skins;
using PrineRex.Spin;
using PrineRex.Strange;
using PrineRex.Tab;
using PrineRex.TabNotifications;
using PrineRex.UI;
using PrineRex.Windows;
using UnityEngine;
using DeepLinksModule = PrineRex.DeepLinks.DeepLinksModule;

namespace PrineRex.Context
{
    [UsedImplicitly]
    public class FrameworkContext : TapContext<FrameworkContextInitializer>
    {
        public FrameworkContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void AddModules()
        {
            // Modules are added one per call, in exactly this sequence, starting with
            // ConfigModule.
            Add<ConfigModule>();
            Add<WindowModule>();
            Add<LevelPacksModule>();
            Add<GameplayModule>();
            Add<UIModule>();
            Add<TabModule>();
            Add<ResultModule>();
            Add<AsyncLoaderModule>();
            Add<EconomyModule>();
            Add<SkinsModule>();
            Add<MarketplaceModule>();
            Add<SettingsModule>();
            Add<LevelPackEconomyModule>();
            Add<BackToGameModule>();
            Add<QuitGameModule>();
            Add<FTUEModule>();
            Add<CrossPromoModule>();
            Add<LocalNotificationsModule>();
            Add<DeepLinksModule>();
            Add<RaterModule>();
            Add<LocalizationModule>();
            Add<AdsModule>();
            Add<NoAdsModule>();
            Add<AudioModule>();
            Add<IAPModule>();
            Add<AnalyticsModule>();
            Add<SpinModule>();
            Add<TabNotificationsModule>();
        }

        /// <summary>
        /// The context adds no bindings of its own; bindings come from the modules' MapBindings
        /// instead, as in CrossPromoModule and DeepLinksModule.
        /// </summary>
        protected override void MapBindings()
        {
        }

        protected override void PostBindings()
        {
        }
    }
}
