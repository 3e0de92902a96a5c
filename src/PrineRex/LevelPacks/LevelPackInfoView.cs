/*
 * Displays one pack's summary: its number, title, level counter and progress bar, stars,
 * background colour, medal and gift. SetData sets the pack's fixed totals and colour, and the
 * other setters store live counts and redraw. The pack ID is not kept in a field but read back
 * from the number widget. While refresh is paused, the setters still record their values, but the
 * unlock, medal and gift visuals keep their old look until unpausing reapplies all three.
 */
using PrineRex.Strange;
using PrineRex.Utils.UI;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.LevelPacks
{
    public class LevelPackInfoView : TapView
    {
        [SerializeField]
        private LevelPackNumber levelPackNumber;
        [SerializeField]
        private Text title;
        [SerializeField]
        private IntCounter levelsCounter;
        [SerializeField]
        private LevelPackStars stars;
        [SerializeField]
        private Image background;
        [SerializeField]
        private Image progressBar;
        [SerializeField]
        private LevelPackMedal medal;
        [SerializeField]
        private GameObject gift;
        /// <summary>
        /// A locked pack blends this colour with the pack colour; it defaults to white.
        /// </summary>
        [SerializeField]
        private Color disabledColor = Color.white;

        private Color backgroundColor;
        private bool unlocked;

        private int levelsCompleted;
        private int starsCollected;
        private int totalLevels;
        private int totalStars;

        private bool refreshPaused;

        public void SetData(int packID, string title, int totalLevels, int totalStars, Color backgroundColor)
        {
            this.totalLevels = totalLevels;
            this.totalStars = totalStars;

            // The shown number is one-based and is also where PackID is read back from, so pack 0
            // is stored as 1.
            levelPackNumber.SetNumber(packID + 1);
            this.title.text = title;
            levelsCounter.Value2 = totalLevels;
            stars.SetTotalStars(totalStars);
            this.backgroundColor = backgroundColor;
        }

        public void SetLevelsCompleted(int numLevels)
        {
            levelsCompleted = numLevels;

            levelsCounter.Value1 = numLevels;

            // Fill is completed levels over the counter's total, so 3 of 12 gives 0.25.
            progressBar.fillAmount = (float)numLevels / (float)levelsCounter.Value2;

            RefreshMedal();

            RefreshGift();
        }

        public void SetStarsCollected(int numStars)
        {
            starsCollected = numStars;

            stars.SetStars(numStars);

            RefreshMedal();

            RefreshGift();
        }

        public void SetUnlocked(bool unlocked)
        {
            this.unlocked = unlocked;

            RefreshUnlocked();
        }

        public void SetActive(bool active)
        {
            // Only the number's stroke reflects the active state.
            levelPackNumber.SetActive(active);
        }

        public int PackID
        {
            // Undoes SetData's packID + 1.
            get { return levelPackNumber.GetNumber() - 1; }
        }

        public void SetRefreshPaused(bool paused)
        {
            refreshPaused = paused;

            if (!refreshPaused)
            {
                // Unpausing reapplies all three with the latest stored values, catching up on any
                // changes made while paused.
                RefreshUnlocked();
                RefreshMedal();
                RefreshGift();
            }
        }

        private void RefreshUnlocked()
        {
            if (refreshPaused)
            {
                return;
            }

            stars.SetUnlocked(unlocked);
            levelPackNumber.SetUnlocked(unlocked);

            // A locked background is Lerp(disabled, pack colour, 0.2), which is 80% disabled
            // colour and 20% pack colour. With a white disabled colour and a pure blue pack
            // (0,0,1), the result is (0.8,0.8,1).
            background.color = unlocked ? backgroundColor : Color.Lerp(disabledColor, backgroundColor, 0.2f);
        }

        private void RefreshMedal()
        {
            if (refreshPaused)
            {
                return;
            }

            // Gold needs all levels and all stars; Silver needs all levels with some stars
            // missing; otherwise there is no medal. For example, 12/12 levels with 30/36 stars
            // gives Silver.
            if (levelsCompleted >= totalLevels)
            {
                if (starsCollected >= totalStars)
                {
                    medal.SetMedalType(LevelPackMedalType.Gold);
                }
                else
                {
                    medal.SetMedalType(LevelPackMedalType.Silver);
                }
            }
            else
            {
                medal.SetMedalType(LevelPackMedalType.None);
            }
        }

        private void RefreshGift()
        {
            if (refreshPaused)
            {
                return;
            }

            // The gift reference is optional. When it is set, the gift shows only while some
            // levels remain uncompleted.
            if (gift != null)
            {
                gift.SetActive(levelsCompleted < totalLevels);
            }
        }
    }
}
