/*
 * On GameplayLoadedSignal, logs GameStart with the pack and level taken from the injected tuple
 * and with the audio settings, skipping the Unity backend.
 */
using PrineRex.Audio;
using PrineRex.Utils.Structures;
using UnityEngine;

namespace PrineRex.Analytics
{
	public class GameStartAnalyticsCommand : AnalyticsCommand
	{
		[Inject] private Tuple<int, int> level;
		[Inject] private AudioSettingsModel audioSettingsModel;

		public override void Execute()
		{
			analyticsService.LogEvent(
				AnalyticsEvent.Create("GameStart")
					.Parameter("packID", level.first)
					.Parameter("levelID", level.second)
					.Parameter("music", audioSettingsModel.MusicEnabled)
					.Parameter("sfx", audioSettingsModel.SfxEnabled)
					.DontLogTo(UnityAnalyticsService.SERVICE_ID));

			// Set after logging; GameEndAnalyticsCommand measures the level's play time from this
			// value through AnalyticsDataHelper.GameTime.
			AnalyticsDataHelper.gameStartTimestamp = Time.realtimeSinceStartup;
		}
	}
}
