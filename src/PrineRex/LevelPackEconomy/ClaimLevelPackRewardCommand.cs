/*
 * Pays the current pack's reward. The pack ID is the first item of gameplayModel.currentLevel, the
 * config supplies the currency amount, and the pack is then marked as claimed.
 */
using PrineRex.Economy;
using PrineRex.Gameplay;
using PrineRex.LevelPacks;
using PrineRex.Strange;

namespace PrineRex.LevelPackEconomy
{
    public class ClaimLevelPackRewardCommand : TapCommand
    {
        [Inject] EconomyModel economyModel;
        [Inject] LevelPacksModel levelPacksModel;
        [Inject] LevelPackEconomyConfig levelPackEconomyConfig;
        [Inject] GameplayModel gameplayModel;

        public override void Execute()
        {
            var packID = gameplayModel.currentLevel.first;
            var reward =levelPackEconomyConfig.GetData(packID).reward;
            economyModel.AddCurrency(reward);
            levelPacksModel.SetRewardClaimed(packID);
        }
    }
}
