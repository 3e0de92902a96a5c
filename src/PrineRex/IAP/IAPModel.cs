/*
 * Connects the game to an IAP service. Init subscribes to the service's purchase and
 * initialization callbacks, then passes it the consumable and non-consumable IDs from the config.
 * Purchases and restores are forwarded to the service. Results come back through OnPurchase, which
 * records first-time non-consumables in the persisted save and then sends every result on as a
 * signal.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using PrineRex.Utils.Structures;

namespace PrineRex.IAP
{
	[UsedImplicitly]
	public class IAPModel : JSONSave<IAPSave>
	{
		[Inject] IAPConfig config;
		[Inject] IIAPService iapService;

		[Inject] IAPInitializedSignal iapInitialized;
		[Inject] PurchaseInitiatedSignal purchaseInitiated;
		[Inject] PurchaseCompleteSignal purchaseComplete;

		public IAPModel() : base("IAP.Save") { }

		/// <summary>
		/// Subscribing before iapService.Init matters, because NullIAPService fires its initialized
		/// callback synchronously inside Init.
		/// </summary>
		public void Init()
		{
			iapService.OnPurchase += OnPurchase;
			iapService.OnIAPInitialized += OnIAPIntialized;
			List<string> consumables = new List<string>();
			List<string> nonConsumables = new List<string>();
			foreach (var v in config.consumables)
				consumables.Add(v.id);
			foreach (var v in config.nonConsumables)
				nonConsumables.Add(v.id);

			iapService.Init(consumables, nonConsumables);
		}

		public void PurchaseProduct(string productID)
		{
			purchaseInitiated.Dispatch(productID);
			iapService.PurchaseProduct(productID);
		}

		public void RestorePurchases()
		{
			iapService.RestorePurchases();
		}

		public string GetPriceString(string productID)
		{
			var priceString = iapService.GetPriceString(productID);
			if (string.IsNullOrEmpty(priceString))
			{

				var pd = config.GetProduct(productID);
				if (pd != null)
					return pd.defaultPriceString;
			}
			return priceString;
		}

		void OnPurchase(PurchaseResultData data)
		{
			if (data.status == PurchaseStatus.Success && !config.IsConsumable(data.productID))
			{

				// A repeated success for a non-consumable that is already recorded is flagged as a
				// restore and is not saved again.
				if (save.IsPurchased(data.productID))
					data.isRestore = true;
				else
				{
					save.SetPurchased(data.productID);
					Save();
				}
			}

			purchaseComplete.Dispatch(data);
		}

		void OnIAPIntialized()
		{
			iapInitialized.Dispatch();
		}
	}
}
