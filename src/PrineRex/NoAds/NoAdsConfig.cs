/*
 * Settings asset for ad removal, created from the editor menu: the store product ID, a
 * currency-priced alternative, and the two limits NoAdsModel.CanShow checks before offering the
 * window.
 */
using JetBrains.Annotations;
using PrineRex.Config;
using PrineRex.Economy;
using UnityEngine;

namespace PrineRex.NoAds
{
    [CreateAssetMenu(fileName = "NoAdsConfig.asset", menuName = "PrineRex/NoAdsConfig")]
    public class NoAdsConfig : AbstractConfig
    {
        [Space]
        public string removeAdsID;
        public CurrencyShopItem removeAdsWithCurrency;

        /// <summary>
        /// Both default to 0, so with maxTryCount left at 0 the window is never offered.
        /// </summary>
        [Space]
        public int maxTryCount = 0;
        public int minLevelsCompleted = 0;
    }
}
