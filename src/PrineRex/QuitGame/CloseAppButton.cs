/*
 * Empty view type for a button whose mediator quits the application through Application.Quit on
 * click.
 */
using PrineRex.Strange;

namespace PrineRex.QuitGame
{
        public class CloseAppButton : TapButton
        {
            
        }

        public class CloseAppButtonMediator : TapButtonMediator<CloseAppButton>
        {
            protected override void OnClick()
            {
                UnityEngine.Application.Quit();
            }
        }
}
