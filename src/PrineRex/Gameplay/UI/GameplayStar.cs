/*
 * A single star icon that switches between an active and an inactive sprite and colour. Turning it
 * on plays a scale pop and swaps the look at the peak of the pop, while turning it off swaps at
 * once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Gameplay.UI
{
    public class GameplayStar : MonoBehaviour
    {
        [SerializeField]
        private Sprite activeSprite;
        [SerializeField]
        private Sprite inactiveSprite;
        
        [SerializeField]
        private Color inactiveColor = Color.white;
        [SerializeField]
        private Color activeColor = Color.white;

        private bool isActive;

        public void SetActive(bool active)
        {
            // Repeated calls with the same state do nothing, so the pop plays only on a real
            // change.
            if (isActive == active)
                return;

            if (active)
            {
                var sequence = DOTween.Sequence();
                sequence.Append(transform.DOScale(1.5f, 0.15f).SetEase(Ease.InCubic));
                sequence.Append(transform.DOScale(1f, 0.15f));

                // The 0.15 s delay matches the first scale step, so the sprite changes when the
                // star is at 1.5 times its size.
                Invoke("SwapToActive", 0.15f);
            }
            else
            {
                // Deactivation swaps at once, with no animation, and drops a swap still pending.
                CancelInvoke("SwapToActive");
                SwapToInactive();
            }

            isActive = active;
        }

        private void SwapToActive()
        {
            image.sprite = activeSprite;
            image.color = activeColor;
        }

        private void SwapToInactive()
        {
            image.sprite = inactiveSprite;
            image.color = inactiveColor;
        }

        private Image image => GetComponentInChildren<Image>();
    }
}
