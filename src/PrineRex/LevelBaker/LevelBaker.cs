/*
 * Fills a level pack's empty slots one at a time with generated seeds. Bake chooses the last slot
 * to fill and starts at slot 0. BakeIncremently skips filled slots, requests a seed for the first
 * empty one, and then returns. The generator's SeedFound callback stores the result as a new baked
 * level in that slot and resumes the scan, so requests and callbacks alternate until the target
 * slot is passed.
 */
using PrineRex.LevelPacks;
using UnityEngine;
using UnityEngine.Events;

namespace PrineRex.LevelBaker
{
    public class LevelBaker : MonoBehaviour
    {
        public LevelPacksConfig levelPacksConfig;

        public int generatorParametersID;
        public string directory = string.Empty;

        public int levelPackID;

        public int fillUpTo;

        public bool enlargePackSize;

        int levelID;
        int targetMaxID;
        LevelPackData levelPackData;
        int levelCountInPreviousPacks;

        /// <summary>
        /// Turns the in-pack index into a global one by adding the level counts of all earlier
        /// packs; e.g. packs of 20 and 30 before pack 2 turn level 4 into 54.
        /// </summary>
        int realLevelID
        {
            get
            {
                levelCountInPreviousPacks = 0;
                for (int i = 0; i < levelPackID; ++i)
                    levelCountInPreviousPacks += levelPacksConfig.GetPack(i).NumLevels;
                return levelCountInPreviousPacks + levelID;
            }
        }

        void Start()
        {
            AbstractLevelGeneratorWrapper.SeedFound = (UnityAction<int, int, int>)System.Delegate.Combine(AbstractLevelGeneratorWrapper.SeedFound, new UnityAction<int, int, int>(OnSeedFound));
        }

        public void Bake()
        {
            levelPackData = levelPacksConfig.GetPack(levelPackID);

            // A fillUpTo beyond the pack's size is honored only when enlarging; e.g. fillUpTo 50
            // on a 40-level pack stops at 39 unless enlargePackSize is set.
            if (fillUpTo < levelPackData.NumLevels || enlargePackSize)
                targetMaxID = fillUpTo;
            else
                targetMaxID = levelPackData.NumLevels - 1;
            levelID = 0;

            BakeIncremently();
        }

        void BakeIncremently()
        {
            while (levelID <= targetMaxID)
            {
                if (levelPackData.GetLevel(levelID) == null)
                {
                    AbstractLevelGeneratorWrapper.GenerateSeed(realLevelID, generatorParametersID);
                    return;
                }
                ++levelID;
            }
            Debug.Log("[LevelBaker] Bake complete.");
        }

        void OnSeedFound(int parametersID, int seed, int starCount)
        {
            if (levelPackData == null || levelID > targetMaxID)
                return;
            BakedLevelConfig level = ScriptableObject.CreateInstance<BakedLevelConfig>();
            level.seed = seed;
            level.parametersID = parametersID;
            level.stars = starCount;
            levelPackData.SetLevel(levelID, level);
            Debug.Log("[LevelBaker] Pack " + levelPackID + " level " + levelID + ": seed " + seed + ", parameters " + parametersID + ", stars " + starCount);
            BakeIncremently();
        }

        void OnDestroy()
        {
            AbstractLevelGeneratorWrapper.SeedFound = (UnityAction<int, int, int>)System.Delegate.Remove(AbstractLevelGeneratorWrapper.SeedFound, new UnityAction<int, int, int>(OnSeedFound));
        }
    }
}
