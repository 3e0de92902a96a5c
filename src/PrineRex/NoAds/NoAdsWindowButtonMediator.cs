/*
 * Mediates a no-ads window button. It fills the view's price on registration and again when IAP
 * initializes. On click it tags the analytics source as the no-ads window and purchases either the
 * with-currency product or the plain remove-ads product. The choice comes from the view's
 * withCurrency flag, which is read on every refresh and every click, so the shown price and the
 * purchased product come from the same branch.
 */
using PrineRex.Analytics;
using PrineRex.IAP;
using PrineRex.Strange;

namespace PrineRex.NoAds
{
    public class NoAdsWindowButtonMediator : TapButtonMediator<NoAdsWindowButton>
    {
        [Inject]
        IAPModel iapModel { get; set; }
        [Inject]
        NoAdsConfig noAdsConfig { get; set; }
        [Inject]
        IAPInitializedSignal iapInitialized { get; set; }

        public override void OnRegister()
        {
            iapInitialized.AddListener(OnIAPInitialized);
            base.OnRegister();
            // Prices are read here at registration, and the IAP-initialized listener added above
            // reads them again once IAP reports it is ready.
            Refresh();
        }

        public override void OnRemove()
        {
            iapInitialized.RemoveListener(OnIAPInitialized);
            base.OnRemove();
        }

        protected override void OnClick()
        {
            AnalyticsDataHelper.iapSource = IAPSource.NoAdsWindow;
            if (view.withCurrency)
            {
                iapModel.PurchaseProduct(noAdsConfig.removeAdsWithCurrency.id);
            }
            else
            {
                iapModel.PurchaseProduct(noAdsConfig.removeAdsID);
            }
        }

        void OnIAPInitialized()
        {
            Refresh();
        }

        void Refresh()
        {
            // The with-currency branch also pushes the bonus count and the promo value into the
            // view; the plain branch sets only the price.
            if (view.withCurrency)
            {
                view.SetPrice(iapModel.GetPriceString(noAdsConfig.removeAdsWithCurrency.id));
                view.SetCurrencyAmount(noAdsConfig.removeAdsWithCurrency.count);
                view.SetValue(noAdsConfig.removeAdsWithCurrency.value);
            }
            else
            {
                view.SetPrice(iapModel.GetPriceString(noAdsConfig.removeAdsID));
            }
        }
    }
}
