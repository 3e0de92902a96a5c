using strange.extensions.mediation.impl;

namespace PrineRex.Strange
{
    /// <summary>
    /// Base of the framework's views: injected and mediated when it wakes.
    /// </summary>
    public class TapView : View
    {
    }
}
