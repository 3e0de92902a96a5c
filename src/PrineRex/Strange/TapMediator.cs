using strange.extensions.mediation.impl;

namespace PrineRex.Strange
{
    /// <summary>
    /// Mediator of one view type; the view is injected before OnRegister.
    /// </summary>
    public abstract class TapMediator<TView> : Mediator where TView : View
    {
        [Inject]
        protected TView view { get; set; }
    }
}
