/*
 * Serializable list of skin IDs already notified; adding an ID that is already present does
 * nothing, so each ID appears at most once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PrineRex.TabNotifications
{
	[System.Serializable]
	public class SkinNotificationSave
	{
		[SerializeField] private List<string> notifiedSkins = new List<string>();

		public bool WasSkinNotified(string skinID)
		{
			return notifiedSkins.Contains(skinID);
		}

		public void SetSkinNotified(string skinID)
		{
			if (WasSkinNotified(skinID))
			{
				return;
			}
			
			notifiedSkins.Add(skinID);
		}
	}
}
