/*
 * Pooled supplier of audio sources, set up either as looping music or as non-looping effects, each
 * routed to the matching mixer group.
 */
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.Audio
{
    public class AudioSourceFactory : TapFactory<AudioSource>
    {
        [Inject] private AudioManager audioManager;

        public AudioSource GetMusicSource(float volume = 1.0f)
        {
            AudioSource source = GetInstance();

            source.loop = true;
            source.volume = volume;
            source.outputAudioMixerGroup = audioManager.MusicGroup;
            return source;
        }

        public AudioSource GetSfxSource(float volume = 1.0f)
        {
            AudioSource source = GetInstance();

            source.loop = false;
            source.volume = volume;
            source.outputAudioMixerGroup = audioManager.SfxGroup;
            return source;
        }

        /// <summary>
        /// Stopping the source and clearing its clip before pooling keeps a reused source from
        /// carrying the old sound.
        /// </summary>
        public override void ReleaseInstance(AudioSource instance)
        {
            instance.Stop();
            instance.clip = null;
            base.ReleaseInstance(instance);
        }
    }
}
