/*
 * IAP service that needs no store. Init reports initialization at once, and each purchase reports
 * Success immediately and synchronously. Restoring does nothing, and price strings are empty, so
 * IAPModel uses configured defaults.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using PrineRex.Utils.Extensions;
using UnityEngine.Events;

namespace PrineRex.IAP
{
    [UsedImplicitly]
    public class NullIAPService : IIAPService
    {
        public UnityAction OnIAPInitialized { get; set; }
        public UnityAction<PurchaseResultData> OnPurchase { get; set; }

        public void Init(IEnumerable<string> consumables, IEnumerable<string> nonConsumables)
        {
            OnIAPInitialized.Dispatch();
        }

        public void PurchaseProduct(string productID)
        {
            OnPurchase.Dispatch(new PurchaseResultData(productID, PurchaseStatus.Success));
        }

        public void RestorePurchases() { }

        public string GetPriceString(string productID)
        {
            return string.Empty;
        }
    }
}
