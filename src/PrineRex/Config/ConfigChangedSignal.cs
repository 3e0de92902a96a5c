/*
 * Parameterless signal type for config changes, bound as a singleton.
 */
using PrineRex.Strange;

namespace PrineRex.Config
{
    public class ConfigChangedSignal : TapSignal
    { }   
}
