using System.Collections.Generic;
using PrineRex.Strange;

namespace PrineRex.Skins
{
    public class SkinsCategoryFactory : TapFactory<SkinsCategoryView>
    {
        [Inject]
        private SkinsConfig skinsConfig;

        /// <summary>
        /// Makes one view per configured category. Each view gets its index from its sibling
        /// position.
        /// </summary>
        public List<SkinsCategoryView> GetCategories()
        {
            // Sadly we need a copy of categories list as we have everything injected
            List<SkinsCategoryView> list = new List<SkinsCategoryView>(skinsConfig.SkinCategories.Count);
            foreach (SkinShopCategory category in skinsConfig.SkinCategories)
            {
                list.Add(GetInstance());
            }

            return list;
        }
    }
}
