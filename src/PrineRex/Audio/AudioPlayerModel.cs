/*
 * Plays sound effects and music on pooled audio sources from the factory. Each effect gets its own
 * source, which a coroutine returns to the pool once the clip's length plus the delay has passed.
 * Music uses one looping source that is swapped out whenever new music starts.
 */
using System.Collections;
using JetBrains.Annotations;
using PrineRex.Utils.Behaviours;
using UnityEngine;

namespace PrineRex.Audio
{
    [UsedImplicitly]
    public class AudioPlayerModel
    {
        [Inject] private AudioSourceFactory audioSourceFactory;

        /// <summary>
        /// Current music source; null until the first PlayMusic call.
        /// </summary>
        private AudioSource musicSource;

        public AudioSource PlaySfx(AudioClip clip, float volume = 1.0f, float delay = 0.0f)
        {
            return PlaySfx(new AudioClipData(clip, volume), delay);
        }

        public AudioSource PlaySfx(AudioClipData clipData, float delay = 0.0f)
        {
            AudioSource audioSource = audioSourceFactory.GetSfxSource(clipData.volume);
            audioSource.clip = clipData.clip;
            audioSource.PlayDelayed(delay);
            
            // The release time includes the start delay: a 2 s clip delayed 0.5 s is returned
            // after 2.5 s.
            CoroutineManager.StartCoroutine(ReleaseInstanceCor(audioSource, clipData.clip.length + delay));

            return audioSource;
        }

        private IEnumerator ReleaseInstanceCor(AudioSource source, float delay)
        {
            yield return new WaitForSeconds(delay);
            audioSourceFactory.ReleaseInstance(source);
        }

        public AudioSource PlayMusic(AudioClip clip, float volume = 1.0f)
        {
            if (musicSource != null)
            {
                // Releasing stops the old track and clears its clip before the new source starts.
                audioSourceFactory.ReleaseInstance(musicSource);
            }
            
            musicSource = audioSourceFactory.GetMusicSource(volume);
            musicSource.clip = clip;
            musicSource.Play();
            
            return musicSource;
        }
    }
}
