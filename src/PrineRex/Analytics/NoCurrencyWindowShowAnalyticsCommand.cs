/*
 * Logs NoCurrencyWindowShow when the shown window's type is exactly NoCurrencyWindow.
 */
using PrineRex.Marketplace;

namespace PrineRex.Analytics
{
	public class NoCurrencyWindowShowAnalyticsCommand : WindowAnalyticsCommand<NoCurrencyWindow>
	{
		protected override void ExecuteOnWindow()
		{
			analyticsService.LogEvent(AnalyticsEvent.Create("NoCurrencyWindowShow"));
		}
	}
}
