/*
 * Slides and fades the back-to-game prompt. It records its anchored Y once, on the first show or
 * hide, as the resting position. Showing moves it back there and fades it in; hiding drops it 300
 * units below while fading it out over the second half of the motion.
 */
using DG.Tweening;
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.BackToGame
{
    [RequireComponent(typeof(CanvasGroup))]
    public class BackToGameView : TapView
    {
        private const float DURATION = 0.25f;

        private float startY;
        /// <summary>
        /// Guards startY, so later calls keep the first recorded position rather than a position in
        /// the middle of a tween.
        /// </summary>
        private bool cached;
        
        public void Show(bool animate = true)
        {
            TryCacheStartY();
            float duration = !animate ? 0.0f : DURATION;
            // Stops a hide still running, so its delayed fade-out cannot follow this fade-in.
            RectTransform.DOKill();
            CanvasGroup.DOKill();
            RectTransform.DOAnchorPosY(startY, duration).SetEase(Ease.OutBack, 3f);
            CanvasGroup.DOFade(1.0f, 0.5f * duration);
            // Input is enabled at once, not after the fade finishes.
            CanvasGroup.interactable = true;
            CanvasGroup.blocksRaycasts = true;
        }

        public void Hide(bool animate = true)
        {
            TryCacheStartY();
            float duration = !animate ? 0.0f : DURATION;
            RectTransform.DOAnchorPosY(startY - 300, duration).SetEase(Ease.InBack, 3f);
            // With the default 0.25 s, the fade starts 0.125 s in and ends together with the
            // slide.
            CanvasGroup.DOFade(0.0f, 0.5f * duration).SetDelay(0.5f * duration);
            CanvasGroup.interactable = false;
            CanvasGroup.blocksRaycasts = false;
        }

        private CanvasGroup CanvasGroup
        {
            get { return GetComponent<CanvasGroup>(); }
        }

        private RectTransform RectTransform
        {
            get { return GetComponent<RectTransform>(); }
        }

        private void TryCacheStartY()
        {
            if (cached)
            {
                return;
            }
            startY = RectTransform.anchoredPosition.y;
            cached = true;
        }
    }
}
