/*
 * A button whose click creates and shows the result window through the window factory.
 */
using PrineRex.Strange;
using PrineRex.Windows;
using PrineRex.Result;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Gameplay.UI
{
    public class GameplayContinueButton : TapButton { }

    public class GameplayContinueButtonMediator : TapButtonMediator<GameplayContinueButton>
    {
        [Inject]
        private WindowFactory windowFactory;

        protected override void OnClick()
        {
            windowFactory.CreateWindow<ResultWindow, ResultWindowConstructor>().Show();
        }

        /// <summary>
        /// Overridden with an empty body so that this button plays no click sound.
        /// </summary>
        protected override void PlayClickSFX()
        {
        }
    }
}
