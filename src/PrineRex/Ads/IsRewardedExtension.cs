/*
 * Classifies ad placements: the five listed placements are rewarded, and every other value,
 * including any placement added later, counts as interstitial.
 */
namespace PrineRex.Ads
{
	public static class IsRewardedExtension
	{
		public static bool IsRewarded(this AdPlacement placement)
		{
			switch(placement)
			{
				case AdPlacement.DoubleGift: 
				case AdPlacement.DoubleSpin:
				case AdPlacement.Currency:
				case AdPlacement.LevelSpin:
				case AdPlacement.LevelPack: return true;
				default: return false;
			}
		}

		public static bool IsInterstitial(this AdPlacement placement)
		{
			return IsRewarded(placement) == false;
		}
	}
}
