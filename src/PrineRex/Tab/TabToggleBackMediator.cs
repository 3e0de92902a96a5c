/*
 * Enables the toggle's BackHandler only outside the gameplay tab, and turns it off whenever a
 * level pack is shown. Showing a tab or hiding a pack recomputes the state from the model's
 * current tab.
 */
using PrineRex.Back;
using PrineRex.LevelPacks;
using PrineRex.Strange;

namespace PrineRex.Tab
{
	public class TabToggleBackMediator : TapMediator<TabToggle>
	{
		[Inject] private TabShowingSignal tabShowing;
		[Inject] private ShowLevelPackSignal showLevelPack;
		[Inject] private HideLevelPackSignal hideLevelPack;
		[Inject] private TabModel tabModel;
		
		private BackHandler BackHandler { get { return GetComponent<BackHandler>(); } }
		
		public override void OnRegister()
		{
			tabShowing.AddListener(OnTabShowing);
			showLevelPack.AddListener(OnShowLevelPack);
			hideLevelPack.AddListener(OnHideLevelPack);
		}
		
		public override void OnRemove()
		{
			tabShowing.RemoveListener(OnTabShowing);
			showLevelPack.RemoveListener(OnShowLevelPack);
			hideLevelPack.RemoveListener(OnHideLevelPack);
		}

		private void OnTabShowing(TabType tabType)
		{
			Refresh();
		}

		private void OnShowLevelPack(int packID)
		{
			Refresh(false);
		}

		private void OnHideLevelPack()
		{
			Refresh();
		}

		private void Refresh(bool enabled)
		{
			// Does nothing when the object has no BackHandler; GetComponent runs on each access of
			// the property.
			if (BackHandler != null)
			{
				BackHandler.enabled = enabled;
			}
		}

		private void Refresh()
		{
			Refresh(tabModel.currentTab != TabType.Gameplay);
		}
	}
}
