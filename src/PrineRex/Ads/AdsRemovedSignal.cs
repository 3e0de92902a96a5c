using PrineRex.Strange;

namespace PrineRex.Ads
{
    /// <summary>
    /// A signal with no payload, bound as a singleton in AdsModule.
    /// </summary>
    public class AdsRemovedSignal : TapSignal
    {
    }
}
