/*
 * Two strategies for picking which game to promote, sharing the config and the save object with
 * CrossPromoModel so clicks recorded there are seen at once. Each builds a weighted pool from
 * ready, unclicked entries. SameForAll keeps one pick until it is clicked, while
 * RandomPerPlacement picks anew on every call.
 */
using PrineRex.Utils.Math;

namespace PrineRex.CrossPromo
{
    public static class CrossPromoRandomizer
    {
        
        public abstract class BaseCrossPromoRandomizer : ICrossPromoRandomizer
        {
            protected readonly CrossPromoConfig config;
            protected readonly CrossPromoSave save;
            
            protected BaseCrossPromoRandomizer(CrossPromoConfig config, CrossPromoSave save)
            {
                this.config = config;
                this.save = save;
            }

            public abstract CrossPromoData GetData();

            protected CrossPromoData GetRandomData()
            {
                // A fresh pool is built on each call, so config edits and new clicks count
                // immediately.
                ModularRandomizer<CrossPromoData> randomizer = new ModularRandomizer<CrossPromoData>();
                foreach (CrossPromoData data in config.datas)
                {
                    if (data.IsReady && !save.IsClicked(data.gameName) && data.interstitial.image != null &&
                        data.banner.image != null)
                    {
                        // Each entry's config weight is passed as its pick weight.
                        randomizer.Add(data, 1, data.weight, 0, true, false);
                    }
                }

                randomizer.Initialize();
                if (!randomizer.CanRandomize())
                {
                    // Returned when no entry qualifies.
                    return null;
                }
                return randomizer.GetRandom();
            }
        }

        public class SameForAll : BaseCrossPromoRandomizer
        {
            private CrossPromoData currentData;
            
            public SameForAll(CrossPromoConfig config, CrossPromoSave save) : base(config, save)
            {
            }
            public override CrossPromoData GetData()
            {
                // Re-picks when nothing is cached, including after a null pick, or once the cached
                // game has been clicked.
                if (currentData == null || save.IsClicked(currentData.gameName))
                {
                    currentData = GetRandomData();
                }
                return currentData;
            }
        }
        
        public class RandomPerPlacement : BaseCrossPromoRandomizer
        {
            public RandomPerPlacement(CrossPromoConfig config, CrossPromoSave save) : base(config, save)
            {
            }
            public override CrossPromoData GetData()
            {
                // Each placement that refreshes may show a different game.
                return GetRandomData();
            }
        }
    }
}
