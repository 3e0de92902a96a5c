/*
 * Config asset listing every level pack. Its lookups return null for out-of-range pack or level
 * IDs, and it computes a star total over all packs on first use.
 */
using System.Collections.Generic;
using PrineRex.Config;
using PrineRex.Utils.Structures;
using UnityEngine;

namespace PrineRex.LevelPacks
{
    [CreateAssetMenu(fileName = "LevelPacksConfig", menuName = "PrineRex/LevelPacksConfig")]
    public class LevelPacksConfig : AbstractConfig
    {
        [SerializeField] private List<LevelPackData> levelPacks;
        /// <summary>
        /// -1 marks the total as not yet computed.
        /// </summary>
        private int totalStars = -1;

        public LevelConfig GetLevel(int packID, int levelID)
        {
            LevelPackData pack = GetPack(packID);
            // The null-conditional operator returns null for an unknown pack instead of throwing.
            return pack?.GetLevel(levelID);
        }

        public LevelConfig GetLevel(Tuple<int, int> level)
        {
            return GetLevel(level.first, level.second);
        }

        public LevelPackData GetPack(int packID)
        {
            if (packID < 0 || packID >= NumPacks)
                return null;
            return levelPacks[packID];
        }

        public int NumPacks
        {
            get { return levelPacks.Count; }
        }

        public int TotalStars
        {
            get
            {
                TryCacheTotalStars();
                return totalStars;
            }
        }

        private void TryCacheTotalStars()
        {
            // The total is filled on first access and then reused; nothing in this class clears
            // it.
            if (totalStars == -1)
            {
                totalStars = 0;
                foreach (LevelPackData value in levelPacks)
                    totalStars += value.TotalStars;
            }
        }
    }
}
