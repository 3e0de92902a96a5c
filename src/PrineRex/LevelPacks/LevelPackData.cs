/*
 * Holds one pack's configuration: a title, a colour and an ordered list of level assets, plus a
 * cached sum of their stars that SetLevel invalidates.
 */
using System;
using JetBrains.Annotations;
using PrineRex.Utils.Extensions;
using PrineRex.Utils.ReorderableList;
using UnityEngine;

namespace PrineRex.LevelPacks
{
    [Serializable]
    public class LevelPackData
    {
        [UsedImplicitly] public string title;

        [Space]
        [UsedImplicitly, SerializeField, Reorderable]
        private LevelPackDataList levels;
        
        [UsedImplicitly] public Color color = Color.white;

        /// <summary>
        /// -1 means the star sum has not been computed since the levels last changed.
        /// </summary>
        private int totalStars = -1;

        public LevelConfig GetLevel(int levelID)
        {
            // An out-of-range ID returns null instead of throwing.
            if (levelID < 0 || levelID >= NumLevels)
                return null;
            return levels[levelID];
        }

        public int NumLevels
        {
            get { return levels.Count; }
        }

        public void SetLevel(int id, LevelConfig level)
        {
            // An ID at or beyond the end appends the level at the end rather than at that index.
            // For example, with 3 levels, SetLevel(5, x) stores x at index 3.
            if (levels.Count <= id)
                levels.Add(level);
            else
                levels[id] = level;
            // Any change resets the cache, so the next TotalStars read sums the stars again.
            totalStars = -1;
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
            if (totalStars == -1)
            {
                totalStars = 0;
                foreach (LevelConfig level in levels)
                {
                    // Null entries in the list add nothing to the sum.
                    if (level != null)
                        totalStars += level.stars;
                }
            }
        }
    }

    [System.Serializable]
    [UsedImplicitly]
    public class LevelPackDataList : ReorderableArray<LevelConfig> { }
}
