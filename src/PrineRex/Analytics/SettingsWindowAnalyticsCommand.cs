/*
 * Logs SettingsWindowShow, together with the current tab, when the shown window's type is exactly
 * SettingsWindow.
 */
using PrineRex.Settings;
using PrineRex.Tab;
using PrineRex.Windows;

namespace PrineRex.Analytics
{
	public class SettingsWindowAnalyticsCommand : WindowAnalyticsCommand<SettingsWindow>
	{
		[Inject] private TabModel tabModel;

		protected override void ExecuteOnWindow()
		{
			analyticsService.LogEvent(AnalyticsEvent.Create("SettingsWindowShow")
				.Parameter("tab", tabModel.currentTab.ToString()));
		}
	}
}
