/*
 * After a successful purchase, passes the product id to the economy model's currency-shop
 * consumption and plays the in-app purchase sound. Failed purchases do nothing.
 */
using PrineRex.Audio;
using PrineRex.Economy;
using PrineRex.Strange;

namespace PrineRex.IAP
{
    public class TryConsumeMarketProductCommand : TapCommand
    {
        [Inject]
        private PurchaseResultData purchaseResult;

        [Inject]
        private EconomyModel economyModel;

        [Inject]
        private AudioPlayerModel audioPlayerModel;
        
        [Inject]
        private AudioClipsConfig audioClipsConfig;

        public override void Execute()
        {
            if (purchaseResult.status != PurchaseStatus.Success)
                return;

            // The return value is ignored, so the sound plays on every success whether or not the
            // id matched a currency item.
            economyModel.TryConsumeCurrencyShopItem(purchaseResult.productID);
            audioPlayerModel.PlaySfx(audioClipsConfig.inAppPurchase);
        }
    }
}
