/*
 * Logs SpinWindowShow when the shown window's type is exactly SpinWindow.
 */
using PrineRex.Spin;

namespace PrineRex.Analytics
{
	public class SpinWindowShowAnalyticsCommand : WindowAnalyticsCommand<SpinWindow>
	{
		protected override void ExecuteOnWindow()
		{
			analyticsService.LogEvent(AnalyticsEvent.Create("SpinWindowShow"));
		}
	}
}
