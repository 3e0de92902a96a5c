/*
 * Draws a level's star row as one sprite on the required Image, chosen from the pair of star total
 * and collected stars. SetTotalStars and SetCollectedStars each store their value and redraw at
 * once, so the sprite always matches the latest pair. A pair with no matching sprite falls back to
 * the empty sprite, which is drawn fully transparent.
 */
using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.LevelPacks
{
    [RequireComponent(typeof(Image))]
    public class LevelButtonStars : MonoBehaviour
    {
        [SerializeField]
        private Sprite empty;
        [SerializeField]
        private Sprite variant0;
        [SerializeField]
        private Sprite variant1;
        [SerializeField]
        private Sprite variant00;
        [SerializeField]
        private Sprite variant10;
        [SerializeField]
        private Sprite variant11;
        [SerializeField]
        private Sprite variant000;
        [SerializeField]
        private Sprite variant100;
        [SerializeField]
        private Sprite variant110;
        [SerializeField]
        private Sprite variant111;

        /// <summary>
        /// Both counts start at 0, which maps to the empty sprite until they are set.
        /// </summary>
        private int stars;
        private int totalStars;

        public void SetTotalStars(int totalStars)
        {
            this.totalStars = totalStars;

            Refresh();
        }

        public void SetCollectedStars(int stars)
        {
            this.stars = stars;

            Refresh();
        }

        private void Refresh()
        {
            Sprite sprite = GetSprite();

            Image.sprite = sprite;
            // Alpha is 0 exactly when the chosen sprite is the empty one, which hides the row for
            // levels without stars.
            Image.SetAlpha(sprite == empty ? 0 : 1);
        }

        private Sprite GetSprite()
        {
            // The outer switch is on the star total (1 to 3) and the inner one on collected stars.
            // For example, total 3 with 2 collected returns variant110, and total 2 with 1
            // collected returns variant10. A total outside 1 to 3, or a collected count outside 0
            // to total, falls through to the empty sprite.
            switch (totalStars)
            {
                case 1:
                    switch (stars)
                    {
                        case 0: return variant0;
                        case 1: return variant1;
                    }
                    break;
                case 2:
                    switch (stars)
                    {
                        case 0: return variant00;
                        case 1: return variant10;
                        case 2: return variant11;
                    }
                    break;
                case 3:
                    switch (stars)
                    {
                        case 0: return variant000;
                        case 1: return variant100;
                        case 2: return variant110;
                        case 3: return variant111;
                    }
                    break;
            }

            return empty;
        }

        private Image Image
        {
            // Fetched with GetComponent on every access; RequireComponent ensures an Image is
            // present.
            get { return GetComponent<Image>(); }
        }
    }
}
