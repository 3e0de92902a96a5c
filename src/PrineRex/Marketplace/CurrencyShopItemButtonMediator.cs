/*
 * Keeps one currency shop button in step with the economy config, store prices and the no-ads
 * state, and starts the purchase on tap. Each of the three subscriptions made in OnRegister leads
 * to Refresh, and OnRemove drops the same three, so a removed button gets no further updates.
 */
using PrineRex.Analytics;
using PrineRex.Config;
using PrineRex.Economy;
using PrineRex.IAP;
using PrineRex.NoAds;
using PrineRex.Strange;
using PrineRex.Ads;

namespace PrineRex.Marketplace
{
    public class CurrencyShopItemButtonMediator : TapButtonMediator<CurrencyShopItemButton>
    {
        [Inject]
        private EconomyConfig economyConfig = null;

        [Inject]
        private IAPModel iapModel = null;

        [Inject]
        private IAPInitializedSignal iapInitialized = null;

        [Inject]
        private NoAdsModel noAdsModel = null;

        [Inject]
        private AdsRemovedSignal adsRemoved = null;

        public override void OnRegister()
        {
            economyConfig.OnChanged += OnConfigChanged;

            iapInitialized.AddListener(OnIAPInitialized);
            adsRemoved.AddListener(OnAdsRemoved);

            base.OnRegister();

            // Filled right away so the button is correct before any event arrives.
            Refresh();
        }

        public override void OnRemove()
        {
            economyConfig.OnChanged -= OnConfigChanged;

            iapInitialized.RemoveListener(OnIAPInitialized);
            adsRemoved.RemoveListener(OnAdsRemoved);

            base.OnRemove();
        }

        private void OnConfigChanged(AbstractConfig config)
        {
            Refresh();
        }

        private void OnIAPInitialized()
        {
            Refresh();
        }

        private void OnAdsRemoved()
        {
            Refresh();
        }

        private void Refresh()
        {
            // The button's sibling index picks the item, so the parent must not hold more of these
            // buttons than CurrencyItems has entries.
            var data = economyConfig.CurrencyItems[view.Index];

            // The no-ads label shows only if the item grants no-ads and the player has not already
            // removed ads.
            view.SetData(data.id, data.count, data.noAds && !noAdsModel.NoAds, data.value);
            // Runs after SetData because ItemID is only set there.
            view.SetPriceString(iapModel.GetPriceString(view.ItemID));
        }

        protected override void OnClick()
        {
            // The source is set before the purchase starts, so analytics attributes it to the
            // marketplace.
            AnalyticsDataHelper.iapSource = IAPSource.Marketplace;
            iapModel.PurchaseProduct(view.ItemID);
        }
    }
}
