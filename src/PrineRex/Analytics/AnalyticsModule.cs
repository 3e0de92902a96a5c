/*
 * Wires up analytics for the app. MapBindings binds one shared analytics service, maps each game
 * signal to the command that logs it, and attaches a mediator to URL buttons. Initialize then
 * fills that shared service with backends: Firebase only when its dependency check passes, and
 * Unity Analytics in every case. Finally it sets up GameAnalytics on its own GameObject. Every
 * command below reaches the backends through the single injected IAnalyticsService.
 */
using PrineRex.Strange;
using PrineRex.Utils.Behaviours;
using UnityEngine;
using GameAnalyticsSDK.Events;
using PrineRex.Ads;
using PrineRex.BackToGame;
using PrineRex.DeepLinks;
using PrineRex.Gameplay;
using PrineRex.IAP;
using PrineRex.LevelPacks;
using PrineRex.LocalNotifications;
using PrineRex.NoAds;
using PrineRex.Rater;
using PrineRex.Settings;
using PrineRex.Skins;
using PrineRex.Tab;
using PrineRex.Utils.Tools;
using PrineRex.Utils.UI;
using PrineRex.Windows;

namespace PrineRex.Analytics
{
	public class AnalyticsModule : ContextModule
	{
		public override void MapBindings()
		{
			// The binding must be a singleton: Initialize adds backends to this one instance, and
			// every command injected with IAnalyticsService has to reach the same instance.
			injectionBinder.Bind<IAnalyticsService>().To<AnalyticsModel>().ToSingleton();
			
			BindSignalToCommand<GameplayLoadedSignal, GameStartAnalyticsCommand>();
			BindSignalToCommand<GameplayWonSignal, GameEndAnalyticsCommand>();
			// All five window commands listen to the same signal; each one filters by window type,
			// so every one of them runs on every window shown.
			BindSignalToCommand<WindowShownSignal, NoAdsWindowShowAnalyticsCommand>();
			BindSignalToCommand<WindowShownSignal, NoCurrencyWindowShowAnalyticsCommand>();
			BindSignalToCommand<WindowShownSignal, RaterWindowShowAnalyticsCommand>();
			BindSignalToCommand<WindowShownSignal, SpinWindowShowAnalyticsCommand>();
			BindSignalToCommand<PurchaseInitiatedSignal, PurchaseInitiatedAnalyticsCommand>();
			BindSignalToCommand<PurchaseCompleteSignal, PurchaseCompleteAnalyticsCommand>();
			BindSignalToCommand<WindowShownSignal, SettingsWindowAnalyticsCommand>();
			BindSignalToCommand<ShowBackToGameSignal, BackToGameAnalyticsCommand>();
			BindSignalToCommand<AdShownSignal, AdShownAnalyticsCommand>();
			BindSignalToCommand<AdCompleteSignal, AdCompleteAnalyticsCommand>();
			BindSignalToCommand<DeepLinkInitializedSignal, DeepLinkInitializedAnalyticsCommand>();
			BindSignalToCommand<DeepLinkCalledSignal, DeepLinkCallbackAnalyticsCommand>();
			BindSignalToCommand<NotificationClickedSignal, NotificationClickedAnalyticsEvent>();
			BindSignalToCommand<TabShowingSignal, TabChangeAnalyticsCommand>();
			BindSignalToCommand<SkinUnlockedSignal, SkinUnlockedAnalyticsCommand>();
			BindSignalToCommand<LevelPackUnlockedSignal, LevelPackUnlockedAnalyticsCommand>();

			// Attaches UrlButtonMediator to each UrlButton view, so that URL button clicks are
			// logged.
			mediationBinder.Bind<UrlButton>().To<UrlButtonMediator>();
		}

		public override void Initialize()
		{
			// If the binding above pointed to another type, as would yield null and the AddService
			// calls below would throw NullReferenceException.
			var service = GetInstance<IAnalyticsService>() as AnalyticsModel;
			
			// Firebase is added only when its dependency check passes; Unity Analytics is added
			// next without any condition.
			if (FirebaseDependencies.Check())
				service.AddService(new FirebaseAnalyticsService());
			
			service.AddService(new UnityAnalyticsService());
			
			InitializeAppsFlyer();
			InitializeGameAnalytics();
		}

		private void InitializeGameAnalytics()
		{
			// Adds the SDK components and a DontDestroyOnLoad component to a new GameObject, then
			// calls Initialize once they are all in place.
			GameObject gameAnalyticsObject = new GameObject("GameAnalytics");
			gameAnalyticsObject.AddComponent<GA_SpecialEvents>();
			gameAnalyticsObject.AddComponent<GameAnalyticsSDK.GameAnalytics>();
			gameAnalyticsObject.AddComponent<DontDestroyOnLoad>();

			GameAnalyticsSDK.GameAnalytics.Initialize();
		}
		
		private void InitializeAppsFlyer()
		{
		}
	}
}
