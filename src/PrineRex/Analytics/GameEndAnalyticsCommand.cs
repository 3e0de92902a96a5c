/*
 * On GameplayWonSignal, logs GameEnd with the level, star counts, audio settings and play time.
 * Play time is the seconds since GameStartAnalyticsCommand stamped the start; if no start was
 * stamped the value stays 0, so time measures from app launch.
 */
using PrineRex.Audio;
using PrineRex.Gameplay;

namespace PrineRex.Analytics
{
	public class GameEndAnalyticsCommand : AnalyticsCommand
	{
		[Inject] private GameplayWinData winData;
		[Inject] private AudioSettingsModel audioSettingsModel;

		public override void Execute()
		{
			analyticsService.LogEvent(
				AnalyticsEvent.Create("GameEnd")
					.Parameter("packID", winData.packID)
					.Parameter("levelID", winData.levelID)
					.Parameter("totalStars", winData.totalStars)
					.Parameter("stars", winData.stars)
					.Parameter("music", audioSettingsModel.MusicEnabled)
					.Parameter("sfx", audioSettingsModel.SfxEnabled)
					.Parameter("time", AnalyticsDataHelper.GameTime));
		}
	}
}
