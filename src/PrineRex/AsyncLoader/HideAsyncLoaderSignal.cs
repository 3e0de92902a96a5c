/*
 * Parameterless signal that the show command dispatches once its delay ends.
 */
using PrineRex.Strange;

namespace PrineRex.AsyncLoader
{
    public class HideAsyncLoaderSignal : TapSignal
    { }
}
