/*
 * Parameterless signal that the prompt mediator answers by showing the view.
 */
using PrineRex.Strange;

namespace PrineRex.BackToGame
{
    public class ShowBackToGameSignal : TapSignal
    { }
}
