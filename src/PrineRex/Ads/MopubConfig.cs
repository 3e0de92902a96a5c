/*
 * Config asset that serializes a list of rewarded network names for editing in the inspector.
 */
using UnityEngine;
using PrineRex.Config;

namespace PrineRex.Ads
{
	[CreateAssetMenu(fileName = "MopubConfig.asset", menuName = "PrineRex/MopubConfig")]
	public class MopubConfig : AbstractConfig
	{
		[SerializeField] private string[] rewardedNetworks;
	}
}
