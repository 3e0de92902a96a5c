/*
 * Buys a pack with currency. If the pack's configured price can be paid, it records the unlock
 * source, unlocks the pack, loads its first level, opens the pack tab on it and closes the locked
 * window. Otherwise it shows the NoCurrencyWindow.
 */
using PrineRex.Analytics;
using PrineRex.Economy;
using PrineRex.Gameplay;
using PrineRex.LevelPacks;
using PrineRex.Marketplace;
using PrineRex.Strange;
using PrineRex.Tab;
using PrineRex.Utils.Extensions;
using PrineRex.Utils.Structures;
using PrineRex.Windows;

namespace PrineRex.LevelPackEconomy
{
    public class TryUnlockLevelPackCurrencyCommand : TapCommand
    {
        [Inject] int packID;
        [Inject] EconomyModel economyModel;
        [Inject] LevelPackEconomyConfig levelPackEconomyConfig;
        [Inject] ShowTabSignal showTabSignal;
        [Inject] LevelPacksModel levelPacksModel;
        [Inject] ShowLevelPackSignal showLevelPack;
        [Inject] LoadGameplaySignal loadGameplay;
        [Inject] WindowFactory windowFactory;
        [Inject] WindowModel windowModel;

        public override void Execute()
        {
            // Out-of-range pack IDs read the config's fallback entry, so the price comes from that
            // entry.
            if (economyModel.TryUseCurrency(levelPackEconomyConfig.GetData(packID).price))
            {
				AnalyticsDataHelper.packUnlockedSource = PackUnlockedSource.Currency;
                levelPacksModel.UnlockPack(packID);
                // Level index 0 in the tuple opens the pack's first level.
                loadGameplay.Dispatch(new Tuple<int, int>(packID, 0));
				showTabSignal.Dispatch(TabType.LevelPacks);
				showLevelPack.Dispatch(packID);
				windowModel.Hide<LevelPackLockedWindow>();
			}
            else
                windowFactory.CreateWindow<NoCurrencyWindow>().Show();
        }
    }
}
