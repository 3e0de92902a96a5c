using System;

namespace PrineRex.LocalNotifications
{
	/// <summary>
	/// One notification of LocalNotificationsDataConfig: title and text are localization keys.
	/// </summary>
	[Serializable]
	public class LocalNotificationConfigData
	{
		public int id;
		public string title;
		public string text;
	}
}
