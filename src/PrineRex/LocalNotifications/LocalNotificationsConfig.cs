/*
 * Serialized asset of scheduling settings: whether notifications are on, which day offsets get
 * one, and an optional hour window that each fire time is moved into.
 */
using System.Collections.Generic;
using PrineRex.Config;
using UnityEngine;

namespace PrineRex.LocalNotifications
{
	[CreateAssetMenu(fileName = "LocalNotificationsConfig", menuName = "PrineRex/LocalNotificationsConfig")]
	public class LocalNotificationsConfig : AbstractConfig
	{
		[SerializeField] private bool enabled;
		[SerializeField] private List<int> notificationDays;
		[SerializeField] private bool dynamicSchedule;
		[SerializeField] private int dynamicScheduleHourMin;
		[SerializeField] private int dynamicScheduleHourMax;

		// getters
		public bool Enabled
		{
			get { return this.enabled; }
		}

		public List<int> NotificationDays
		{
			// Returns a copy, so callers can change the list without touching the serialized
			// asset.
			get { return new List<int>(this.notificationDays); }
		}

		public bool DynamicSchedule
		{
			get { return this.dynamicSchedule; }
		}

		public int DynamicScheduleHourMin
		{
			get { return this.dynamicScheduleHourMin; }
		}

		public int DynamicScheduleHourMax
		{
			get { return this.dynamicScheduleHourMax; }
		}
	}
}
