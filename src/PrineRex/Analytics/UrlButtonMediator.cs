/*
 * Logs UrlButtonClick with the button's URL each time a UrlButton view is clicked.
 */
using PrineRex.Strange;
using PrineRex.Utils.UI;

namespace PrineRex.Analytics
{
	public class UrlButtonMediator : TapButtonMediator<UrlButton>
	{
		[Inject] private IAnalyticsService analyticsService;
		
		protected override void OnClick()
		{
			analyticsService.LogEvent(AnalyticsEvent.Create("UrlButtonClick")
				.Parameter("url", view.Url));
		}
	}
}
