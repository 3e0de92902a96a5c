using PrineRex.Strange;

namespace PrineRex.Tab
{
	/// <summary>
	/// Dispatched to switch to a tab; TabModule hands it to TabModel.ShowTab.
	/// </summary>
	public class ShowTabSignal : TapSignal<TabType> {}

	/// <summary>
	/// Dispatched when a tab switch starts.
	/// </summary>
	public class TabShowingSignal : TapSignal<TabType> {}

	/// <summary>
	/// Dispatched when the screen has finished sliding to the tab.
	/// </summary>
	public class TabShownSignal : TapSignal<TabType> {}
}
