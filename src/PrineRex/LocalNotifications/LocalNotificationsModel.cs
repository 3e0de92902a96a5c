/*
 * Keeps the device's pending local notifications in step with config. On startup, on a config
 * change and whenever the app regains focus, it clears pending notifications and, if enabled,
 * schedules a fresh set. Each configured day offset gets one entry from a shuffled pool of texts,
 * and the title and text are localized at scheduling time. Clicks reported by the service are
 * unpacked into config ID and day offset and re-dispatched as a signal. Initialize must run once
 * after injection, since it attaches these callbacks.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using PrineRex.Config;
using PrineRex.Localization;
using PrineRex.Utils.Behaviours;
using UnityEngine;

namespace PrineRex.LocalNotifications
{
	[UsedImplicitly]
	public class LocalNotificationsModel
	{
		[Inject] private ILocalNotificationsService service;
		[Inject] private LocalNotificationsConfig config;
		[Inject] private LocalNotificationsDataConfig dataConfig;
		[Inject] private LocalizationModel localizationModel;
		[Inject] private NotificationClickedSignal notificationClicked;

		private bool callbacksAttached = false;

		public void Initialize()
		{
			HandleCallbacks();

			// Clear the notifications.
			this.service.Initialize();
			this.service.ClearNotifications();

			if (this.config.Enabled)
			{
				this.ScheduleNotifications();
			}
		}

		private void ScheduleNotifications()
		{
			// randomize notifications order
			List<int> notificationDays = this.config.NotificationDays;
			List<LocalNotificationConfigData> notificationsList = this.dataConfig.GetRandomedNotificationList();
			List<LocalNotificationData> notificationDataList = new List<LocalNotificationData>();

			for(int i = 0; i < notificationDays.Count; i++)
			{
				// The modulo reuses the shuffled pool when there are more days than texts. For
				// example, 5 days and 3 texts use pool entries 0, 1, 2, 0, 1. The pool must not be
				// empty.
				LocalNotificationConfigData currentConfigData = notificationsList[i % notificationsList.Count];
				DateTime notificationTime = LocalNotificationsUtils.GetNotificationTime(this.config.DynamicSchedule, this.config.DynamicScheduleHourMin, this.config.DynamicScheduleHourMax, notificationDays[i]);
				// Config ID 7 on day 3 gives 703, which the click handler splits back apart.
				int generalNotificationID = LocalNotificationsUtils.AssembleGeneralNotificationID(currentConfigData.id, notificationDays[i]);

				notificationDataList.Add(new LocalNotificationData(notificationTime, generalNotificationID, this.localizationModel.GetString(currentConfigData.title), this.localizationModel.GetString(currentConfigData.text)));
			}

			this.service.ScheduleNotifications(notificationDataList);
		}

		private void OnNotificationClicked(int generalNotifiationID)
		{
			// Reverses the packing done while scheduling; for example, 703 gives ID 7 and day
			// offset 3.
			int notificationID = LocalNotificationsUtils.GetNotificationIDFromGeneralNotificationID(generalNotifiationID);
			int notificationTime = LocalNotificationsUtils.GetNotificationTimeFromGeneralNotificationID(generalNotifiationID);

			this.notificationClicked.Dispatch(new NotificationClickedData(notificationID, notificationTime));
		}

		private void OnConfigChanged(AbstractConfig config)
		{
			// clear notifications
			this.service.ClearNotifications();

			// if notification enabled: schedule
			if (this.config.Enabled)
			{
				this.ScheduleNotifications();
			}
		}

		private void OnApplicationFocusChanged(bool hasFocus)
		{

			if (hasFocus)
			{
				// on focus: clear notifications
				this.service.ClearNotifications();

				// if notification enabled: schedule
				if (this.config.Enabled)
				{
					this.ScheduleNotifications();
				}
			}
		}

		private void HandleCallbacks()
		{
			//attach callbacks:
			this.config.OnChanged += OnConfigChanged;
			ApplicationFocusManager.ApplicationFocusChanged += OnApplicationFocusChanged;
			this.service.NotificationClicked += this.OnNotificationClicked;
			this.callbacksAttached = true;
		}


		/// <summary>
		/// Detaches the config and service handlers only if HandleCallbacks ran.
		/// </summary>
		~LocalNotificationsModel()
		{
			if (this.callbacksAttached)
			{
				if (this.config != null)
				{
					this.config.OnChanged -= OnConfigChanged;
				}

				if (this.service != null)
				{
					this.service.NotificationClicked -= this.OnNotificationClicked;
				}
			}
		}
	}
}
