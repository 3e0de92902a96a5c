/*
 * Builds the pack reward window for the pack ID carried by ShowLevelPackRewardSignal and shows it
 * immediately.
 */
using PrineRex.Strange;
using PrineRex.Windows;

namespace PrineRex.LevelPackEconomy
{
    public class ShowLevelPackRewardCommand : TapCommand
    {
        [Inject] int packID;
        [Inject] WindowFactory windowFactory;

        public override void Execute()
        {
            windowFactory.CreateWindow<LevelPackRewardWindow, LevelPackRewardWindowConstructor>(new LevelPackRewardWindowConstructor(packID)).Show();
        }
    }
}
