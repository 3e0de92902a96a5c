/*
 * Shows the top bar on every tab except gameplay and hides it while a level pack is open. Closing
 * a pack brings the bar back only when the current tab is not gameplay, so it stays hidden during
 * play.
 */
using PrineRex.LevelPacks;
using PrineRex.Strange;

namespace PrineRex.Tab
{
	public class TopBarMediator : TapMediator<TopBar>
	{
		[Inject] private ShowLevelPackSignal showLevelPack;
		[Inject] private HideLevelPackSignal hideLevelPackSignal; 
		[Inject] private TabShowingSignal tabShowing;
		[Inject] private TabModel tabModel;

		public override void OnRegister()
		{
			tabShowing.AddListener(OnTabShowing);
			showLevelPack.AddListener(OnShowLevelPack);
			hideLevelPackSignal.AddListener(OnHideLevelPack);
		}

		public override void OnRemove()
		{
			tabShowing.RemoveListener(OnTabShowing);
			showLevelPack.RemoveListener(OnShowLevelPack);
			hideLevelPackSignal.RemoveListener(OnHideLevelPack);
		}

		private void OnTabShowing(TabType tabType)
		{
			view.SetVisible(tabType != TabType.Gameplay);
		}

		private void OnShowLevelPack(int packID)
		{
			view.SetVisible(false);
		}

		private void OnHideLevelPack()
		{
			if (tabModel.currentTab != TabType.Gameplay)
			{
				view.SetVisible(true);
			}
		}
	}
}
