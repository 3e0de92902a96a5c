namespace PrineRex.CrossPromo
{
    /// <summary>
    /// Where a cross-promo is shown: the interstitial window, or the banner in the marketplace.
    /// </summary>
    public enum CrossPromoPlacement
    {
        Interstitial,
        Marketplace
    }

    public enum CrossPromoType
    {
        Banner,
        Interstitial
    }

    public enum CrossPromoRandomMode
    {
        RandomPerPlacement,
        SameForAll
    }
}
