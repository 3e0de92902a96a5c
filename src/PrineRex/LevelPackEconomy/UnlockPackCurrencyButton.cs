/*
 * A tap button that holds the pack ID and shows the unlock price as plain integer text.
 */
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.LevelPackEconomy
{
    public class UnlockPackCurrencyButton : TapButton
    {
        [SerializeField] private Text priceText;

        private int packID;

        public void SetData(int packID, int price)
        {
            this.packID = packID;
            priceText.text = price.ToString();
        }

        public int PackID
        {
            get { return packID; }
        }

        protected override void Start()
        {
            base.Start();
            // Forces the button to a fixed local position 300 units below its parent's origin,
            // whatever position the prefab layout gave it.
            gameObject.transform.localPosition = new Vector3(0,-300,0);
        }
    }
}
