#pragma warning disable 0618
namespace PrineRex.IAP
{
    public class PurchaseResultData
    {
        public readonly string productID;
        public readonly PurchaseStatus status;

        /// <summary>
        /// true if the purchase is result of a restore from the store, otherwise false
        /// </summary>
        public bool isRestore;

        /// <summary>
        /// isRestore is not set by this constructor, so it stays false unless a caller assigns it.
        /// </summary>
        public PurchaseResultData(string productID, PurchaseStatus status)
        {
            this.productID = productID;
            this.status = status;
        }
    }
}
