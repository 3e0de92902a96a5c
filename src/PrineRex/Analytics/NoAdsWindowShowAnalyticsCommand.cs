/*
 * Logs NoAdsWindowShow when the shown window's type is exactly NoAdsWindow.
 */
using PrineRex.NoAds;

namespace PrineRex.Analytics
{
	public class NoAdsWindowShowAnalyticsCommand : WindowAnalyticsCommand<NoAdsWindow>
	{
		protected override void ExecuteOnWindow()
		{
			analyticsService.LogEvent(AnalyticsEvent.Create("NoAdsWindowShow"));
		}
	}
}
