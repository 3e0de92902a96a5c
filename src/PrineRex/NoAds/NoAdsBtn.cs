/*
 * A button for buying ad removal: it shows a price string, carries an inspector-set IAPSource and
 * hides itself on start. NoAdsModule pairs it with NoAdsBtnMediator.
 */
using PrineRex.Analytics;
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.NoAds
{
    public class NoAdsBtn : TapButton
    {
        [SerializeField]
        private IAPSource source = IAPSource.PlayShop;

        [SerializeField]
        private Text priceText = null;


        public void SetPrice(string priceString)
        {
            priceText.text = priceString;
        }

        public IAPSource Source
        {
            get
            {
                return source;
            }
        }

        protected override void Start()
        {
            base.Start();

            gameObject.SetActive(false);
        }
    }
}
