using System;
using JetBrains.Annotations;
using PrineRex.Config;
using PrineRex.LevelPacks;
using PrineRex.Utils.Structures;
using PrineRex.Windows;

namespace PrineRex.CrossPromo
{
    [UsedImplicitly]
    public class CrossPromoModel : JSONSave<CrossPromoSave>
    {
        [Inject]
        private CrossPromoConfig config;
        [Inject]
        private LevelPacksModel levelPacksModel;
        [Inject]
        private WindowFactory windowFactory;
        
        private ICrossPromoRandomizer sameForAll;
        private ICrossPromoRandomizer randomPerPlacement;
        private ICrossPromoRandomizer randomizer;

        /// <summary>
        /// The key under which the click and show-day state is persisted.
        /// </summary>
        public CrossPromoModel() : base("CrossPromo.Save")
        {
        }

        public void Init()
        {
            // Both randomizers are built up front, and RefreshRandomizer picks between them by
            // randomMode.
            sameForAll = new CrossPromoRandomizer.SameForAll(config, save);
            randomPerPlacement = new CrossPromoRandomizer.RandomPerPlacement(config, save);
            // A config change reloads the images and picks the randomizer again.
            config.OnChanged += OnConfigChanged;
            RefreshRandomizer();
            LoadImages();
        }

        public CrossPromoData GetData()
        {
            return randomizer.GetData();
        }

        public void SetClicked(CrossPromoData data)
        {
            save.SetClicked(data.gameName);
            Save();
        }

        /// <summary>
        /// Only the interstitial is limited by minimum completed levels and the enabled list (its
        /// window by once-per-day too, in TryShowInterstitial). Every placement still needs at least
        /// one downloaded, unclicked entry whose weight is above 0.
        /// </summary>
        public bool CanShow(CrossPromoPlacement placement)
        {
            if (placement == CrossPromoPlacement.Interstitial)
            {
                if (levelPacksModel.NumCompletedLevels() < config.minLevelsCompleted)
                {
                    return false;
                }
                if (!config.IsPlacementEnabled(placement))
                {
                    return false;
                }
            }
            
            foreach (CrossPromoData data in config.datas)
            {
                if (data.IsReady && !save.IsClicked(data.gameName) && data.weight > 0)
                {
                    return true;
                }
            }

            return false;
        }

        public bool TryShowInterstitial()
        {
            // Compares the day of the year only, so a show on the same calendar day in an earlier
            // year also blocks today. The window's own placement registers later and shows anyway.
            if (save.showDay == CurrentDayOfYear || !CanShow(CrossPromoPlacement.Interstitial))
            {
                return false;
            }
            windowFactory.CreateWindow<CrossPromoWindow>().Show();
            // The show day is stored after the window is created, so a second call on the same day
            // returns false.
            save.showDay = CurrentDayOfYear;
            Save();
            return true;
        }
        
        private void OnConfigChanged(AbstractConfig config)
        {
            RefreshRandomizer();
            LoadImages();
        }

        private void RefreshRandomizer()
        {
            switch (config.randomMode)
            {
                case CrossPromoRandomMode.RandomPerPlacement:
                    randomizer = randomPerPlacement;
                    break;
                case CrossPromoRandomMode.SameForAll:
                    randomizer = sameForAll;
                    break;
            }
        }

        private void LoadImages()
        {
            foreach (CrossPromoData data in config.datas)
            {
                // Games that were already clicked are not downloaded, so they never become ready.
                if (!save.IsClicked(data.gameName))
                {
                    ImageCache.Load(data.interstitial.imageUrl, (sprite) => { data.interstitial.image = sprite; });
                    ImageCache.Load(data.banner.imageUrl, (sprite) => { data.banner.image = sprite; });
                }
            }
        }

        private static int CurrentDayOfYear
        {
            get { return DateTime.Now.DayOfYear; }
        }
    }
}
