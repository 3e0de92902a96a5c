/*
 * A tap dispatches the continue-gameplay signal first and then hides the level-pack reward window.
 */
using PrineRex.Gameplay;
using PrineRex.Strange;
using PrineRex.UI;
using PrineRex.Windows;

namespace PrineRex.LevelPackEconomy
{
	public class GiftContinueButtonMediator : TapButtonMediator<GiftContinueButton>
	{
		[Inject] ContinueGameplaySignal continueGameplay;
		[Inject] WindowModel windowModel;

		protected override void OnClick()
		{
			continueGameplay.Dispatch();
			windowModel.Hide<LevelPackRewardWindow>();
		}
	}
}
