/*
 * A shop button that shows one currency pack: its price text, an "x" count, a no-ads label and a
 * promo star. Its mediator fills it through SetData and then SetPriceString, and reads ItemID back
 * when a purchase starts.
 */
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Marketplace
{
    public class CurrencyShopItemButton : TapButton
    {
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


        /// <summary>
        /// Position among the parent's children; the mediator uses it as the index into the
        /// configured currency items, so sibling order must follow config order.
        /// </summary>
        public int Index
        {
            get
            {
                return transform.GetSiblingIndex();
            }
        }

        private string itemID;

        /// <summary>
        /// ItemID is set here, so call this before reading ItemID; e.g. amount 100 shows x100.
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
        /// Hides the button once base start-up has run; nothing in this class shows it again.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            gameObject.SetActive(false);
        }
    }
}
