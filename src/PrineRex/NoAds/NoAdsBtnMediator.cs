/*
 * Drives the remove-ads button. It refreshes the view on registration, and again whenever the
 * ads-removed or IAP-initialized signal fires. On click it stores the view's Source in
 * AnalyticsDataHelper, then asks IAPModel to purchase the product whose ID is
 * noAdsConfig.removeAdsID. Both listeners are added in OnRegister and removed in OnRemove, so
 * neither signal reaches this mediator after it is removed.
 */
using PrineRex.Ads;
using PrineRex.IAP;
using PrineRex.Strange;
using PrineRex.Analytics;

namespace PrineRex.NoAds
{
    public class NoAdsBtnMediator : TapButtonMediator<NoAdsBtn>
    {
        [Inject]
        NoAdsModel noAdsModel { get; set; }
        [Inject]
        AdsRemovedSignal adsRemoved { get; set; }
        [Inject]
        IAPModel iapModel { get; set; }
        [Inject]
        NoAdsConfig noAdsConfig { get; set; }
        [Inject]
        IAPInitializedSignal iapInitialized { get; set; }

        public override void OnRegister()
        {
            Refresh();
            adsRemoved.AddListener(OnAdsRemoved);
            iapInitialized.AddListener(OnIAPInitialized);
            base.OnRegister();
        }

        public override void OnRemove()
        {
            adsRemoved.RemoveListener(OnAdsRemoved);
            iapInitialized.RemoveListener(OnIAPInitialized);
            base.OnRemove();
        }

        protected override void OnClick()
        {
            AnalyticsDataHelper.iapSource = view.Source;
            iapModel.PurchaseProduct(noAdsConfig.removeAdsID);
        }

        void OnIAPInitialized()
        {
            Refresh();
        }

        void OnAdsRemoved()
        {
            Refresh();
        }

        void Refresh()
        {
            // Once NoAds is true, the button's GameObject is deactivated. The price below is still
            // written on every refresh, including the one that hides the button.
            if(noAdsModel.NoAds)
            {
                view.gameObject.SetActive(false);
            }
            view.SetPrice(iapModel.GetPriceString(noAdsConfig.removeAdsID));
        }
    }
}
