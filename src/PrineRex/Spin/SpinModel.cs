/*
 * Chooses each spin's prize, pays it, and tracks when the daily and level spins are available.
 * GetPrizeIndex must run first, because it stores the spin kind and the chosen slot that
 * ClaimPrize and DoublePrize then pay out. The first results follow the configured scripted
 * indices, and later ones come from a weighted random pick. Counters are kept in string-keyed
 * values. The first-run delay is held only in memory, measured against realtimeSinceStartup.
 */
using System;
using PrineRex.Ads;
using PrineRex.Economy;
using PrineRex.FTUE;
using PrineRex.PlayerPrefs;
using PrineRex.Utils.Math;
using UnityEngine;

namespace PrineRex.Spin
{
    [JetBrains.Annotations.UsedImplicitly]
    public class SpinModel
    {
        [Inject]
        private SpinConfig spinConfig;
        [Inject]
        private EconomyModel economyModel;
        [Inject]
        private IAdsModel adsModel;
        [Inject]
        private FTUEModel ftueModel;

        /// <summary>
        /// prizesCollected counts claimed prizes and so indexes the scripted list.
        /// dailySpinClaimDay starts at -1, which matches no day of the year.
        /// </summary>
        private readonly IntPP prizesCollected = new IntPP("Spin.PrizesCollected");
        private readonly IntPP dailySpinClaimDay = new IntPP("Spin.DailySpinClaimDay", -1);
        private readonly IntPP numLevelSpins = new IntPP("Spin.NumLevelSpins");
        private readonly BoolPP isNew = new BoolPP("Spin.IsNew", true);
        private bool isDailySpin;
        private int lastPrizeIndex;
        private float dailySpinEnableTimestamp;

        [PostConstruct]
        public void Init()
        {
            // Only the first run ever sets a delay. Later runs leave the timestamp at 0, so the
            // daily spin then waits only for a new day.
            if (isNew)
            {
                dailySpinEnableTimestamp = Time.realtimeSinceStartup + spinConfig.firstDailySpinDelay;
                isNew.Value = false;
            }
        }

        public int GetPrizeIndex(bool isDailySpin)
        {
            this.isDailySpin = isDailySpin;
            // Example: with ftueIndices [2, 4], the first claim gets slot 2, the second gets slot
            // 4, and later claims are random. The count rises only in ClaimPrize, so asking twice
            // without claiming repeats the same slot.
            if (prizesCollected < spinConfig.ftueIndices.Count)
            {
                lastPrizeIndex = spinConfig.ftueIndices[prizesCollected];
            }
            else
            {
                lastPrizeIndex = GetRandomizer().GetRandom();
            }

            return lastPrizeIndex;
        }

        public void ClaimPrize()
        {
            economyModel.AddCurrency(spinConfig.prizes[lastPrizeIndex].prize);
            if (isDailySpin)
            {
                dailySpinClaimDay.Value = CurrentDayOfYear;
            }
            else
            {
                ++numLevelSpins.Value;
            }

            ++prizesCollected.Value;
        }

        /// <summary>
        /// Pays the last slot's amount a second time, so a doubled prize totals twice that amount.
        /// </summary>
        public void DoublePrize()
        {
            economyModel.AddCurrency(spinConfig.prizes[lastPrizeIndex].prize);
        }

        public bool IsDailySpinAvailable
        {
            get
            {
                return TimeToNextDailySpin <= 0;
            }
        }

        public float TimeToNextDailySpin
        {
            get
            {
                // If the prize hasn't been claimed today, the spin waits out any first-run delay.
                // If it has, the result is the seconds until local midnight, for example 3600 at
                // 23:00.
                if (dailySpinClaimDay != CurrentDayOfYear)
                {
                    return Mathf.Max(0, dailySpinEnableTimestamp - Time.realtimeSinceStartup);
                }
                else
                {
                    DateTime tomorrow = DateTime.Today + TimeSpan.FromDays(1);
                    float seconds = (float) (tomorrow - DateTime.Now).TotalSeconds;
                    return Mathf.Max(seconds, 0);
                }
            }
        }

        public bool IsLevelSpinAvailable
        {
            get
            {
                // Each read makes a fresh roll, so two reads in a row can disagree.
                bool isRandomValueMatching = UnityEngine.Random.Range(0f, 1f) < spinConfig.levelSpinProbability;
                bool hasFreeOrAd = IsLevelSpinFree || adsModel.CanShow(AdPlacement.LevelSpin);
                bool isNotInTutorial = !ftueModel.IsFTUE;
                return isRandomValueMatching && hasFreeOrAd && isNotInTutorial;
            }
        }

        public bool IsLevelSpinFree
        {
            get
            {
                // With 3 free spins, counts 0, 1 and 2 are free, and the fourth spin needs an ad.
                return numLevelSpins < spinConfig.numFreeLevelSpins;
            }
        }

        private ModularRandomizer<int> GetRandomizer()
        {
            ModularRandomizer<int> randomizer = new ModularRandomizer<int>();
            for (int i = 0; i < spinConfig.prizes.Count; i++)
            {
                // Each slot index is added with its configured weight. The randomizer is rebuilt
                // for every random pick.
                randomizer.Add(i, 1, spinConfig.prizes[i].weight);
            }
            randomizer.Initialize();
            return randomizer;
        }

        private int CurrentDayOfYear
        {
            get
            {
                return DateTime.Now.DayOfYear;
            }
        }
    }
}
