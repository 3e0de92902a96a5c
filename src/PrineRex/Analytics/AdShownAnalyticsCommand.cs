/*
 * On AdShownSignal, logs AdShow with the placement and provider; for rewarded placements it also
 * logs RewardedAdShow with the same two parameters.
 */
using PrineRex.Ads;

namespace PrineRex.Analytics
{
	public class AdShownAnalyticsCommand : AnalyticsCommand
	{
		[Inject] private AdShowData showData;

		public override void Execute()
		{
			analyticsService.LogEvent(AnalyticsEvent.Create("AdShow")
				.Parameter("placement", showData.placement.ToString())
				.Parameter("provider", showData.provider));

			if (showData.placement.IsRewarded())
			{
				analyticsService.LogEvent(AnalyticsEvent.Create("RewardedAdShow")
					.Parameter("placement", showData.placement.ToString())
					.Parameter("provider", showData.provider));
			}
		}
	}
}
