using System.Collections.Generic;
using UnityEngine.Events;

namespace PrineRex.LocalNotifications
{
	public interface ILocalNotificationsService
	{
		/// <summary>
		/// Called with the general notification id (config id * 100 + day) of a tapped notification.
		/// </summary>
		UnityAction<int> NotificationClicked { get; set; }
		void Initialize();
		void ClearNotifications();
		void ScheduleNotifications(List<LocalNotificationData> notifications);
	}
}
