/*
 * Connects the prompt view to the show and hide signals. Listeners are added on register and
 * removed on removal, and the view starts hidden without animation.
 */
using DG.Tweening;
using PrineRex.Analytics;
using PrineRex.Strange;
using PrineRex.Tab;
using UnityEngine;

namespace PrineRex.BackToGame
{
    public class BackToGameMediator : TapMediator<BackToGameView>
    {
        [Inject] private ShowBackToGameSignal showBackToGame;
        [Inject] private HideBackToGameSignal hideBackToGame;

        public override void OnRegister()
        {
            showBackToGame.AddListener(OnShow);
            hideBackToGame.AddListener(OnHide);
            // Hides instantly, so the prompt does not visibly slide away when the view first
            // registers.
            view.Hide(animate: false);
        }

        public override void OnRemove()
        {
            showBackToGame.RemoveListener(OnShow);
            hideBackToGame.RemoveListener(OnHide);
        }

        private void OnShow()
        {
            view.Show();
        }

        private void OnHide()
        {
            view.Hide();
        }
    }
}
