/*
 * Asset that holds per-pack economy data, indexed by pack ID, and the currency paid per star.
 */
using System.Collections.Generic;
using PrineRex.Config;
using UnityEngine;

namespace PrineRex.LevelPackEconomy
{
    [CreateAssetMenu(fileName = "LevelPackEconomyConfig", menuName = "PrineRex/LevelPackEconomyConfig")]
    public class LevelPackEconomyConfig : AbstractConfig
    {
        [SerializeField] List<LevelPackEconomyData> levelPackDatas;
        public int starRewardAmount;

        public LevelPackEconomyData GetData(int packID)
        {
            // Out-of-range IDs get a freshly built entry instead of an index exception.
            if (packID < 0 || packID >= levelPackDatas.Count)
                return new LevelPackEconomyData(0, 0, true);
            return levelPackDatas[packID];
        }
    }
}
