using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.Ads
{
    /// <summary>
    /// Dispatched with a placement to request an ad. It runs TryShowAdCommand.
    /// </summary>
    public class TryShowAdSignal : TapSignal<AdPlacement>
    {
    }
}
