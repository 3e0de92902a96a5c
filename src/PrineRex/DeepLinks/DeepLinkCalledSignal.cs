/*
 * Signal carrying one string, bound as a singleton in DeepLinksModule.
 */
using PrineRex.Strange;

namespace PrineRex.DeepLinks
{
    public class DeepLinkCalledSignal : TapSignal<string>{}
}
