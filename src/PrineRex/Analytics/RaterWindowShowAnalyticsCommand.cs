/*
 * Logs RaterWindowShow when the shown window's type is exactly RaterWindow.
 */
using PrineRex.Rater;
using PrineRex.Windows;

namespace PrineRex.Analytics
{
	public class RaterWindowShowAnalyticsCommand : WindowAnalyticsCommand<RaterWindow>
	{
		protected override void ExecuteOnWindow()
		{
			analyticsService.LogEvent(AnalyticsEvent.Create("RaterWindowShow"));
		}
	}
}
