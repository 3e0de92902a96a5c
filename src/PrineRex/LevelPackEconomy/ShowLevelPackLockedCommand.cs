/*
 * Opens the locked-pack window for the injected pack ID. When the signal passes -1, the model's
 * current pack is used instead.
 */
using PrineRex.LevelPacks;
using PrineRex.Strange;
using PrineRex.Windows;

namespace PrineRex.LevelPackEconomy
{
    public class ShowLevelPackLockedCommand : TapCommand
    {
        [Inject] int packID;
        [Inject] WindowFactory windowFactory;
        [Inject] LevelPacksModel levelPacksModel;

        public override void Execute()
        {
            var id = packID;
            // The -1 value follows the contract noted on ShowLevelPackLockedSignal.
            if (id == -1)
                id = levelPacksModel.CurrentPack();
            windowFactory.CreateWindow<LevelPackLockedWindow, LevelPackLockedWindowConstructor>(new LevelPackLockedWindowConstructor(id)).Show();
        }
    }
}
