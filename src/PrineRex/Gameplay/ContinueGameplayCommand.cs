/*
 * Runs when the player continues after a level. If the level just finished is the last of its pack
 * and the pack's reward is unclaimed, it switches to the level packs tab and shows the reward. The
 * next continue after the reward is claimed plays the completion sound and only then moves on. In
 * every other case it loads the next level; when none can load, it falls back to the packs tab,
 * with a locked notice.
 */
using UnityEngine;
using PrineRex.Strange;
using PrineRex.Tab;
using PrineRex.LevelPacks;
using PrineRex.LevelPackEconomy;
using System.Collections;
using PrineRex.Utils.Structures;
using PrineRex.Utils.Behaviours;
using PrineRex.Audio;
using PrineRex.Utils.UI;

namespace PrineRex.Gameplay
{
    public class ContinueGameplayCommand : TapCommand
    {
        [Inject] private GameplayModel gameplayModel;
        [Inject] private ShowTabSignal showTab;
        [Inject] private LevelPacksConfig levelPacksConfig;
        [Inject] private ShowLevelPackLockedSignal showLevelPackLocked;
        [Inject] private LevelPacksModel levelPacksModel;
        [Inject] private ShowLevelPackRewardSignal showLevelPackReward;
        [Inject] private SetLevelPackInfoRefreshPauseSignal setLevelPackInfoRefreshPause;
        [Inject] private AudioClipsConfig audioClipsConfig;
        [Inject] private AudioPlayerModel audioPlayerModel;

        /// <summary>
        /// Static so the flag carries over from the command that started the reward to the later,
        /// separate command instance that finishes it.
        /// </summary>
        private static bool wasAnimating;

        public ContinueGameplayCommand() { }

        public override void Execute()
        {
            if (levelPacksModel.IsLevelLastInPack(gameplayModel.currentLevel))
            {
                if (!levelPacksModel.IsRewardClaimed(gameplayModel.currentLevel.first))
                {
                    CoroutineManager.StartCoroutine(AnimateLevelPackReward());
                    return;
                }
                else if (wasAnimating)
                {
                    CoroutineManager.StartCoroutine(FinishLevelPackReward());
                    return;
                }
            }

            TryLoadNextLevel();
        }

        private IEnumerator AnimateLevelPackReward()
        {
            // Retain keeps the command alive while the coroutine waits; input stays blocked for
            // the 0.5 s tab transition.
            Retain();
            TapInput.Enabled = false;
            wasAnimating = true;
            showTab.Dispatch(TabType.LevelPacks);
            yield return new WaitForSeconds(0.5f);
            TapInput.Enabled = true;
            showLevelPackReward.Dispatch(gameplayModel.currentLevel.first);
            Release();
        }

        private IEnumerator FinishLevelPackReward()
        {
            TapInput.Enabled = false;
            yield return new WaitForSeconds(0.7f);
            setLevelPackInfoRefreshPause.Dispatch(false);
            audioPlayerModel.PlaySfx(audioClipsConfig.levelPackComplete3);
            yield return new WaitForSeconds(0.5f);
            TapInput.Enabled = true;
            wasAnimating = false;
            TryLoadNextLevel();
        }

        private void TryLoadNextLevel()
        {
            if (!gameplayModel.LoadNextLevel())
            {
                // Last level of the last pack: with 3 packs and 20 levels in the last, (2, 19);
                // the next pack is reported as locked only when the player is short of that level.
                var lastLevel = new Tuple<int, int>(levelPacksConfig.NumPacks - 1, levelPacksConfig.GetPack(levelPacksConfig.NumPacks - 1).NumLevels - 1);
                if (gameplayModel.currentLevel != lastLevel)
                    showLevelPackLocked.Dispatch(gameplayModel.currentLevel.first + 1);
                showTab.Dispatch(TabType.LevelPacks);
            }
        }
    }
}
