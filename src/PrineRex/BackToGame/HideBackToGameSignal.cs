/*
 * Parameterless signal that the prompt mediator answers by hiding the view.
 */
using PrineRex.Strange;

namespace PrineRex.BackToGame
{
    public class HideBackToGameSignal : TapSignal
    { }
}
