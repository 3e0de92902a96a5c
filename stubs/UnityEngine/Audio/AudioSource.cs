// Stand-in for Unity's audio (Unity engine): AudioClip, AudioSource, AudioListener and the
// UnityEngine.Audio mixer group and snapshot. Nothing is heard: starting, stopping and muting
// print a line ("[audio] play Music (loop)"), so music, effects and muting can be seen.
using System;
using UnityEngine.Audio;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        /// <summary>Seconds. A placeholder clip lasts one second unless its data says otherwise.</summary>
        [SerializeField] private float m_Length = 1f;

        private AudioClip() { }

        public float length => m_Length;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public AudioMixerGroup outputAudioMixerGroup;
        [SerializeField] private bool m_Mute;

        private bool playing;
        private float playStart, playEnd, oneShotEnd = float.NegativeInfinity;

        public bool mute
        {
            get => m_Mute;
            set
            {
                if (m_Mute == value) return;
                m_Mute = value;
                Print((value ? "mute " : "unmute ") + ClipName(clip));
            }
        }

        /// <summary>True from Play until Stop, or until the clip has run its length when not looping.</summary>
        public bool isPlaying
        {
            get
            {
                float now = Time.realtimeSinceStartup;
                return playing && (loop || now < playEnd) || now < oneShotEnd;
            }
        }

        /// <summary>Seconds into the clip.</summary>
        public float time
        {
            get
            {
                if (!isPlaying || clip == null || clip.length <= 0f) return 0f;
                float t = Math.Max(0f, Time.realtimeSinceStartup - playStart);
                return loop ? t % clip.length : t;
            }
        }

        // A copy made by Instantiate does not play until told to.
        private void Awake()
        {
            playing = false;
            oneShotEnd = float.NegativeInfinity;
        }

        private void OnEnable()
        {
            if (playOnAwake && clip != null && !isPlaying) Play();
        }

        private void OnDisable()
        {
            if (playing) Stop();
        }

        public void Play() => PlayDelayed(0f);

        public void PlayDelayed(float delay)
        {
            if (clip == null) return;
            playing = true;
            playStart = Time.realtimeSinceStartup + delay;
            playEnd = playStart + clip.length / Math.Max(Math.Abs(pitch), 0.01f);
            Print("play " + ClipName(clip) + (loop ? " (loop)" : "") + (delay > 0f ? $" after {delay:0.##}s" : "") + (m_Mute ? " (muted)" : ""));
        }

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            oneShotEnd = Math.Max(oneShotEnd, Time.realtimeSinceStartup + clip.length);
            Print("play " + ClipName(clip) + " (one shot)" + (m_Mute ? " (muted)" : ""));
        }

        public void Stop()
        {
            bool was = isPlaying;
            playing = false;
            oneShotEnd = float.NegativeInfinity;
            if (was) Print("stop " + ClipName(clip));
        }

        private static string ClipName(AudioClip c) => c != null ? c.name : "(no clip)";

        private static void Print(string line) => Console.Out.WriteLine("[audio] " + line);
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
        private AudioMixerGroup() { }
    }

    /// <summary>TransitionTo prints the snapshot taken, e.g. "[audio] snapshot MusicOff".</summary>
    public class AudioMixerSnapshot : Object
    {
        private AudioMixerSnapshot() { }

        public void TransitionTo(float timeToReach) => Console.Out.WriteLine("[audio] snapshot " + name);
    }
}
