/*
 * Plain tap button; SettingsButtonMediator, bound in SettingsModule, opens the settings window
 * when it is clicked.
 */
using PrineRex.Strange;

namespace PrineRex.Home
{
    public class SettingsButton : TapButton
    {

    }
}
