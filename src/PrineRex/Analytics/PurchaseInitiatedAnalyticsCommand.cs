/*
 * On PurchaseInitiatedSignal, logs PurchaseInit with the product ID and the IAP source currently
 * held in AnalyticsDataHelper.
 */
using PrineRex.IAP;

namespace PrineRex.Analytics
{
	public class PurchaseInitiatedAnalyticsCommand : AnalyticsCommand
	{
		[Inject] private string productID;

		public override void Execute()
		{
			analyticsService.LogEvent(AnalyticsEvent.Create("PurchaseInit")
				.Parameter("source", AnalyticsDataHelper.iapSource.ToString())
				.Parameter("productID", productID));
		}
	}
}
