/*
 * On NotificationClickedSignal, logs NotificationClick with the notification's id and time, both
 * converted to strings with ToString.
 */
using PrineRex.LocalNotifications;

namespace PrineRex.Analytics
{
	public class NotificationClickedAnalyticsEvent : AnalyticsCommand
	{
		[Inject] private NotificationClickedData clickData;

		public override void Execute()
		{
			analyticsService.LogEvent(
				AnalyticsEvent.Create("NotificationClick")
					.Parameter("id", clickData.id.ToString())
					.Parameter("time", clickData.time.ToString()));
		}
	}
}
