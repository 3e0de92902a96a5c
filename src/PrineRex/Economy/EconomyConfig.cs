/*
 * Asset holding the economy's tunable data: shop item lists, the rewarded currency amount and
 * cooldown in seconds, the delay before the first reward, and hint prices indexed by how many
 * hints were already used. EconomyModel reads it for item lookups, prices and cooldown math.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using PrineRex.Config;

namespace PrineRex.Economy
{
    [CreateAssetMenu(fileName = "EconomyConfig", menuName = "PrineRex/EconomyConfig")]
    public class EconomyConfig : AbstractConfig
    {
        [SerializeField] private List<CurrencyShopItem> currencyItems;
        [SerializeField] private List<CurrencyShopItem> specialItems;

        [Space]
        public int rewardedCurrencyAmount;
        public float rewardedCurrencyTime;

        [Space]
        [SerializeField] private List<int> hintPrices;

        public float firstRewardedCurrencyDelay = 120f;

        public List<CurrencyShopItem> CurrencyItems
        {
            get
            {
                return currencyItems;
            }
        }

        public List<CurrencyShopItem> SpecialItems
        {
            get
            {
                return specialItems;
            }
        }

        /// <summary>
        /// Regular items are searched before special ones and the first matching id wins, so an id
        /// present in both lists resolves to the regular item; null means no match.
        /// </summary>
        public CurrencyShopItem GetCurrencyItem(string itemID)
        {
            foreach (var shopItem in currencyItems)
                if (shopItem.id == itemID)
                    return shopItem;
            foreach (var shopItem in specialItems)
                if (shopItem.id == itemID)
                    return shopItem;
            return null;
        }

        /// <summary>
        /// Out-of-range counts, negative or past the end, reuse the last price: with prices 10, 20,
        /// 30, count 5 costs 30; an empty list makes Last throw.
        /// </summary>
        public int GetHintPrice(int numHintsUsed)
        {
            if (numHintsUsed >= 0 && numHintsUsed < hintPrices.Count)
                return hintPrices[numHintsUsed];
            return hintPrices.Last();
        }
    }

    [System.Serializable]
    public class CurrencyShopItem
    {
        [UsedImplicitly] public string id;
        [UsedImplicitly] public int count;
        [UsedImplicitly] public bool noAds;
        [UsedImplicitly] public float value;
    }
}
