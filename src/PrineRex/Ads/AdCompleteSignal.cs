/*
 * Signal carrying the ad result data that the ads model dispatches when an ad completes.
 */
using PrineRex.Strange;

namespace PrineRex.Ads
{
    public class AdCompleteSignal : TapSignal<AdResultData>
    {
    }
}
