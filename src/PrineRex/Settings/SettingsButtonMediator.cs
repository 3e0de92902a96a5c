/*
 * Opens a new SettingsWindow each time the settings button is clicked, using the injected window
 * factory.
 */
using PrineRex.Home;
using PrineRex.Strange;
using PrineRex.Windows;

namespace PrineRex.Settings
{
    public class SettingsButtonMediator : TapButtonMediator<SettingsButton>
    {
        [Inject]
        private WindowFactory windowFactory;

        protected override void OnClick()
        {
            windowFactory.CreateWindow<SettingsWindow>().Show();
        }
    }
}
