/*
 * On ShowBackToGameSignal, logs BackToGameShow with the current tab taken from TabModel.
 */
using PrineRex.Tab;

namespace PrineRex.Analytics
{
	public class BackToGameAnalyticsCommand : AnalyticsCommand
	{
		[Inject] private TabModel tabModel;

		public override void Execute()
		{
			analyticsService.LogEvent(AnalyticsEvent.Create("BackToGameShow")
				.Parameter("tab", tabModel.currentTab.ToString()));
		}
	}
}
