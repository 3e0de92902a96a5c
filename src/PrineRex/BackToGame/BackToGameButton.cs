/*
 * Button type that the module pairs with its own mediator.
 */
using PrineRex.Strange;

namespace PrineRex.BackToGame
{
    public class BackToGameButton : TapButton
    {
    }
}
