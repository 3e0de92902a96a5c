using PrineRex.Strange;

namespace PrineRex.LocalNotifications
{
	public class LocalNotificationsModule : ContextModule
	{
		public override void MapBindings()
		{
			// Singleton bindings let the model and every listener share one signal and one
			// service.
			this.injectionBinder.Bind<NotificationClickedSignal>().ToSingleton();
			this.injectionBinder.Bind<ILocalNotificationsService>().To<UTLocalNotificationsService>().ToSingleton();
			// Initialize must run on this same singleton, so its injections and callbacks belong
			// to it.
			this.injectionBinder.Bind<LocalNotificationsModel>().ToSingleton();
		}

		public override void Initialize()
		{
			// Outside the strange, the purpose for doing this is for strange to realize the existence of 'UTLocalNotificationsService', so it can inject the slected
			// service into 'LocalNotificationsModel' class.
			this.GetInstance<LocalNotificationsModel>().Initialize();
		}
	}
}
