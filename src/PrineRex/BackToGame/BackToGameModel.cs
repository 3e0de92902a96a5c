/*
 * Decides when to offer a return to gameplay. When the player leaves the gameplay tab for another
 * tab, a coroutine waits three seconds, shows the prompt and counts the showing in player prefs.
 * After three showings no new timer starts. Any tab showing or level pack opening hides the prompt
 * and cancels a pending timer.
 */
using System.Collections;
using JetBrains.Annotations;
using PrineRex.Analytics;
using PrineRex.Config;
using PrineRex.LevelPacks;
using PrineRex.PlayerPrefs;
using PrineRex.Strange;
using PrineRex.Tab;
using PrineRex.Utils.Behaviours;
using UnityEngine;

namespace PrineRex.BackToGame
{
    [UsedImplicitly]
    public class BackToGameModel
    {
        private const int NUM_VIEWS = 3;
        private const float DELAY = 3f;

        [Inject] private ShowBackToGameSignal showBackToGame;
        [Inject] private HideBackToGameSignal hideBackToGame;
        [Inject] private TabShowingSignal tabShowing;
        [Inject] private ShowLevelPackSignal showLevelPack;

        private readonly IntPP viewCounter = new IntPP("BackToGame.ViewCounter", 0);
        private TabType currentTab = TabType.Gameplay;

        private Coroutine showCor;

        public void Init()
        {
            tabShowing.AddListener(OnTabShowing);
            showLevelPack.AddListener(OnShowLevelPack);
        }

        private void OnTabShowing(TabType tabType)
        {
            Reset();
            // For example, with the counter at 2, leaving gameplay starts the timer, but moving
            // between two other tabs does not, because currentTab is updated only after this
            // check.
            if (currentTab == TabType.Gameplay && tabType != TabType.Gameplay && viewCounter < NUM_VIEWS)
            {
                showCor = CoroutineManager.StartCoroutine(ShowAfter(DELAY));
            }
            currentTab = tabType;
        }

        private void OnShowLevelPack(int packID)
        {
            Reset();
        }

        private IEnumerator ShowAfter(float delay)
        {
            yield return new WaitForSeconds(delay);
            showBackToGame.Dispatch();
            // The counter rises only when the prompt actually shows, not when a pending timer is
            // cancelled.
            viewCounter.Value += 1;
        }

        private void Reset()
        {
            // Hide is dispatched even when nothing is showing.
            hideBackToGame.Dispatch();
            if (showCor != null)
            {
                CoroutineManager.StopCoroutine(showCor);
            }
            showCor = null;
        }
    }
}
