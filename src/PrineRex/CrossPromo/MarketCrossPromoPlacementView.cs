/*
 * Subclass with no members, bound in CrossPromoModule to the marketplace mediator.
 */
namespace PrineRex.CrossPromo
{
    public class MarketCrossPromoPlacementView : CrossPromoPlacementView
    {
    }
}
