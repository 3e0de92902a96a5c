/*
 * Offers a rewarded ad to double the pack gift. A tap requests the DoubleGift ad and disables the
 * button. The completion listener stays registered while the mediator is alive. For this placement
 * it claims the reward only when the ad finished, resumes gameplay, and hides the window half a
 * second later.
 */
using PrineRex.Ads;
using PrineRex.Gameplay;
using PrineRex.Strange;
using PrineRex.Windows;
using UnityEngine;

namespace PrineRex.LevelPackEconomy
{
	public class GiftDoubleButtonMediator : TapButtonMediator<GiftDoubleButton>
	{

		[Inject] IAdsModel adsModel;
		[Inject] AdCompleteSignal adComplete;
		[Inject] ClaimLevelPackRewardSignal claimLevelPackReward;
		[Inject] WindowModel windowModel;
		[Inject] ContinueGameplaySignal continueGameplay;

		public override void OnRegister()
		{
			adComplete.AddListener(OnAdComplete);
			base.OnRegister();
		}

		public override void OnRemove()
		{
			adComplete.RemoveListener(OnAdComplete);
			base.OnRemove();
		}

		protected override void OnClick()
		{
			adsModel.TryShowAd(AdPlacement.DoubleGift);
			view.Interactable = false;
		}

		void OnAdComplete(AdResultData resultData)
		{
			if (resultData.placement == AdPlacement.DoubleGift)
			{
				if (resultData.result == AdResult.Finished)
					claimLevelPackReward.Dispatch();

				continueGameplay.Dispatch();
				// Invoke finds HideWindow by name, so renaming that method silently breaks the
				// delayed hide.
				Invoke("HideWindow", 0.5f);
			}
		}

		void HideWindow()
		{
			windowModel.Hide<LevelPackRewardWindow>();
		}
	}
}
