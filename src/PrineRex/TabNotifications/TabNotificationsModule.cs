/*
 * Registers the tab notification bindings: one shared SkinNotificationModel instance and a
 * mediator for each of the three notification view types.
 */
using PrineRex.Strange;

namespace PrineRex.TabNotifications
{
	public class TabNotificationsModule : ContextModule
	{
		public override void MapBindings()
		{
			injectionBinder.Bind<SkinNotificationModel>().ToSingleton();
			
			mediationBinder.BindView<DailySpinNotification>().ToMediator<DailySpinNotificationMediator>();
			mediationBinder.BindView<RewardedCurrencyNotification>().ToMediator<RewardedCurrencyNotificationMediator>();
			mediationBinder.BindView<SkinNotification>().ToMediator<SkinNotificationMediator>();
		}
	}
}
