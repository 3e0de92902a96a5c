/*
 * Star icon on the result screen. After a delay, it pops in by scaling up and back while fading to
 * the active colour, then bursts its particles. Animate starts the coroutine. Reset restores the
 * inactive colour and stops the particles, and it runs at the start of every animation, so replays
 * begin from the same state.
 */
using DG.Tweening;
using System.Collections;
using PrineRex.Audio;
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Result
{
    public class ResultStar : TapView
    {
        [Inject]
        AudioPlayerModel audioPlayerModel { get; set; }

        [Inject]
        AudioClipsConfig audioClipsConfig { get; set; }

        [SerializeField]
        Image starImage;
        [SerializeField]
        ParticleSystem particles;
        [SerializeField]
        Color activeColor = Color.white;
        [SerializeField]
        Color inactiveColor = Color.white;

        public void Animate(int index, float delay)
        {
            StartCoroutine(AnimateCor(index, delay));
        }

        IEnumerator AnimateCor(int index, float delay)
        {
            Reset();
            yield return new WaitForSeconds(delay);

            var seq = DOTween.Sequence();
            // The sequence scales to 1.5 over 0.15 s and back to 1 over 0.15 s, 0.3 s in all. The
            // colour tween is inserted at time 0, so it runs alongside the first scale step and
            // ends at 0.075 s.
            seq.Append(starImage.transform.DOScale(1.5f, 0.15f).SetEase(Ease.OutBack));
            seq.Append(starImage.transform.DOScale(1f, 0.15f));
            seq.Insert(0, starImage.DOColor(activeColor, 0.075f).SetEase(Ease.InQuint));

            yield return new WaitForSeconds(0.075f);
            // The particles fire 0.075 s after the pop starts, just as the colour tween ends.
            // Stopping before Play restarts the effect from the beginning.
            particles.Stop();
            particles.Play();
        }

        public void Reset()
        {
            starImage.color = inactiveColor;
            particles.Stop();
        }
    }
}
