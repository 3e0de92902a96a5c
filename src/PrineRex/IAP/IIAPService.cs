using System.Collections.Generic;
using UnityEngine.Events;

namespace PrineRex.IAP
{
	public interface IIAPService
	{
		UnityAction OnIAPInitialized { get; set; }
		/// <summary>
		/// Called for every purchase that ends, with its status.
		/// </summary>
		UnityAction<PurchaseResultData> OnPurchase { get; set; }
		void Init(IEnumerable<string> consumables, IEnumerable<string> nonConsumables);
		void PurchaseProduct(string productID);
		void RestorePurchases();
		/// <summary>
		/// The store's localized price, or empty when it has none.
		/// </summary>
		string GetPriceString(string productID);
	}
}
