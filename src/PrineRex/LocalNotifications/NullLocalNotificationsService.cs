/*
 * Notification service whose calls all do nothing, so the model can run where no real notification
 * backend is used.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine.Events;

namespace PrineRex.LocalNotifications
{
	[UsedImplicitly]
	public class NullLocalNotificationsService : ILocalNotificationsService
	{
		public UnityAction<int> NotificationClicked { get; set; }

		public void Initialize() { }

		public void ClearNotifications() { }

		public void ScheduleNotifications(List<LocalNotificationData> notifications) { }
	}
}
