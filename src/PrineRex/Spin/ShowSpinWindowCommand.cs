/*
 * Runs when the spin signal fires. The signal's bool, injected here, marks a daily spin, and a
 * spin window built with that flag is created and shown.
 */
using PrineRex.Windows;
using PrineRex.Strange;

namespace PrineRex.Spin
{
    public class ShowSpinWindowCommand : TapCommand
    {
        [Inject]
        private bool isDailySpin;
        [Inject]
        private WindowFactory windowFactory;

        public override void Execute()
        {
            windowFactory.CreateWindow<SpinWindow, SpinWindowConstructor>(new SpinWindowConstructor(isDailySpin)).Show();
        }
    }
}
