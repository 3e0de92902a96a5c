/*
 * Fills the result window from the latest win data in GameplayModel: the level name, earned and
 * total stars, the reward for newly earned stars, and the level-spin availability and free state
 * from SpinModel.
 */
using JetBrains.Annotations;
using PrineRex.Gameplay;
using PrineRex.LevelPackEconomy;
using PrineRex.LevelPacks;
using PrineRex.Strange;
using PrineRex.Spin;
using PrineRex.Windows;
using UnityEngine;

namespace PrineRex.Result
{
    [UsedImplicitly]
    public class ResultWindowConstructor : IWindowConstructor<ResultWindow>
    {
        [Inject]
        GameplayModel gameplayModel { get; set; }
        [Inject]
        SpinModel spinModel { get; set; }
        [Inject]
        LevelPacksModel levelPacksModel { get; set; }
        [Inject]
        LevelPackEconomyConfig levelPackEconomyConfig { get; set; }

        public void Construct(ResultWindow window)
        {
            var levelRewardClaimed = levelPacksModel.GetLevelRewardClaimed(Data.packID, Data.levelID);
            // The reward pays only for stars beyond those already claimed for this level. With 3
            // stars, 1 already claimed and a starRewardAmount of 10, the reward is 20. Max keeps
            // it at 0 when fewer stars are earned than were claimed.
            window.Initialize(
                LevelUtils.GetLevelName(Data.packID, Data.levelID),
                Data.stars,
                Data.totalStars,
                Mathf.Max(0, Data.stars - levelRewardClaimed) * levelPackEconomyConfig.starRewardAmount,
                spinModel.IsLevelSpinAvailable,
                spinModel.IsLevelSpinFree);
        }

        GameplayWinData Data
        {
            get { return gameplayModel.winData; }
        }
    }
}
