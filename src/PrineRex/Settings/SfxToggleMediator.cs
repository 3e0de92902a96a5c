/*
 * Maps the toggle to the sound-effects setting: a click flips it and the view shows SfxEnabled.
 */
namespace PrineRex.Settings
{
    public class SfxToggleMediator : AudioToggleMediator<SfxToggle>
    {
        protected override void Toggle()
        {
            audioSettingsModel.ToggleSfx();
        }

        protected override bool AudioEnabled
        {
            get { return audioSettingsModel.SfxEnabled; }
        }
    }
}
