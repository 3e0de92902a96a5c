/*
 * A shop button for the current special offer, laid out like the currency pack button with price,
 * count, no-ads label and promo star. Unlike that button it has no index; instead an inspector-set
 * IAPSource tells analytics where the purchase came from.
 */
using PrineRex.Analytics;
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Marketplace
{
    public class SpecialShopItemButton : TapButton
    {
        [SerializeField]
        private IAPSource source = IAPSource.PlayShop;

        [Space]
        [SerializeField]
        private Text priceText = null;

        [SerializeField]
        private Text counter = null;

        [SerializeField]
        private GameObject noAdsLabel = null;

        [SerializeField]
        private PromoStar promoStar = null;

        public string ItemID
        {
            get
            {
                return itemID;
            }
        }

        public IAPSource Source
        {
            get
            {
                return source;
            }
        }

        private string itemID;

        /// <summary>
        /// Sets ItemID first, so call this before reading ItemID; e.g. amount 500 shows x500.
        /// </summary>
        public void SetData(string itemID, int amount, bool noAds, float value)
        {
            this.itemID = itemID;

            counter.text = "x" + amount;

            noAdsLabel.SetActive(noAds);

            promoStar.SetValue(value);
        }

        public void SetPriceString(string priceString)
        {
            priceText.text = priceString;
        }

        /// <summary>
        /// Hides the button after base start-up.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            gameObject.SetActive(false);
        }

    }
}
