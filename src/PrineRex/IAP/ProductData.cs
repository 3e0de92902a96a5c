/*
 * Serializable product entry: store ID plus fallback price text.
 */
using System;

namespace PrineRex.IAP
{
    [Serializable]
    public class ProductData
    {
        public string id;
        public string defaultPriceString;
    }
}
