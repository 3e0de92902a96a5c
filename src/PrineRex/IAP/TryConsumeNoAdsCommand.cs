/*
 * After a successful purchase, removes ads when the product id matches either no-ads product. The
 * variant with currency also grants its configured currency amount.
 */
using PrineRex.Economy;
using PrineRex.NoAds;
using PrineRex.Strange;

namespace PrineRex.IAP
{
    public class TryConsumeNoAdsCommand : TapCommand
    {
        [Inject]
        private PurchaseResultData result;

        [Inject]
        private NoAdsModel noAdsModel;

        [Inject]
        private NoAdsConfig noAdsConfig;

        [Inject]
        private EconomyModel economyModel;

        public override void Execute()
        {
            if (result.status != PurchaseStatus.Success)
                return;

            // The two checks are independent, so an id that matched both would set no-ads twice
            // and also add the currency.
            if (result.productID == noAdsConfig.removeAdsID)
            {
                noAdsModel.SetNoAds();
            }

            if (result.productID == noAdsConfig.removeAdsWithCurrency.id)
            {
                noAdsModel.SetNoAds();
                economyModel.AddCurrency(noAdsConfig.removeAdsWithCurrency.count);
            }
        }
    }
}
