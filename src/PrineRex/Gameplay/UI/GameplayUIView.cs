/*
 * Animates the gameplay buttons in or out based on two flags set by its mediator. The buttons show
 * only on the Gameplay tab before the level is won, and the tap-anywhere object is active exactly
 * while the level is won.
 */
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PrineRex.Gameplay.UI
{
    public class GameplayUIView : View
    {
        [SerializeField]
        private RectTransform buttons;
        [SerializeField]
        private GameObject tapAnywhereGO;

        private bool gameplayTab;
        private bool gameplayWon;

        public void SetGameplayTab(bool gameplayTab)
        {
            this.gameplayTab = gameplayTab;
            Refresh();
        }

        public void SetGameplayWon(bool gameplayWon)
        {
            this.gameplayWon = gameplayWon;
            Refresh();
        }
        
        private void Refresh()
        {
            if (gameplayTab && !gameplayWon)
            {
                ShowButtons();
            }
            else
            {
                HideButtons();
            }
            
            tapAnywhereGO.SetActive(gameplayWon);
        }

        public void ShowButtons()
        {
            // The public entry point is guarded as well, so a direct call after a win leaves the
            // buttons hidden.
            if (gameplayWon)
                return;

            // Killing running tweens first stops a hide still in progress from fighting this show.
            buttons.DOKill();
            buttons.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0f);
            buttons.DOAnchorPosY(130f, 0.25f).SetEase(Ease.OutBack).SetDelay(0f);
        }

        public void HideButtons()
        {
            buttons.DOKill();
            buttons.DOScale(0f, 0.25f).SetEase(Ease.OutBack);
            buttons.DOAnchorPosY(-50f, 0.25f).SetEase(Ease.OutBack);
        }
    }
}
