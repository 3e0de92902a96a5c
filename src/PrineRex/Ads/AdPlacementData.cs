/*
 * Serializable pairing of an ad placement with its platform placement IDs, set in the Unity
 * inspector; ID returns the Android value.
 */
using System;
using UnityEngine;

namespace PrineRex.Ads
{
	[Serializable]
	public class AdPlacementData
	{
		[SerializeField] private AdPlacement placement;
		[SerializeField] private string androidID;
		[SerializeField] private string iOSID;

		public AdPlacement Placement => placement;
		public string ID => androidID;
	}
}
