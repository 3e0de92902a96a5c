namespace PrineRex.CrossPromo
{
    public interface ICrossPromoRandomizer
    {
        /// <summary>
        /// A game to promote, or null when none qualifies.
        /// </summary>
        CrossPromoData GetData();
    }
}
