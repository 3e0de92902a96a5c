/*
 * Logs LevelPackUnlocked with the pack ID and the source last stored in AnalyticsDataHelper; pack
 * ID 0 logs nothing.
 */
namespace PrineRex.Analytics
{
	public class LevelPackUnlockedAnalyticsCommand : AnalyticsCommand
	{
		[Inject] private int packID;

		public override void Execute()
		{
			if (packID == 0)
				return;
			
			analyticsService.LogEvent(AnalyticsEvent.Create("LevelPackUnlocked")
				.Parameter("packID", packID)
				.Parameter("source", AnalyticsDataHelper.packUnlockedSource.ToString()));
		}
	}
}
