/*
 * Carries the category index and the item ID from a shop-item click.
 */
using PrineRex.Strange;

namespace PrineRex.Skins
{
    public class ToggleSkinSignal : TapSignal<int, string>
    {
    }
}
