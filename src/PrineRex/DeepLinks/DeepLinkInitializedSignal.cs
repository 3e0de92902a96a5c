/*
 * String-carrying signal, also bound as a singleton in DeepLinksModule.
 */
using PrineRex.Strange;

namespace PrineRex.DeepLinks
{
    public class DeepLinkInitializedSignal : TapSignal<string>
    {
    }
}
