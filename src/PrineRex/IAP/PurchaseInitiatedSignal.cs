/*
 * A signal carrying a string; IAPModule maps it to showing the async loader.
 */
using PrineRex.Strange;

namespace PrineRex.IAP
{
    public class PurchaseInitiatedSignal : TapSignal<string> { }
}
