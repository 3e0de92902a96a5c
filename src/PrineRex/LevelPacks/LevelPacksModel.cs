/*
 * Tracks and persists the player's progress through level packs under the save key
 * LevelPacks.Save. It records which packs are unlocked, each level's best star count, and which
 * pack and per-level star rewards were claimed. Queries combine this saved state with
 * LevelPacksConfig to find the current pack and level, the next playable level, and the completion
 * and star totals. Every write calls Save. Completing a pack's last level unlocks the next pack
 * when that pack's economy data allows unlocking by progression.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using PrineRex.Analytics;
using PrineRex.LevelPackEconomy;
using PrineRex.Utils.Extensions;
using PrineRex.Utils.Structures;
using UnityEngine;
using UnityEngine.Events;

namespace PrineRex.LevelPacks
{
    [UsedImplicitly]
    public class LevelPacksModel : JSONSave<LevelPacksSave>
    {
        [Inject] private LevelPacksConfig levelPacksConfig;
        [Inject] private LevelPackEconomyConfig levelPackEconomyConfig;
        [Inject] private LevelPackUnlockedSignal levelPackUnlocked;

        public UnityAction<int, int> OnLevelCompleted;
        public UnityAction<int> OnPackUnlocked;

        public LevelPacksModel() : base("LevelPacks.Save")
        {
            // GetPack(0) creates the first entry when the save is empty, so pack 0 is marked
            // unlocked and saved on every construction.
            LevelPackSaveData packData = save.GetPack(0);
            if (packData != null)
            {
                packData.isUnlocked = true;
                Save();
            }
        }

        /// <summary>
        /// Picks the lowest unlocked pack with levels left to complete. Failing that, it picks the
        /// lowest locked pack, and failing that, the last saved pack. Only packs already in the
        /// save are scanned. Example: pack 0 complete and pack 1 unlocked with 3 of 10 levels done
        /// gives 1.
        /// </summary>
        public int CurrentPack() {
            for (int i = 0; i < save.NumPacks; i++) {
                if (IsPackUnlocked(i) && NumCompletedLevels(i) < levelPacksConfig.GetPack(i).NumLevels)
                    return i;
            }

            for (int i = 0; i < save.NumPacks; i++) {
                if (!IsPackUnlocked(i))
                    return i;
            }

            return save.NumPacks - 1;
        }

        /// <summary>
        /// Returns the first level not completed, or the last level when all are completed; a pack
        /// with no levels gives -1.
        /// </summary>
        public int CurrentLevel(int packID)
        {
            for (int i = 0; i < levelPacksConfig.GetPack(packID).NumLevels; i++)
            {
                if (!IsLevelCompleted(packID, i))
                    return i;
            }
            return levelPacksConfig.GetPack(packID).NumLevels - 1;
        }

        public Tuple<int, int> CurrentLevel()
        {
            int packID = CurrentPack();
            int levelID = CurrentLevel(packID);

            // Returns null when either index is negative or lies outside the config, such as an
            // empty pack or a saved pack index beyond the configured ones.
            if (packID < 0)
                return null;

            if (levelID < 0)
                return null;

            if (packID < levelPacksConfig.NumPacks && levelID < levelPacksConfig.GetPack(packID).NumLevels)
                return new Tuple<int, int>(packID, levelID);
            return null;
        }

        public Tuple<int, int> NextLevel(Tuple<int, int> level)
        {
            return NextLevel(level.first, level.second);
        }

        public Tuple<int, int> NextLevel(int packID, int levelID)
        {
            // Moves to the next level in the same pack; otherwise to level 0 of the next unlocked
            // pack that has levels. Returns null when none is left. packID must be a configured
            // pack, because its NumLevels is read without a null check.
            LevelPackData pack = levelPacksConfig.GetPack(packID);
            if (levelID + 1 < pack.NumLevels)
                return new Tuple<int, int>(packID, levelID + 1);
            for (int i = packID + 1; i < levelPacksConfig.NumPacks; i++)
            {
                if (save.GetPack(i).isUnlocked && levelPacksConfig.GetPack(i).NumLevels > 0)
                    return new Tuple<int, int>(i, 0);
            }
            return null;
        }

        public bool IsLevelLastInPack(Tuple<int, int> level)
        {
            return IsLevelLastInPack(level.first, level.second);
        }

        public bool IsLevelLastInPack(int packID, int levelID)
        {
            if (packID < 0 || levelID < 0)
                return false;
            return levelID >= levelPacksConfig.GetPack(packID).NumLevels - 1;
        }

        public void UnlockPack(int packID)
        {
            LevelPackSaveData packData = save.GetPack(packID);
            // Negative IDs, for which GetPack returns null, and packs that are already unlocked
            // are ignored, so the events fire once per pack.
            if (packData == null || packData.isUnlocked)
                return;

            packData.isUnlocked = true;
            Save();
            OnPackUnlocked.Dispatch(packID);
            levelPackUnlocked.Dispatch(packID);
        }

        public void SetRewardClaimed(int packID)
        {
            save.GetPack(packID).rewardClaimed = true;
            Save();
        }

        public bool IsRewardClaimed(int packID)
        {
            return save.GetPack(packID).rewardClaimed;
        }

        /// <summary>
        /// Stores the highest star count ever claimed and returns only the increase. For example,
        /// with 1 claimed, a call with 3 stores 3 and returns 2; a later call with 2 returns 0.
        /// </summary>
        public int SetLevelRewardClaimed(int packID, int levelID, int stars)
        {
            LevelSaveData levelData = save.GetPack(packID).GetLevel(levelID);
            int oldClaimedStars = levelData.rewardStarsClaimed;
            levelData.rewardStarsClaimed = Mathf.Max(levelData.rewardStarsClaimed, stars);
            Save();
            return levelData.rewardStarsClaimed - oldClaimedStars;
        }

        public int GetLevelRewardClaimed(int packID, int levelID)
        {
            return save.GetPack(packID).GetLevel(levelID).rewardStarsClaimed;
        }

        public int SetLevelCompleted(int packID, int levelID, int stars)
        {
            int oldStars = save.GetPack(packID).GetLevel(levelID).Stars;
            int newStars = Mathf.Max(oldStars, stars);
            save.GetPack(packID).GetLevel(levelID).Stars = newStars;
            Save();
            OnLevelCompleted.Dispatch(packID, levelID);

            // Unlock next pack
            if (levelID == levelPacksConfig.GetPack(packID).NumLevels - 1
                && packID < levelPacksConfig.NumPacks - 1
                && levelPackEconomyConfig.GetData(packID + 1).unlockWithProgression)
            {
                AnalyticsDataHelper.packUnlockedSource = PackUnlockedSource.Progress;
                UnlockPack(packID + 1);
            }

            // Returns the gain over the previous best, counting the unplayed -1 as 0. A first
            // completion with 2 stars returns 2, a replay with 1 star returns 0, and a replay with
            // 3 returns 1.
            return newStars - Mathf.Max(0, oldStars);
        }

        public bool IsLevelCompleted(int packID, int levelID)
        {
            return save.GetPack(packID).GetLevel(levelID).IsCompleted;
        }

        public bool IsLevelUnlocked(int packID, int levelID)
        {
            // Level 0 is always open; any other level opens once the level before it is completed.
            if (levelID == 0)
                return true;
            var pack = levelPacksConfig.GetPack(packID);
            return pack.NumLevels > 0 && save.GetPack(packID).GetLevel(levelID - 1).IsCompleted;
        }

        public bool IsPackUnlocked(int packID)
        {
            // Pack 0 is reported as unlocked regardless of its saved flag.
            if (packID == 0)
                return true;
            return save.GetPack(packID).isUnlocked;
        }

        public int NumCompletedLevels(int packID)
        {
            LevelPackSaveData pack = save.GetPack(packID);
            // Counts only the completed levels at the start of the saved list and stops at the
            // first gap, so saved stars [2, -1, 3] give 1. Levels not yet in the save are not
            // counted.
            for (int i = 0; i < pack.NumLevels; i++)
            {
                if (!pack.GetLevel(i).IsCompleted)
                    return i;
            }
            return pack.NumLevels;
        }

        public int NumCompletedLevels()
        {
            int value = 0;
            for (int i = 0; i < save.NumPacks; i++)
            {
                int completedLevelsInPack = NumCompletedLevels(i);
                // Stops at the first pack with no completed level, so the packs after it add
                // nothing.
                if (completedLevelsInPack == 0)
                    return value;
                value += completedLevelsInPack;
            }
            return value;
        }

        public int NumCollectedStars(int packID, int levelID)
        {
            // Clamps the -1 of an unplayed level to 0.
            return Mathf.Max(0, save.GetPack(packID).GetLevel(levelID).Stars);
        }

        public int NumCollectedStars(int packID)
        {
            int value = 0;
            LevelPackSaveData pack = save.GetPack(packID);
            for (int i = 0; i < pack.NumLevels; i++)
                value += NumCollectedStars(packID, i);
            return value;
        }

        public int NumCollectedStars()
        {
            int value = 0;
            for (int i = 0; i < save.NumPacks; i++)
                value += NumCollectedStars(i);
            return value;
        }
    }

    [System.Serializable]
    public class LevelPacksSave
    {
        [SerializeField, UsedImplicitly] private List<LevelPackSaveData> packs = new List<LevelPackSaveData>();

        public LevelPackSaveData GetPack(int packID)
        {
            // Reading state for an unseen pack grows the list with default entries up to packID,
            // and GetLevel below does the same for levels, so queries create entries. Negative IDs
            // return null.
            if (packID < 0)
                return null;
            for (int i = NumPacks; i <= packID; i++)
                packs.Add(new LevelPackSaveData());
            return packs[packID];
        }

        public int NumPacks
        {
            get { return packs.Count; }
        }
    }

    [System.Serializable]
    public class LevelPackSaveData
    {
        public bool isUnlocked;
        public bool rewardClaimed;

        [SerializeField, UsedImplicitly] private List<LevelSaveData> levels = new List<LevelSaveData>();

        public LevelSaveData GetLevel(int levelID)
        {
            if (levelID < 0)
                return null;
            for (int i = NumLevels; i <= levelID; i++)
                levels.Add(new LevelSaveData());
            return levels[levelID];
        }

        public int NumLevels
        {
            get { return levels.Count; }
        }
    }

    [System.Serializable]
    public class LevelSaveData
    {
        public int rewardStarsClaimed;

        /// <summary>
        /// -1 means not completed; 0 or more is the best star count, so a level finished with 0
        /// stars still counts as completed.
        /// </summary>
        [SerializeField] private int stars = -1;

        public bool IsCompleted
        {
            get { return stars >= 0; }
        }

        public int Stars
        {
            get { return stars; }
            set { stars = value; }
        }
    }
}
