/*
 * Handles a click on a shop item. An owned skin is activated; otherwise a purchase is tried, and a
 * purchase that succeeds activates the skin.
 */
using PrineRex.Marketplace;
using PrineRex.Strange;
using PrineRex.Windows;

namespace PrineRex.Skins
{
    public class ToggleSkinCommand : TapCommand
    {
        /// <summary>
        /// Filled from the signal's parameters, the category index and the item ID.
        /// </summary>
        [Inject]
        private int categoryIndex;
        [Inject]
        private string itemID;

        [Inject]
        private SkinsModel skinsModel;
        [Inject]
        private WindowFactory windowFactory;

        public override void Execute()
        {
            if (skinsModel.IsSkinUnlocked(itemID))
            {
                skinsModel.SetActiveSkin(categoryIndex, itemID);
            }
            else if (skinsModel.TryUnlockSkin(categoryIndex, itemID))
            {
                skinsModel.SetActiveSkin(categoryIndex, itemID);
            }
            else
            {
                //Can't afford skin
                windowFactory.CreateWindow<NoCurrencyWindow>().Show();
            }
        }
    }
}
