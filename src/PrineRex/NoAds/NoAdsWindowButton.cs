/*
 * View for a purchase button in the no-ads window, with setters its mediator calls to fill in the
 * price, an optional currency bonus and a promo value.
 */
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;
using PrineRex.Marketplace;

namespace PrineRex.NoAds
{
    public class NoAdsWindowButton : TapButton
    {
        [SerializeField]
        private Text priceText;
        /// <summary>
        /// The mediator reads this flag to pick the with-currency product, and the Conditional
        /// attribute on the next two fields refers to it by name.
        /// </summary>
        public bool withCurrency;
        [SerializeField, Utils.Tools.Conditional("withCurrency")]
        Text currencyText;
        [SerializeField, Utils.Tools.Conditional("withCurrency")]
        PromoStar promoStar;

        public void SetValue(float value)
        {
            if (promoStar != null)
            {
                promoStar.SetValue(value);
            }
        }

        public void SetPrice(string priceString)
        {
            priceText.text = priceString;
        }

        public void SetCurrencyAmount(int amount)
        {
            // Null-checked because the currency text may be left unassigned. An amount of 5 is
            // shown as "+5".
            if (currencyText != null)
            {
                currencyText.text = "+" + amount;
            }
        }
    }
}
