/*
 * Click payload: the config ID and day offset unpacked from the notification ID.
 */
namespace PrineRex.LocalNotifications
{
	public class NotificationClickedData
	{
		public readonly int id;
		public readonly int time;

		public NotificationClickedData(int id, int time)
		{
			this.id = id;
			this.time = time;
		}
	}
}
