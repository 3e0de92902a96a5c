/*
 * Rater service whose two methods do nothing, so it can be bound wherever an IRaterService is
 * expected.
 */
namespace PrineRex.Rater
{
    public class NullRaterService : IRaterService
    {
        public void ShowRater()
        {
        }

        public void RateClicked()
        {
        }
    }
}
