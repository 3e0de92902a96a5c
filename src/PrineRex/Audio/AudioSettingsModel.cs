/*
 * Holds the player's effects and music switches and pushes them to the audio manager. Every change
 * goes through Refresh, which sets the mixer snapshot and then raises OnRefresh so listeners can
 * update.
 */
using JetBrains.Annotations;
using PrineRex.Utils.Extensions;
using UnityEngine.Events;

namespace PrineRex.Audio
{
    [UsedImplicitly]
    public class AudioSettingsModel
    {
        [Inject] private AudioManager audioManager;
        
        private readonly AudioSwitch audioSwitch = new AudioSwitch();

        public UnityAction OnRefresh;

        public void Init()
        {
            Refresh();
        }

        public void ToggleSfx()
        {
            SetSfx(!SfxEnabled);
        }

        public void ToggleMusic()
        {
            SetMusic(!MusicEnabled, true);
        }

        public void SetSfx(bool enabled)
        {
            audioSwitch.SetSfxEnabled(enabled);
            Refresh();
        }

        /// <summary>
        /// With save false, the stored switch is left alone and only the mixer changes, so a later
        /// parameterless Refresh returns music to its saved value.
        /// </summary>
        public void SetMusic(bool enabled, bool save = true)
        {
            if (save)
            {
                audioSwitch.SetMusicEnabled(enabled);
                Refresh();
            }
            else
            {
                Refresh(enabled);
            }
        }

        public bool SfxEnabled
        {
            get { return audioSwitch.SfxEnabled; }
        }

        public bool MusicEnabled
        {
            get { return audioSwitch.MusicEnabled; }
        }

        private void Refresh()
        {
            Refresh(audioSwitch.MusicEnabled);
        }

        /// <summary>
        /// The effects state always comes from the stored switch; only music can be overridden
        /// here.
        /// </summary>
        private void Refresh(bool musicEnabled)
        {
            audioManager.Refresh(audioSwitch.SfxEnabled, musicEnabled);
            OnRefresh.Dispatch();
        }
    }
}
