/*
 * Signal carrying the placement and provider ID of an ad that has just started showing.
 */
using PrineRex.Strange;

namespace PrineRex.Ads
{
    public class AdShownSignal : TapSignal<AdShowData>
    {
    }
}
