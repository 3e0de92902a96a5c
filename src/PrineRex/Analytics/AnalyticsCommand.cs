/*
 * Base for analytics commands, giving each one the injected analytics service it logs to.
 */
using PrineRex.Strange;

namespace PrineRex.Analytics
{
	public class AnalyticsCommand : TapCommand
	{
		[Inject] protected IAnalyticsService analyticsService;
	}
}
