/*
 * Draws a pack's badge: a Roman numeral that also stores the pack number, a lock, a star, a
 * background and an optional stroke. Star pack mode swaps the numeral and lock for the star and
 * tints the background and stroke with the given colour. SetUnlocked respects that mode. The
 * stroke marks the active pack.
 */
using PrineRex.Utils.UI;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.LevelPacks
{
    public class LevelPackNumber : MonoBehaviour
    {
        [SerializeField]
        private Image background;
        [SerializeField]
        private GameObject starGO;
        [SerializeField]
        private GameObject lockGO;
        [SerializeField]
        private RomanInt romanInt;
        [SerializeField]
        private Image stroke;

        private bool isStarPackMode;

        public void SetUnlocked(bool unlocked)
        {
            // In star pack mode neither the numeral nor the lock shows, whatever the unlock state.
            // Otherwise the numeral shows when unlocked, and the lock, if assigned, shows when
            // locked.
            romanInt.gameObject.SetActive(unlocked && !isStarPackMode);

            if (lockGO != null)
            {
                lockGO.SetActive(!unlocked && !isStarPackMode);
            }
        }

        public void SetNumber(int number)
        {
            // The numeral's value doubles as storage: LevelPackInfoView reads the pack ID back
            // through GetNumber.
            romanInt.Value = number;
        }

        public int GetNumber()
        {
            return romanInt.Value;
        }

        public void SetStarPackMode(bool starPackMode, Color starColor)
        {
            isStarPackMode = starPackMode;

            // Leaving star mode shows the numeral and lock together until SetUnlocked picks
            // between them.
            romanInt.gameObject.SetActive(!starPackMode);

            if (lockGO != null)
            {
                lockGO.SetActive(!starPackMode);
            }

            starGO.SetActive(starPackMode);

            background.color = starPackMode ? starColor : Color.white;
            if (stroke != null)
            {
                stroke.color = starPackMode ? starColor : Color.white;
            }
        }

        public void SetActive(bool active)
        {
            if (stroke != null)
            {
                stroke.gameObject.SetActive(active);
            }
        }
    }
}
