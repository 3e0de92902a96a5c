/*
 * Asset that switches an audio mixer among four snapshots, one for each combination of sound
 * effects and music being on. Refresh picks the snapshot and blends to it over transitionDuration
 * seconds. The two group properties expose the mixer outputs that the source factory routes
 * sources to.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;
using UnityEngine.Audio;
using UnityEngine.Events;

namespace PrineRex.Audio
{
    [CreateAssetMenu(fileName = "AudioManager", menuName = "PrineRex/AudioManager")]
    public class AudioManager : ScriptableObject
    {
        [SerializeField] private AudioMixerSnapshot both;
        [SerializeField] private AudioMixerSnapshot sfx;
        [SerializeField] private AudioMixerSnapshot music;
        [SerializeField] private AudioMixerSnapshot none;
        [SerializeField] private AudioMixerGroup sfxGroup;
        [SerializeField] private AudioMixerGroup musicGroup;
        /// <summary>
        /// Blend time in seconds, used by every TransitionTo call.
        /// </summary>
        [SerializeField] private float transitionDuration = 0.1f;

        public AudioMixerGroup SfxGroup
        {
            get { return sfxGroup; }
        }

        public AudioMixerGroup MusicGroup
        {
            get { return musicGroup; }
        }
        
        public void Refresh(bool sfxEnabled, bool musicEnabled)
        {
            // Both-on is tested first, so the sfx-only and music-only branches run only when the
            // other flag is false; for example, (true, false) selects the sfx snapshot.
            if (sfxEnabled && musicEnabled)
            {
                both.TransitionTo(transitionDuration);
            }
            else if (sfxEnabled)
            {
                sfx.TransitionTo(transitionDuration);
            }
            else if (musicEnabled)
            {
                music.TransitionTo(transitionDuration);
            }
            else
            {
                none.TransitionTo(transitionDuration);
            }
        }
    }
}
