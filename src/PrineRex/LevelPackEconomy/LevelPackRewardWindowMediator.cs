/*
 * Connects the reward window to ads and the claim signal. When the reward appears, it records
 * whether a DoubleGift ad can be shown and then dispatches the reward claim.
 */
using PrineRex.Ads;
using PrineRex.Strange;

namespace PrineRex.LevelPackEconomy
{
    public class LevelPackRewardWindowMediator : TapMediator<LevelPackRewardWindow>
    {
        [Inject] private ClaimLevelPackRewardSignal claimLevelPackReward;
        [Inject] private IAdsModel adsModel;

        public override void OnRegister()
        {
            view.OnRewardShow += OnRewardShow;
        }

        public override void OnRemove()
        {
            view.OnRewardShow -= OnRewardShow;
        }

        private void OnRewardShow()
        {
            view.SetCanDouble(adsModel.CanShow(AdPlacement.DoubleGift, false));
            claimLevelPackReward.Dispatch();
        }
    }
}
