/*
 * Persisted list of purchased non-consumable IDs. SetPurchased returns false for an ID that is
 * already listed, so it never adds a repeat.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrineRex.IAP
{
    [Serializable]
    public class IAPSave
    {
        [SerializeField] List<string> purchased = new List<string>();

        public bool IsPurchased(string nonConsumableID)
        {
            return purchased.Contains(nonConsumableID);
        }

        public bool SetPurchased(string nonConsumableID)
        {
            if (IsPurchased(nonConsumableID))
                return false;

            purchased.Add(nonConsumableID);
            return true;
        }
    }
}
