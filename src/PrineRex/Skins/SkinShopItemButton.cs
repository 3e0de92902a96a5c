/*
 * One skin entry in the shop. It shows the skin image and either its price or an active-state
 * toggle, depending on whether it is unlocked. Its index in the config comes from its place in the
 * hierarchy, not from stored data.
 */
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Skins
{
    public class SkinShopItemButton : TapButton
    {
        [SerializeField]
        private Image skinBackground;

        [SerializeField]
        private GameObject priceGO;
        [SerializeField]
        private Text priceText;
        [SerializeField]
        private TapToggle activeToggle;

        private string itemID;

        protected override void Awake()
        {
            // A new button starts locked, with the price shown and the toggle hidden, until its
            // mediator refreshes it.
            SetUnlocked(false);
            base.Awake();
        }

        public void SetData(string itemID, Sprite skinBackground)
        {
            this.itemID = itemID;
            this.skinBackground.sprite = skinBackground;
        }

        public void SetPriceString(string priceString)
        {
            priceText.text = priceString;
        }

        public void SetUnlocked(bool unlocked)
        {
            activeToggle.gameObject.SetActive(unlocked);
            priceGO.SetActive(!unlocked);
        }

        public void SetActive(bool active)
        {
            activeToggle.SetActive(active);
        }

        public string ItemID { get { return itemID; } }
        /// <summary>
        /// Sibling order must match the order of items in the category config.
        /// </summary>
        public int Index { get { return transform.GetSiblingIndex(); } }
        /// <summary>
        /// Needs a SkinsCategoryView ancestor, whose sibling index is taken as the category index.
        /// </summary>
        public int CategoryIndex { get { return GetComponentInParent<SkinsCategoryView>().transform.GetSiblingIndex(); } }
    }
}
