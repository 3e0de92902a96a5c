/*
 * Logs TabChange, skipping the Unity backend, only when the new tab differs from the last one
 * seen.
 */
using PrineRex.Tab;

namespace PrineRex.Analytics
{
	public class TabChangeAnalyticsCommand : AnalyticsCommand
	{
		[Inject] private TabType newTab;

		public override void Execute()
		{
			if (AnalyticsDataHelper.previousTab != newTab)
			{
				analyticsService.LogEvent(
					AnalyticsEvent.Create("TabChange")
						.Parameter("from", AnalyticsDataHelper.previousTab.ToString())
						.Parameter("to", newTab.ToString())
						.DontLogTo(UnityAnalyticsService.SERVICE_ID)
					);
			}

			// Updated in every case, so showing the same tab again logs nothing; the first change
			// is compared against the starting value, Gameplay.
			AnalyticsDataHelper.previousTab = newTab;
		}
	}
}
