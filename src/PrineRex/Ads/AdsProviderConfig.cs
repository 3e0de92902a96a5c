/*
 * Config asset holding an ad provider's app ID and its list of placement entries, with lookups by
 * placement enum or by placement ID string; AppID returns the Android app ID.
 */
using System.Linq;
using UnityEngine;
using PrineRex.Config;

namespace PrineRex.Ads
{
	[CreateAssetMenu(fileName = "AdsProviderConfig.asset", menuName = "PrineRex/AdsProviderConfig")]
	public class AdsProviderConfig : AbstractConfig
	{
		[SerializeField] private string androidAppID;
		[SerializeField] private string iOSAppID;
		[SerializeField] private AdPlacementData[] placements;

		public string AppID => androidAppID;
		public AdPlacementData[] Placements => placements;

		public bool PlacementExists(AdPlacement placement)
		{
			return placements.Any(x => x.Placement == placement);
		}

		public AdPlacementData GetAdPlacementData(AdPlacement placement)
		{
			// Returns null when no entry matches; if the array repeats a placement, the first
			// entry in array order wins.
			return placements.FirstOrDefault(data => data.Placement == placement);
		}

		public AdPlacementData GetAdPlacementData(string placementID)
		{
			// Compares against each entry's ID, which is its Android placement ID.
			return placements.FirstOrDefault(data => data.ID == placementID);
		}
	}
}
