/*
 * Maps the toggle to the music setting: a click flips it and the view shows MusicEnabled.
 */
namespace PrineRex.Settings
{
    public class MusicToggleMediator : AudioToggleMediator<MusicToggle>
    {
        protected override void Toggle()
        {
            audioSettingsModel.ToggleMusic();
        }

        protected override bool AudioEnabled
        {
            get { return audioSettingsModel.MusicEnabled; }
        }
    }
}
