/*
 * Config asset holding the game's sound clips, each paired with its own playback volume. Named
 * fields cover single events, while the result-star clips sit in a private array that is read by
 * index.
 */
using System;
using PrineRex.Config;
using PrineRex.Utils.Extensions;
using UnityEngine;
using Random = UnityEngine.Random;

namespace PrineRex.Audio
{
    [CreateAssetMenu(fileName = "AudioClipsConfig", menuName = "PrineRex/AudioClipsConfig")]    
    public class AudioClipsConfig : AbstractConfig
    {
        public AudioClipData buttonClick;
        public AudioClipData tabChange;
        public AudioClipData currencyGainBig;
        public AudioClipData currencyGainSmall;
        public AudioClipData currencySpent;
        public AudioClipData inAppPurchase;
        public AudioClipData winScreen;
        public AudioClipData spinTick;
        public AudioClipData levelPackComplete1;
        public AudioClipData levelPackComplete2;
        public AudioClipData levelPackComplete3;
        
        [SerializeField] private AudioClipData[] resultStars;

        /// <summary>
        /// Returns null instead of throwing when the index is outside the array; with three
        /// entries, index 3 or -1 gives null.
        /// </summary>
        public AudioClipData GetResultStarClip(int index)
        {
            if (index < 0 || index >= resultStars.Length)
            {
                return null;
            }

            return resultStars[index];
        }
    }
    
    [Serializable]
    public class AudioClipData
    {
        public AudioClip clip;
        /// <summary>
        /// The Range attribute limits inspector edits to 0..1; the constructor does not clamp.
        /// </summary>
        [Range(0f, 1f)] public float volume = 1.0f;

        public AudioClipData(AudioClip clip = null, float volume = 1.0f)
        {
            this.clip = clip;
            this.volume = volume;
        }
    }
}
