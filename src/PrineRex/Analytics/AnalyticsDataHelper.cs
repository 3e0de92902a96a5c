/*
 * Static state shared between analytics commands: the level start time used to measure play time,
 * the last tab seen, and the current purchase and pack-unlock sources.
 */
using UnityEngine;
using PrineRex.IAP;
using PrineRex.Tab;

namespace PrineRex.Analytics
{
	public static class AnalyticsDataHelper
	{
		public static float gameStartTimestamp;
		public static float GameTime => Time.realtimeSinceStartup - gameStartTimestamp;

		public static TabType previousTab = TabType.Gameplay;

		public static IAPSource iapSource;
		public static PackUnlockedSource packUnlockedSource;
	}
}
