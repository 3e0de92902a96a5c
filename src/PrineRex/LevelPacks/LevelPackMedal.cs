/*
 * Shows a pack's silver or gold medal on an Image and pops it in with a scale tween whenever the
 * medal type changes. None disables the image but leaves its last sprite in place.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.LevelPacks
{
    public class LevelPackMedal : MonoBehaviour
    {
        [SerializeField]
        private Image container;
        [SerializeField]
        private Sprite silver;
        [SerializeField]
        private Sprite gold;

        /// <summary>
        /// Starting at Gold makes Awake's switch to None count as a change, so the pop tween also
        /// runs once then.
        /// </summary>
        private LevelPackMedalType currentType = LevelPackMedalType.Gold;

        private void Awake()
        {
            SetMedalType(LevelPackMedalType.None);
        }

        public void SetMedalType(LevelPackMedalType medalType)
        {
            container.enabled = medalType != LevelPackMedalType.None;

            switch (medalType)
            {
                case LevelPackMedalType.Silver: container.sprite = silver; break;
                case LevelPackMedalType.Gold: container.sprite = gold; break;
            }

            // Only a change of type restarts the pop: scale jumps to zero, then grows back to one
            // over 0.35 s with a bounce ease. Repeated calls with the same type leave the scale
            // alone.
            if (currentType != medalType)
            {
                transform.localScale = Vector3.zero;
                transform.DOScale(Vector3.one, 0.35f).SetEase(Ease.OutBounce);
            }

            currentType = medalType;
        }
    }
}
