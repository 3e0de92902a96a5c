/*
 * A config asset listing consumable and non-consumable products. Lookups by id search the
 * consumables first, then the non-consumables.
 */
using System.Collections.Generic;
using System.Linq;
using PrineRex.Config;
using UnityEngine;
using UnityEngine.Serialization;

namespace PrineRex.IAP
{
    [CreateAssetMenu(fileName = "IAPConfig", menuName = "PrineRex/IAPConfig")]
    public class IAPConfig : AbstractConfig
    {
        /// <summary>
        /// FormerlySerializedAs keeps data that was saved under the old field names loading into
        /// these lists.
        /// </summary>
        [FormerlySerializedAs("currency")] [SerializeField]
        public List<ProductData> consumables;

        [FormerlySerializedAs("noAds")] [SerializeField]
        public List<ProductData> nonConsumables;

        public ProductData GetProduct(string productID)
        {
            // Returns null when the id is in neither list. If both lists hold the id, the
            // consumable entry is returned.
            var product = consumables.FirstOrDefault(data => data.id == productID);
            if (product == null)
            {
                product = nonConsumables.FirstOrDefault(data => data.id == productID);
            }

            return product;
        }

        public bool IsConsumable(string productID)
        {
            return consumables.FirstOrDefault(data => data.id == productID) != null;
        }
    }
}
