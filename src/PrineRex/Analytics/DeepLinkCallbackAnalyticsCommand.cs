/*
 * On DeepLinkCalledSignal, logs DeepLinkCLick with the injected origin string.
 */
using PrineRex.DeepLinks;

namespace PrineRex.Analytics
{
	public class DeepLinkCallbackAnalyticsCommand : AnalyticsCommand
	{
		[Inject] private string origin;

		public override void Execute()
		{
			analyticsService.LogEvent(AnalyticsEvent.Create("DeepLinkCLick")
				.Parameter("origin", origin));
		}
	}
}
