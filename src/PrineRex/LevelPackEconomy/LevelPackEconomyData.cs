/*
 * Holds a level pack's integer price and reward, plus whether progression unlocks it, in a
 * serializable class so it can be saved.
 */
using System;

namespace PrineRex.LevelPackEconomy
{
    [Serializable]
    public class LevelPackEconomyData
    {
        public int price;
        public int reward;

        public bool unlockWithProgression = true;

        /// <summary>
        /// Takes reward before price, the reverse of the field order.
        /// </summary>
        public LevelPackEconomyData(int reward, int price, bool unlockWithProgression)
        {
            this.reward = reward;
            this.price = price;
            this.unlockWithProgression = unlockWithProgression;
        }
    }
}
