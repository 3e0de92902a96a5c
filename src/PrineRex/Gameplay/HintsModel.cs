/*
 * Tracks whether the hint is on for the current level, and whether it has been turned on there at
 * least once, which makes later use free. It also drives a call-to-action flag: after 15 seconds
 * with the hint off, HintsCTARefreshSignal sends true. Toggling the hint, loading a level and
 * showing a tab each send false first, then restart or cancel that timer. Init must be called to
 * subscribe to the load and tab signals.
 */
using System.Collections;
using JetBrains.Annotations;
using PrineRex.LevelPacks;
using PrineRex.Strange;
using PrineRex.Tab;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Structures;
using UnityEngine;

namespace PrineRex.Gameplay
{
    [UsedImplicitly]
    public class HintsModel
    {
        private const float CTA_DELAY = 15f;

        [Inject] 
        private HintActivatedSignal hintActivated;
        [Inject]
        private HintDeactivatedSignal hintDeactivated;
        [Inject]
        private GameplayLoadedSignal gameplayLoaded;
        [Inject]
        private HintsCTARefreshSignal hintsCTARefresh;
        [Inject]
        private TabShownSignal tabShown;
        [Inject]
        private Economy.EconomyModel economyModel;
        
        private Tuple<int, int> currentLevel;
        /// <summary>
        /// Set on every activation and cleared only when a different level loads. While it is set,
        /// GetHintPrice returns 0.
        /// </summary>
        private bool wasHintActivated;
        private bool isHintActive;
        
        private Coroutine ctaCoroutine;

        public void Init()
        {
            gameplayLoaded.AddListener(OnGameplayLoaded);
            tabShown.AddListener(OnTabShown);
        }

        /// <summary>
        /// RefreshCTA at the end stops the timer and restarts it only if the hint is now off.
        /// </summary>
        public void ToggleHint()
        {
            isHintActive = !isHintActive;
            if (isHintActive)
            {
                hintActivated.Dispatch();
            }
            else
            {
                hintDeactivated.Dispatch();
            }

            if (isHintActive)
            {
                wasHintActivated = true;
            }
            
            RefreshCTA();
        }

        public bool IsHintActive => isHintActive;

        public bool WasHintActivated => wasHintActivated;

        /// <summary>
        /// For example, the first use on a level costs the economy price. After one activation,
        /// turning the hint off and on again costs 0 until another level loads.
        /// </summary>
        public int GetHintPrice()
        {
            if (wasHintActivated)
            {
                return 0;
            }
            return economyModel.GetHintPrice();
        }

        /// <summary>
        /// If the hint is on and a different level loads, it is turned off through ToggleHint,
        /// which sends the deactivation. Reloading the same level sends the activation again
        /// instead.
        /// </summary>
        private void OnGameplayLoaded(Tuple<int, int> level)
        {
            if (isHintActive)
            {
                if (currentLevel != level)
                {
                    ToggleHint();
                }
                else
                {
                    hintActivated.Dispatch();
                }
            }

            // This reset runs after the ToggleHint above, so after a level switch the next use is
            // priced again.
            if (currentLevel != level)
            {
                wasHintActivated = false;
            }

            currentLevel = level;

            RefreshCTA();
        }

        private void OnTabShown(TabType tabType)
        {
            if (tabType == TabType.Gameplay)
            {
                RefreshCTA();
            }
            else
            {
                StopCTA();
            }
        }

        /// <summary>
        /// Every refresh sends false first, and the 15-second timer runs only while the hint is
        /// off.
        /// </summary>
        private void RefreshCTA()
        {
            StopCTA();

            if (!isHintActive)
            {
                ctaCoroutine = CoroutineManager.StartCoroutine(StartCTAAfter(CTA_DELAY));
            }
        }

        /// <summary>
        /// False is sent even when no timer was running, so listeners receive false on every stop.
        /// </summary>
        private void StopCTA()
        {
            if (ctaCoroutine != null)
            {
                CoroutineManager.StopCoroutine(ctaCoroutine);
            }
            ctaCoroutine = null;
            
            hintsCTARefresh.Dispatch(false);
        }
        
        private IEnumerator StartCTAAfter(float delay)
        {
            yield return new WaitForSeconds(delay);
            hintsCTARefresh.Dispatch(true);
            // Clearing the handle after firing stops a later StopCTA from trying to stop a
            // finished coroutine.
            ctaCoroutine = null;
        }
    }
}
