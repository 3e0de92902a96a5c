/*
 * Handles taps on a tab toggle and keeps its look in step with the tab being shown.
 */
using PrineRex.Gameplay;
using PrineRex.LevelPackEconomy;
using PrineRex.LevelPacks;
using PrineRex.Strange;
using PrineRex.Utils.Structures;

namespace PrineRex.Tab
{
	public class TabToggleMediator : TapButtonMediator<TabToggle>
	{
		[Inject] private TabShowingSignal tabShowing;
		[Inject] private HideLevelPackSignal hideLevelPack;
		[Inject] private TabModel tabModel;
		[Inject] private GameplayModel gameplayModel;
		[Inject] private ShowLevelPackLockedSignal showLevelPackLocked;
		
		public override void OnRegister()
		{
			tabShowing.AddListener(OnTabShowing);
			
			base.OnRegister();
		}

		public override void OnRemove()
		{
			tabShowing.RemoveListener(OnTabShowing);
		}

		protected override void OnClick()
		{
			// With a current level of (-1, -1), tapping the gameplay tab dispatches the
			// locked-pack signal with -1 instead of switching tabs.
			if (view.tabType == TabType.Gameplay && gameplayModel.currentLevel == new Tuple<int, int>(-1, -1))
			{
				showLevelPackLocked.Dispatch(-1);
			}
			else
			{
				var result = tabModel.ShowTab(view.tabType);
				// When ShowTab returns false for the gameplay tab, the level pack hide signal is
				// dispatched.
				if (!result && view.tabType == TabType.Gameplay)
				{
					hideLevelPack.Dispatch();
				}
			}
		}

		private void OnTabShowing(TabType tabType)
		{
			// Every toggle gets the same gameplay flag, and only the one matching the shown tab
			// becomes active.
			view.SetGameplayMode(tabType == TabType.Gameplay);
			view.SetActive(view.tabType == tabType);
		}
	}
}
