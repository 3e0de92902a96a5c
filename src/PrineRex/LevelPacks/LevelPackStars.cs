/*
 * Shows a pack's collected-over-total star counter, visible only when the pack is unlocked and has
 * stars. The counter itself holds both numbers. Each single-value setter passes the counter's
 * current other value back through SetData.
 */
using PrineRex.Utils.UI;
using UnityEngine;

namespace PrineRex.LevelPacks
{
    public class LevelPackStars : MonoBehaviour
    {
        [SerializeField]
        private IntCounter counter;

        /// <summary>
        /// Starts false, so the counter stays hidden until SetUnlocked(true) is called.
        /// </summary>
        private bool unlocked;

        public void SetData(int stars, int totalStars, bool unlocked)
        {
            gameObject.SetActive(totalStars > 0);

            counter.Value1 = stars;
            counter.Value2 = totalStars;
            this.unlocked = unlocked;

            // The final state wins: the object is active only when the pack is unlocked and the
            // total is above zero.
            gameObject.SetActive(unlocked && totalStars > 0);
        }

        public void SetStars(int stars)
        {
            SetData(stars, counter.Value2, unlocked);
        }

        public void SetTotalStars(int totalStars)
        {
            SetData(counter.Value1, totalStars, unlocked);
        }

        public void SetData()
        {
            // Resets both counts to zero, which hides the counter.
            SetData(0, 0, unlocked);
        }

        public void SetUnlocked(bool unlocked)
        {
            SetData(counter.Value1, counter.Value2, unlocked);
        }
    }
}
