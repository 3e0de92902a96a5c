/*
 * The hint button's view. It shows the hint price, hides the price display when the price is zero
 * or less, and toggles an object that marks the hint as on.
 */
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Gameplay.UI
{
    public class HintsButton : TapButton
    {
        [SerializeField] 
        private Text hintPrice;
        [SerializeField]
        private GameObject hintPriceGO;
        [SerializeField] 
        private GameObject activeGO;

        public void SetHintPrice(int price)
        {
            hintPrice.text = price.ToString();
            hintPriceGO.SetActive(price > 0);
        }

        public void SetActive(bool active)
        {
            activeGO.SetActive(active);
        }
    }
}
