/*
 * Hides its button on registration, before the base setup runs. A tap logs an analytics event and
 * asks the IAP model to restore purchases.
 */
using PrineRex.Analytics;
using PrineRex.Strange;
using PrineRex.UI;

namespace PrineRex.IAP
{
	public class RestorePurchasesBtnMediator : TapButtonMediator<RestorePurchasesBtn>
	{
		[Inject] IAPModel iapModel;
		[Inject] IAnalyticsService analyticsService;

		public override void OnRegister()
		{
			view.gameObject.SetActive(false);
			base.OnRegister();
		}

		protected override void OnClick()
		{
			analyticsService.LogEvent(AnalyticsEvent.Create("RestorePurchases"));
			iapModel.RestorePurchases();
		}
	}
}
