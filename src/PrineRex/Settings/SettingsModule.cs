/*
 * Wires the settings UI: the settings button opens the window, and the two audio toggles each get
 * a mediator bound to their own setting.
 */
using PrineRex.Home;
using PrineRex.Strange;

namespace PrineRex.Settings
{
    public class SettingsModule : ContextModule
    {
        public override void MapBindings()
        {
            mediationBinder.BindView<SettingsButton>().ToMediator<SettingsButtonMediator>();
            mediationBinder.BindView<SfxToggle>().ToMediator<SfxToggleMediator>();
            mediationBinder.BindView<MusicToggle>().ToMediator<MusicToggleMediator>();
        }
    }
}
