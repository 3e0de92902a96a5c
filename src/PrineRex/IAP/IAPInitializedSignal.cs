/*
 * A parameterless signal, bound as a singleton in IAPModule.
 */
using PrineRex.Strange;

namespace PrineRex.IAP
{
    public class IAPInitializedSignal : TapSignal { }
}
