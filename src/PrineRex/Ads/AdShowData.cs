/*
 * Immutable record of a shown ad's placement and provider, injected into the ad-shown analytics
 * command.
 */
namespace PrineRex.Ads
{
	public class AdShowData
	{
		public readonly AdPlacement placement;
		public readonly string provider;

		public AdShowData(AdPlacement placement, string provider)
		{
			this.placement = placement;
			this.provider = provider;
		}
	}
}
