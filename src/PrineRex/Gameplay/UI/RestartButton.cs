/*
 * A button whose click sends RestartGameplaySignal, leaving the restart itself to whatever listens
 * for that signal.
 */
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Gameplay.UI
{
    public class RestartButton : TapButton { }

    public class RestartButtonMediator : TapButtonMediator<RestartButton>
    {
        [Inject]
        private RestartGameplaySignal restartGameplay;

        protected override void OnClick()
        {
            restartGameplay.Dispatch();
        }
    }
}
