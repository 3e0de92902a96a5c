/*
 * Fills a LevelPackLockedWindow for the pack ID given at construction. Colour and title key come
 * from LevelPacksConfig, price and the progression flag from LevelPackEconomyConfig, and the title
 * is translated through LocalizationModel.
 */
using PrineRex.Config;
using PrineRex.LevelPacks;
using PrineRex.Localization;
using PrineRex.Windows;

namespace PrineRex.LevelPackEconomy
{
    public class LevelPackLockedWindowConstructor :IWindowConstructor<LevelPackLockedWindow>
    {
        private readonly int packID;

        public LevelPackLockedWindowConstructor(int packID)
        {
            this.packID = packID;
        }

        [Inject] private LevelPacksConfig levelPacksConfig;
        [Inject] private LevelPackEconomyConfig levelPackEconomyConfig;
        [Inject] private LocalizationModel localizationModel;

        /// <summary>
        /// packID must be a valid pack index, because GetPack returns null outside the range and
        /// its fields are read here without a check.
        /// </summary>
        public void Construct(LevelPackLockedWindow window)
        {
            window.SetData(packID,
                levelPacksConfig.GetPack(packID).color,
                levelPackEconomyConfig.GetData(packID).price,
                levelPackEconomyConfig.GetData(packID).unlockWithProgression,
                localizationModel.GetString(levelPacksConfig.GetPack(packID).title));
        }
    }
}
