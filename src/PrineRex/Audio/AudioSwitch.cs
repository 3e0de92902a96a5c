/*
 * Stores the two audio switches in player prefs, both on by default, with getters that read the
 * stored flags.
 */
using PrineRex.PlayerPrefs;

namespace PrineRex.Audio
{
    internal class AudioSwitch
    {
        private readonly BoolPP sfxEnabled = new BoolPP("PrineRex.Audio.SfxEnabled", true);
        private readonly BoolPP musicEnabled = new BoolPP("PrineRex.Audio.MusicEnabled", true);

        public void SetSfxEnabled(bool value)
        {
            sfxEnabled.Value = value;
        }

        public void SetMusicEnabled(bool value)
        {
            musicEnabled.Value = value;
        }

        public bool MusicEnabled
        {
            // Returns the BoolPP as a bool through its conversion to bool.
            get { return musicEnabled; }
        }

        public bool SfxEnabled
        {
            get { return sfxEnabled; }
        }
    }
}
