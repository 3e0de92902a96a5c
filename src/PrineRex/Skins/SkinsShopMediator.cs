/*
 * Fills the skins shop view with the factory's category views on registration and, the first time
 * the skins tab is shown, animates the list's scroll to the top. The tab listener is added on
 * register and removed on remove.
 */
using PrineRex.Config;
using PrineRex.Strange;
using PrineRex.Tab;
using UnityEngine;

namespace PrineRex.Skins
{
    public class SkinsShopMediator : TapMediator<SkinsShopView>
    {
        [Inject]
        private SkinsCategoryFactory skinsCategoryFactory;
        [Inject]
        private TabShownSignal tabShown;
        private bool scrolled;

        public override void OnRegister()
        {
            tabShown.AddListener(OnTabShown);
            view.SetCategories(skinsCategoryFactory.GetCategories());
        }

        public override void OnRemove()
        {
            tabShown.RemoveListener(OnTabShown);
        }

        private void OnTabShown(TabType tabType)
        {
            // Position 1 is the top of a vertical ScrollRect. The flag stops later showings of the
            // tab from scrolling again.
            if (tabType == TabType.Skins && !scrolled)
            {
                view.SetScrollPosition(1, true);
                scrolled = true;
            }
        }
    }
}
