/*
 * Keeps the special offer button current and buys its item on tap. The item comes from
 * economyModel.GetSpecialItem rather than a config list, so the button shows whatever the model
 * returns at each Refresh. Refresh runs on register and whenever the economy config changes, the
 * store finishes initialising or ads are removed; OnRemove undoes those three subscriptions.
 */
using PrineRex.Analytics;
using PrineRex.Economy;
using PrineRex.IAP;
using PrineRex.NoAds;
using PrineRex.Windows;
using PrineRex.Strange;
using UnityEngine.Events;
using PrineRex.Config;
using PrineRex.Ads;

namespace PrineRex.Marketplace
{
    public class SpecialShopItemButtonMediator : TapButtonMediator<SpecialShopItemButton>
    {
        [Inject]
        private EconomyModel economyModel = null;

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
            // Only the listed events call this; a change inside the economy model alone does not
            // redraw the button.
            var current = economyModel.GetSpecialItem();

            // The no-ads label appears only while the player still sees ads.
            view.SetData(current.id, current.count, current.noAds && !noAdsModel.NoAds, current.value);
            view.SetPriceString(iapModel.GetPriceString(view.ItemID));
        }

        protected override void OnClick()
        {
            // Uses the view's configured source, so buttons placed in different shops report
            // different sources.
            AnalyticsDataHelper.iapSource = view.Source;
            iapModel.PurchaseProduct(view.ItemID);
        }
    }
}
