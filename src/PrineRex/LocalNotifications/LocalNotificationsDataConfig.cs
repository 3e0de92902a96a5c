/*
 * Asset holding the pool of notification texts, handed out in a fresh random order on each
 * request.
 */
using System.Collections.Generic;
using PrineRex.Config;
using UnityEngine;

namespace PrineRex.LocalNotifications
{
	[CreateAssetMenu(fileName = "LocalNotificationsDataConfig", menuName = "PrineRex/LocalNotificationsDataConfig")]
	public class LocalNotificationsDataConfig : AbstractConfig
	{
		[SerializeField] private List<LocalNotificationConfigData> notifications;

		// returns randomized list of notifications, existing in a game's configuration
		public List<LocalNotificationConfigData> GetRandomedNotificationList()
		{
			List<LocalNotificationConfigData> localList = new List<LocalNotificationConfigData>(this.notifications);
			List<LocalNotificationConfigData> newList = new List<LocalNotificationConfigData>();

			// Each pass moves one randomly picked entry from the copy to the result, so every
			// entry appears exactly once; an empty pool gives an empty list.
			while(localList.Count != 0)
			{
				int nextTransferIndex = Random.Range(0, localList.Count);

				newList.Add(localList[nextTransferIndex]);
				localList.RemoveAt(nextTransferIndex);
			}

			return newList;
		}
	}
}
