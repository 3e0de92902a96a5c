/*
 * Asset that lists skin categories, each with its shop items of ID, image and price. Lookups
 * search these lists in order, log an error and return null when nothing matches.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using PrineRex.Config;
using UnityEngine;

namespace PrineRex.Skins
{
    [CreateAssetMenu(fileName = "SkinsConfig", menuName = "PrineRex/SkinsConfig")]
    public class SkinsConfig : AbstractConfig
    {
        [SerializeField]
        private List<SkinShopCategory> skinItems;

        public List<SkinShopCategory> SkinCategories { get { return skinItems; } }

        public SkinShopItem GetSkinItem(int categoryIndex, string skinID)
        {
            // Guards against a bad index so the caller gets null rather than an exception.
            if (categoryIndex < 0 || categoryIndex >= skinItems.Count)
            {
                Debug.LogErrorFormat("[Economy] Skin category number: '{0}' not found in EconomyConfig.", categoryIndex);
                return null;
            }

            return skinItems[categoryIndex].GetSkinItem(skinID);
        }
        
        //Api will use this method later because it doesn't know the index of the category
        public SkinShopItem GetSkinItem(string skinID)
        {
            // Searches every category in order, so an ID that appears in two categories resolves
            // to the first.
            foreach (var category in skinItems)
            {
                foreach (var si in category.SkinItems)
                {
                    if (si.id == skinID)
                    {
                        return si;
                    }
                }
            }

            Debug.LogErrorFormat("[Economy] Skin item: '{0}' not found in EconomyConfig.", skinID);
            return null;
        }
    }

    [System.Serializable]
    public class SkinShopCategory
    {
        [UsedImplicitly]
        public string title;
        [SerializeField]
        private List<SkinShopItem> skinItems;

        public List<SkinShopItem> SkinItems { get { return skinItems; } }

        /// <summary>
        /// Linear search for the first item with the ID; this also logs and returns null on a miss.
        /// </summary>
        public SkinShopItem GetSkinItem(string itemID)
        {
            foreach (var si in skinItems)
                if (si.id == itemID)
                    return si;

            Debug.LogErrorFormat("[Economy] Skin item: '{0}' not found.", itemID);
            return null;
        }
    }

    [System.Serializable]
    public class SkinShopItem
    {
        [UsedImplicitly]
        public string id;
        [UsedImplicitly]
        public Sprite image;
        [UsedImplicitly]
        public int price;
    }
}
