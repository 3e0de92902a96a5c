/*
 * Maps a placement to its image type: Interstitial maps to the interstitial type, and every other
 * placement falls back to Banner.
 */
namespace PrineRex.CrossPromo
{
    public static class CrossPromoExtensions
    {
        public static CrossPromoType GetCrossPromoType(this CrossPromoPlacement placement)
        {
            if (placement == CrossPromoPlacement.Interstitial)
            {
                return CrossPromoType.Interstitial;
            }
            return CrossPromoType.Banner;
        }
    }
}
