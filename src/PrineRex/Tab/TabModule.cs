/*
 * Wires the tab feature into the injection context. It binds one shared TabModel and one instance
 * of each tab signal, and mediators for the tab toggles, top bar and currency views. A listener
 * then turns every ShowTabSignal into a TabModel.ShowTab call.
 */
using PrineRex.Strange;

namespace PrineRex.Tab
{
	/// <summary>
	/// Bindings for the tabs, the tab bar and the currency display.
	/// </summary>
	public class TabModule : ContextModule
	{
		public override void MapBindings()
		{
			injectionBinder.Bind<TabModel>().ToSingleton();
			injectionBinder.Bind<ShowTabSignal>().ToSingleton();
			injectionBinder.Bind<TabShowingSignal>().ToSingleton();
			injectionBinder.Bind<TabShownSignal>().ToSingleton();

			// Each TabToggle gets both mediators.
			mediationBinder.BindView<TabToggle>().ToMediator<TabToggleMediator>().ToMediator<TabToggleBackMediator>();
			mediationBinder.BindView<TopBar>().ToMediator<TopBarMediator>();
			mediationBinder.BindView<CurrencyParticles>().ToMediator<CurrencyParticlesMediator>();
			mediationBinder.BindView<CurrencyView>().ToMediator<CurrencyViewMediator>();
		}

		public override void Initialize()
		{
			// TabModel is resolved inside the lambda, so it is fetched on each dispatch.
			GetInstance<ShowTabSignal>().AddListener(tabType => GetInstance<TabModel>().ShowTab(tabType));
		}
	}
}
