/*
 * Parameterless signal type named for showing the loader; it carries no data.
 */
using PrineRex.Strange;

namespace PrineRex.AsyncLoader
{
    public class ShowAsyncLoaderSignal : TapSignal
    { }
}
