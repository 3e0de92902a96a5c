/*
 * Runs on each GameplayWonSignal and records the won level's pack, level and stars in
 * LevelPacksModel, using the payload injected from the signal.
 */
using UnityEngine;
using PrineRex.Strange;
using PrineRex.LevelPacks;

namespace PrineRex.Gameplay
{
    public class SaveLevelCompletedCommand : TapCommand
    {
        [Inject] private GameplayWinData gameplayWinData;
        [Inject] private LevelPacksModel levelPacksModel;

        public SaveLevelCompletedCommand() { }

        public override void Execute()
        {
            levelPacksModel.SetLevelCompleted(gameplayWinData.packID, gameplayWinData.levelID, gameplayWinData.stars);
        }
    }
}
