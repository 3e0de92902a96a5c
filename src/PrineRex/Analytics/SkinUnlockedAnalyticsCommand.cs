/*
 * On SkinUnlockedSignal, logs SkinUnlocked with the unlocked skin's ID.
 */
using PrineRex.Skins;

namespace PrineRex.Analytics
{
	public class SkinUnlockedAnalyticsCommand : AnalyticsCommand
	{
		[Inject] private string skinID;

		public override void Execute()
		{
			analyticsService.LogEvent(AnalyticsEvent.Create("SkinUnlocked")
				.Parameter("skinID", skinID));
		}
	}
}
