/*
 * Carries a PurchaseResultData, whose status and product id are read by the completion commands.
 */
using PrineRex.Strange;

namespace PrineRex.IAP
{
    public class PurchaseCompleteSignal : TapSignal<PurchaseResultData> { }
}
