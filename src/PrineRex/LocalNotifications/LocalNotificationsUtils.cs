/*
 * Packs a config ID and a day offset into one int and unpacks them again. Also computes when a
 * notification fires, optionally moved into an hour window.
 */
using System;
using UnityEngine;

namespace PrineRex.LocalNotifications
{
	public static class LocalNotificationsUtils
	{
		public static int AssembleGeneralNotificationID(int notificationID, int notificationTime)
		{
			// Day offsets must stay between 0 and 99 for the unpacking below to recover them.
			return notificationID * 100 + notificationTime;
		}

		public static int GetNotificationIDFromGeneralNotificationID(int generalNotificationID)
		{
			return generalNotificationID / 100;
		}

		public static int GetNotificationTimeFromGeneralNotificationID(int generalNotificationID)
		{
			return generalNotificationID - (generalNotificationID / 100) * 100;
		}

		public static DateTime GetNotificationTime(bool dynamicSchedule, int hourMin, int hourMax, int daysToSchedule)
		{
			DateTime currentDateTime;
			currentDateTime = DateTime.Now.AddHours(daysToSchedule * 24);

			DateTime finalDateTime;
			if (dynamicSchedule)
			{
				// Inside the window the exact time is kept. Before it, the time moves to hourMin
				// on the hour; at or after it, to hourMax on the hour, on the same day. With a 10
				// to 20 window, 08:30 becomes 10:00 and 21:15 becomes 20:00.
				if (currentDateTime.Hour >= hourMin && currentDateTime.Hour < hourMax)
				{
					finalDateTime = currentDateTime;
				}
				else
				{
					int finalHour;

					if (currentDateTime.Hour < hourMin)
					{
						finalHour = hourMin;
					}
					else if (currentDateTime.Hour >= hourMax)
					{
						finalHour = hourMax;
					}
					else
					{
						finalHour = currentDateTime.Hour;
					}

					finalDateTime = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, finalHour, 0, 0);
				}
			}
			else
			{
				finalDateTime = currentDateTime;
			}

			// Debug builds fire after one minute per day offset instead.
			if (Debug.isDebugBuild)
				finalDateTime = DateTime.Now.AddSeconds(daysToSchedule * 60);
				
			return finalDateTime;
		}
	}
}
