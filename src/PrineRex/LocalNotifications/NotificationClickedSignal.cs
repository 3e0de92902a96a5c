/*
 * Signal dispatched with the unpacked IDs when a notification is clicked.
 */
using PrineRex.Strange;

namespace PrineRex.LocalNotifications
{
	public class NotificationClickedSignal : TapSignal<NotificationClickedData> { }
}
