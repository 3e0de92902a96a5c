/*
 * Config asset holding a serialized list of network names, exposed through DisabledNetworks.
 */
using UnityEngine;
using PrineRex.Config;

namespace PrineRex.Ads
{
	[CreateAssetMenu(fileName = "AppodealConfig.asset", menuName = "PrineRex/AppodealConfig")]
	public class AppodealConfig : AbstractConfig
	{
		[SerializeField] private string[] disabledNetworks;

		public string[] DisabledNetworks => disabledNetworks;
	}
}
