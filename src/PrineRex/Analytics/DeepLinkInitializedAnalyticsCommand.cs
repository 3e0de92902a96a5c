/*
 * On DeepLinkInitializedSignal, stores the install origin as user property UA_Source and also logs
 * it in a DeepLinkInit event.
 */
using PrineRex.DeepLinks;

namespace PrineRex.Analytics
{
	public class DeepLinkInitializedAnalyticsCommand : AnalyticsCommand
	{
		[Inject] private string installOrigin;

		public override void Execute()
		{
			analyticsService.SetUserProperty("UA_Source", installOrigin);
			analyticsService.LogEvent(AnalyticsEvent.Create("DeepLinkInit")
				.Parameter("installOrigin", installOrigin));
		}
	}
}
