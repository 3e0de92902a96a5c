using System.Collections.Generic;
using JetBrains.Annotations;
using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing.Security;

#pragma warning disable 0618
namespace PrineRex.IAP
{
    /// <summary>
    /// Helper and wrapper class to receive centralized callbacks and unify them with the processor callbacks.
    /// </summary>
    [UsedImplicitly]
    public class UnityIAPService : IStoreListener, IIAPService
    {
        #region UnityEvents

        /// <summary>
        /// UnityEvent called of iap being initialized
        /// </summary>
        public UnityAction OnIAPInitialized { get; set; }

        /// <summary>
        /// UnityEvent called when trying to purchase a product
        /// </summary>
        public UnityAction<PurchaseResultData> OnPurchase { get; set; }

        #endregion

        //Fields
        private IStoreController controller;
        private IExtensionProvider extensions;

        /// <summary>
        /// Prepare and initialize Unity iAP service.
        /// </summary>
        /// <param name="consumables">List of consumable product's id.</param>
        /// <param name="nonConsumables">List of non-consumable product's id.</param>
        public void Init(IEnumerable<string> consumables, IEnumerable<string> nonConsumables)
        {
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            foreach (string id in consumables)
                builder.AddProduct(id, ProductType.Consumable);

            foreach (string id in nonConsumables)
                builder.AddProduct(id, ProductType.NonConsumable);

            // Initialization is asynchronous: the store later calls OnInitialized or
            // OnInitializeFailed on this instance, so controller and extensions stay null until
            // then.
            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// Buy a specific product.
        /// </summary>
        /// <param name="productID">ID of product to be purchased.</param>
        public void PurchaseProduct(string productID)
        {
            // Before OnInitialized has run, the request is dropped and no OnPurchase result is
            // dispatched.
            if (controller != null)
            {
                controller.InitiatePurchase(productID);
            }
        }

        /// <summary>
        /// Restore purchases from the store.
        /// </summary>
        public void RestorePurchases()
        {
            // Does nothing before initialization. The restore result is only logged; restored
            // transactions come back through ProcessPurchase.
            if (extensions != null)
            {
                extensions.GetExtension<IAppleExtensions>().RestoreTransactions(result => { 
                    Debug.LogFormat("[IAP] Restore purchases result: {0}.", result);
                });
            }
        }

        /// <summary>
        /// Retrieves the product's price string for the current store (appStore or GooglePlay). 
        /// This value comes directly from the store, also should contain the currency in the string.
        /// </summary>
        /// <param name="productID">ID of the product.</param>
        /// <returns>The localized product's price string.</returns>
        public string GetPriceString(string productID)
        {
            // An empty string is returned for an uninitialized store, an empty id or an unknown
            // product, so callers need no separate checks.
            if (controller == null)
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(productID))
            {
                return string.Empty;
            }

            Product product = controller.products.WithID(productID);
            
            if (product == null)
            {
                Debug.LogWarningFormat("[IAP] Product with id: {0} not found.", productID);
                return string.Empty;
            }
            
            return product.metadata.localizedPriceString;
        }

        /// <summary>
        /// Called once the initizalization process fails.
        /// </summary>
        /// <param name="error">Reason for failure.</param>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // PurchasingUnavailable is not logged. On any failure OnIAPInitialized is never raised
            // and the service stays inactive.
            if (error != InitializationFailureReason.PurchasingUnavailable)
            {
                Debug.LogWarningFormat("[IAP] Initialize failed. Error: {0}.", error.ToString());
            }
        }

        /// <summary>
        /// Called when Unity IAP has successfully process the purchased product's pending to be processed.
        /// </summary>
        /// <param name="e">Purchase event arguments.</param>
        /// <returns>Status quering if the product should be store as pending or if the transaction has completed.</returns>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            bool validPurchase = true;
            // The receipt is checked against the Google Play and Apple tangle data and the app
            // identifier; any exception from Validate counts as an invalid purchase.
            var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(),
                Application.identifier);
            try
            {
                validator.Validate(e.purchasedProduct.receipt);
            }
            catch (System.Exception)
            {
                Debug.LogWarning("[IAP] Receipt validation failed.");
                validPurchase = false;
            }

            if (validPurchase)
            {
                OnPurchase.Dispatch(new PurchaseResultData(e.purchasedProduct.definition.id, PurchaseStatus.Success));
            }
            else
            {
                OnPurchase.Dispatch(new PurchaseResultData(e.purchasedProduct.definition.id, PurchaseStatus.Failure));
            }
            
			// Complete is returned for valid and invalid receipts alike, so the store does not
			// deliver this transaction again either way.
			return PurchaseProcessingResult.Complete;
        }

        /// <summary>
        /// Called once iap failed to purchase the product.
        /// </summary>
        /// <param name="i">Product that failed to be processed.</param>
        /// <param name="p">Reason for the failure.</param>
        public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
        {
            // User cancellations are not logged, but listeners still receive a Failure result for
            // them.
            if (p != PurchaseFailureReason.UserCancelled)
            {
                Debug.LogWarningFormat("[IAP] Purchase failed for: {0}. Error: {1}.", i.definition.id, p.ToString());
            }
            OnPurchase.Dispatch(new PurchaseResultData(i.definition.id, PurchaseStatus.Failure));
        }

        /// <summary>
        /// Called once IAP has successfully initialized.
        /// </summary>
        /// <param name="controller">Iap store controller.</param>
        /// <param name="extensions">Iap extensions/</param>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Keep these assignments before the dispatch so listeners can call PurchaseProduct or
            // GetPriceString from inside the callback.
            this.controller = controller;
            this.extensions = extensions;
            
            OnIAPInitialized.Dispatch();
        }
    }
}
