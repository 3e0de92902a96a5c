/*
 * Signal carrying a bool that marks the requested spin as daily.
 */
using PrineRex.Strange;

namespace PrineRex.Spin
{
    public class ShowSpinWindowSignal : TapSignal<bool>
    {
    }
}
