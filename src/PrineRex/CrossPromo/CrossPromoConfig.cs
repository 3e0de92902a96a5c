/*
 * Config asset describing which games are cross-promoted and where. Each entry carries a link, a
 * pick weight and one image per image type; the URLs are serialized, while the loaded sprites are
 * set at runtime. The placement helpers map a placement to its image type through
 * GetCrossPromoType.
 */
using System;
using System.Linq;
using PrineRex.Config;
using UnityEngine;

namespace PrineRex.CrossPromo
{
    [CreateAssetMenu(fileName = "CrossPromoConfig", menuName = "PrineRex/CrossPromoConfig")]
    public class CrossPromoConfig : AbstractConfig
    {
        /// <summary>
        /// Chooses between the SameForAll and RandomPerPlacement randomizers in CrossPromoModel.
        /// </summary>
        public CrossPromoRandomMode randomMode;
        /// <summary>
        /// Checked only for the interstitial placement.
        /// </summary>
        public int minLevelsCompleted;
        public CrossPromoData[] datas;
        public CrossPromoPlacement[] enabledPlacements;

        public bool IsPlacementEnabled(CrossPromoPlacement placement)
        {
            // Linear scan; an empty array enables nothing.
            return enabledPlacements.Any(p => p == placement);
        }
    }

    [Serializable]
    public class CrossPromoData
    {
        public string gameName;
        public string url;
        /// <summary>
        /// Entries with a weight of 0 or less are never shown.
        /// </summary>
        public float weight;

        [Tooltip("1024x1024")]
        public CrossPromoPlacementData interstitial;
        [Tooltip("1024x250")]
        public CrossPromoPlacementData banner;

        public Sprite GetSprite(CrossPromoPlacement placement)
        {
            return GetSprite(placement.GetCrossPromoType());
        }

        public Sprite GetSprite(CrossPromoType type)
        {
            switch (type)
            {
                case CrossPromoType.Banner:
                    return banner.image;
                case CrossPromoType.Interstitial:
                    return interstitial.image;
                // Any other enum value yields null.
                default:
                    return null;
            }
        }

        public string GetImageUrl(CrossPromoPlacement placement)
        {
            return GetImageUrl(placement.GetCrossPromoType());
        }

        public string GetImageUrl(CrossPromoType type)
        {
            switch (type)
            {
                case CrossPromoType.Banner:
                    return banner.imageUrl;
                case CrossPromoType.Interstitial:
                    return interstitial.imageUrl;
                default:
                    return null;
            }
        }

        public bool IsReady
        {
            // Both sprites must have loaded. They are NonSerialized, so this stays false until
            // CrossPromoModel.LoadImages fills them at runtime.
            get { return interstitial.image != null && banner.image != null; }
        }
    }

    [Serializable]
    public class CrossPromoPlacementData
    {
        public string imageUrl;
        [NonSerialized] public Sprite image;
    }
}
