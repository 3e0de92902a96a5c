/*
 * Empty button view that exists so a mediator can be bound to it.
 */
using PrineRex.Strange;

namespace PrineRex.Spin
{
    public class SpinDoubleButton : TapButton
    {
    }
}
