/*
 * Decides when the rating prompt may appear and keeps its state in PlayerPrefs: whether rate was
 * clicked, how many times it was shown, and the day of year of the last show. TryShowRater checks
 * CanShow, shows the prompt through the injected IRaterService and updates the count and day.
 * RateClicked forwards to the service and sets the clicked flag.
 */
using System;
using JetBrains.Annotations;
using PrineRex.Analytics;
using PrineRex.LevelPacks;
using PrineRex.Strange;
using PP = PrineRex.PlayerPrefs;

namespace PrineRex.Rater
{
    [UsedImplicitly]
    public class RaterModel
    {
        [Inject]
        LevelPacksModel levelPacksModel { get; set; }
        [Inject]
        RaterConfig raterConfig { get; set; }
        [Inject]
        IRaterService raterService { get; set; }

        readonly PP.BoolPP rateClicked = new PP.BoolPP("Rater.RateClicked");
        readonly PP.IntPP tryCount = new PP.IntPP("Rater.TryCount");
        readonly PP.IntPP showDay = new PP.IntPP("Rater.ShowDay");

        public bool CanShow
        {
            get
            {
                // All four must hold: rate not clicked, not already shown today, shown fewer than
                // maxTryCount times, and at least minLevelsCompleted levels done. With maxTryCount
                // 3, the prompt can appear on at most three separate days.
                return !rateClicked &&
                       showDay != CurrentDayOfYear &&
                       tryCount < raterConfig.maxTryCount &&
                       levelPacksModel.NumCompletedLevels() >= raterConfig.minLevelsCompleted;
            }
        }

        public bool TryShowRater()
        {
            if(!CanShow)
                return false;
            
            raterService.ShowRater();
            tryCount.Value++;
            showDay.Value = CurrentDayOfYear;
            return true;
        }

        public void RateClicked()
        {
            raterService.RateClicked();
            rateClicked.Value = true;
        }

        static int CurrentDayOfYear
        {
            get { return DateTime.Now.DayOfYear; }
        }
    }
}
