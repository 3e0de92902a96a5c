/*
 * Button type mapped to the mediator that dismisses the prompt.
 */
using PrineRex.Strange;

namespace PrineRex.BackToGame
{
    public class CloseBackToGameButton : TapButton { }
}
