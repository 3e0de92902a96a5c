/*
 * Tracks whether the player has removed ads and decides when to offer the no-ads window. The flag,
 * the number of offers and the day of the last offer live in player-prefs wrappers, so they
 * persist between sessions. SetNoAds saves the flag and dispatches AdsRemovedSignal so listening
 * shop buttons refresh.
 */
using System;
using JetBrains.Annotations;
using PrineRex.Ads;
using PrineRex.LevelPacks;
using PrineRex.PlayerPrefs;
using PrineRex.Strange;
using PrineRex.Windows;

namespace PrineRex.NoAds
{
    [UsedImplicitly]
    public class NoAdsModel
    {
        [Inject]
        private NoAdsConfig config = null;

        [Inject]
        private AdsRemovedSignal adsRemoved = null;

        [Inject]
        private LevelPacksModel levelPacksModel = null;

        [Inject]
        private WindowFactory windowFactory = null;

        private readonly BoolPP noAds = new BoolPP("NoAds.NoAds", false);
        private readonly IntPP tryCount = new IntPP("NoAds.TryCount", 0);
        private readonly IntPP showDay = new IntPP("NoAds.ShowDay", 0);

        public bool CanShow
        {
            get
            {
                // All four must hold: ads still on, no offer yet on this day of the year, fewer
                // offers than maxTryCount, and enough levels completed; e.g. with maxTryCount 3
                // the window appears at most three times, never twice on the same day.
                return !NoAds
                    && (int)showDay != CurrentDayOfYear
                    && (int)tryCount < config.maxTryCount
                    && levelPacksModel.NumCompletedLevels() >= config.minLevelsCompleted;
            }
        }

        public bool TryShowWindow()
        {
            if (!CanShow)
            {
                return false;
            }
            // The counters change only after an allowed window has been shown.
            windowFactory.CreateWindow<NoAdsWindow>().Show();

            tryCount.Value += 1;
            showDay.Value = CurrentDayOfYear;
            return true;
        }

        public void SetNoAds()
        {
            noAds.Value = true;
            adsRemoved.Dispatch();
        }

        public bool NoAds
        {
            get
            {
                return noAds;
            }
        }

        private static int CurrentDayOfYear
        {
            get
            {
                // Local time's day of the year, from 1 to 366.
                return DateTime.Now.DayOfYear;
            }
        }
    }
}
