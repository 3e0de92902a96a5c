using System.Collections.Generic;
using PrineRex.Strange;

namespace PrineRex.Skins
{
    public class SkinShopItemButtonFactory : TapFactory<SkinShopItemButton>
    {
        [Inject]
        private SkinsConfig skinsConfig;

        /// <summary>
        /// One button per item in the category. The mediator fills each one from its position.
        /// </summary>
        public List<SkinShopItemButton> GetButtons(int categoryIndex)
        {
            // Sadly we need a copy of categories list as we have everything injected
            List<SkinShopItemButton> list = new List<SkinShopItemButton>(skinsConfig.SkinCategories.Count);
            foreach (SkinShopItem item in skinsConfig.SkinCategories[categoryIndex].SkinItems)
            {
                list.Add(GetInstance());
            }

            return list;
        }
    }
}
