/*
 * Two calls for the rating prompt: showing it, and a click on rate.
 */
namespace PrineRex.Rater
{
    public interface IRaterService
    {
        void ShowRater();
        void RateClicked();
    }
}
