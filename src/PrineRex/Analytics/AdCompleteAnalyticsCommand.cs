/*
 * On AdCompleteSignal, logs AdComplete with the placement, provider and result of the injected
 * AdResultData. For rewarded placements it also logs a second event, RewardedAdComplete, with the
 * same parameters.
 */
using PrineRex.Ads;

namespace PrineRex.Analytics
{
	public class AdCompleteAnalyticsCommand : AnalyticsCommand
	{
		[Inject] private AdResultData resultData;

		public override void Execute()
		{
			analyticsService.LogEvent(AnalyticsEvent.Create("AdComplete")
				.Parameter("placement", resultData.placement.ToString())
				.Parameter("provider", resultData.provider)
				.Parameter("result", resultData.result.ToString()));

			if (resultData.placement.IsRewarded())
			{
				analyticsService.LogEvent(AnalyticsEvent.Create("RewardedAdComplete")
					.Parameter("placement", resultData.placement.ToString())
					.Parameter("provider", resultData.provider)
					.Parameter("result", resultData.result.ToString()));
			}
		}
	}
}
