/*
 * Base for the ad audio commands: muting stores the current music setting, and restoring reapplies
 * it, without changing the saved preference.
 */
using PrineRex.Ads;
using PrineRex.Strange;

namespace PrineRex.Audio
{
    public abstract class OnAdAudioCommand : TapCommand
    {
        [Inject] protected AudioSettingsModel audioSettingsModel;

        /// <summary>
        /// Static, so the value set by the muting command is still there for the later restoring
        /// command.
        /// </summary>
        private static bool lastMusicSetting;

        protected void MuteMusic()
        {
            lastMusicSetting = audioSettingsModel.MusicEnabled;
            SetMusic(false);
        }

        protected void RestoreMusic()
        {
            SetMusic(lastMusicSetting);
        }

        private void SetMusic(bool value)
        {
            audioSettingsModel.SetMusic(value, false);
        }
    }
}
