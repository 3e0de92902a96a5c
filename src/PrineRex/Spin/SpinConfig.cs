/*
 * Asset holding the wheel's prize amounts and weights, the scripted first results, and the level
 * and daily spin tuning that the spin model reads.
 */
using System.Collections.Generic;
using PrineRex.Config;
using UnityEngine;

namespace PrineRex.Spin
{
    [CreateAssetMenu(fileName = "SpinConfig", menuName = "PrineRex/SpinConfig")]
    public class SpinConfig : AbstractConfig
    {
        public List<SpinPrizeData> prizes;

        public List<int> ftueIndices;

        public int numFreeLevelSpins;
        public float levelSpinProbability;
        /// <summary>
        /// Seconds, counted from the very first session's start, before the daily spin opens.
        /// </summary>
        public float firstDailySpinDelay = 120;

        public int[] GetPrizesArray()
        {
            // Amounts keep the list's order, so wheel slot i shows prizes[i].
            int[] ret = new int[prizes.Count];
            for (int i = 0; i < ret.Length; ++i)
            {
                ret[i] = prizes[i].prize;
            }

            return ret;
        }
    }

    [System.Serializable]
    public class SpinPrizeData
    {
        public int prize;
        public int weight;
    }
}
