/*
 * Logs the outcome of a purchase with the stored IAP source and the product ID. Restores are
 * skipped, and any status other than Success is logged as PurchaseFail.
 */
using PrineRex.IAP;

namespace PrineRex.Analytics
{
	public class PurchaseCompleteAnalyticsCommand : AnalyticsCommand
	{
		[Inject] private PurchaseResultData resultData;

		public override void Execute()
		{
			if (resultData.isRestore)
				return;
			
			analyticsService.LogEvent(AnalyticsEvent.Create(EventName)
				.Parameter("source", AnalyticsDataHelper.iapSource.ToString())
				.Parameter("productID", resultData.productID));
		}

		private string EventName
		{
			get { return resultData.status == PurchaseStatus.Success ? "PurchaseComplete" : "PurchaseFail"; }
		}
	}
}
