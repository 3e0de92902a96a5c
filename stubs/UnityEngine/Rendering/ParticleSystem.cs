// Stand-in for UnityEngine.ParticleSystem (Unity engine): play state only; nothing is simulated.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        private bool playing;

        /// <summary>
        /// This stays true until Stop; Unity clears it once a non-looping system finishes.
        /// </summary>
        public bool isPlaying => playing;

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            playing = true;
            if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.playing = true;
        }

        public void Stop() => Stop(true);
        public void Stop(bool withChildren)
        {
            playing = false;
            if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.playing = false;
        }
    }
}
