/*
 * Config asset holding ad pacing thresholds: how long and how many levels before the first ad, and
 * between later ads.
 */
using UnityEngine;
using PrineRex.Config;

namespace PrineRex.Ads
{
	[CreateAssetMenu(fileName = "AdsConfig.asset", menuName = "PrineRex/AdsConfig")]
	public class AdsConfig : AbstractConfig
	{
		[Space]
		public float timeBeforeFirstAd;
		public float timeBetweenAds;
		[Space]
		public int levelsBeforeFirstAd;
		public int levelsBetweenAds;
	}
}
