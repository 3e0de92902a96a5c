/*
 * Turns the framework camera's background black when the Gameplay tab is showing, and back to its
 * starting colour for any other tab. On registration it snaps to the starting colour without
 * animating.
 */
using PrineRex.Strange;
using PrineRex.Tab;
using UnityEngine;

namespace PrineRex.Gameplay
{
    public class FrameworkCameraMediator : TapMediator<FrameworkCamera>
    {
        [Inject]
        private TabShowingSignal tabShowing;

        public override void OnRegister()
        {
            tabShowing.AddListener(OnTabShowing);
            
            view.AnimateToDefault(false);
        }

        public override void OnRemove()
        {
            // Unsubscribing here stops the signal from reaching a view that has been removed.
            tabShowing.RemoveListener(OnTabShowing);
        }

        private void OnTabShowing(TabType tabType)
        {
            if (tabType == TabType.Gameplay)
            {
                view.AnimateToColor(Color.black);
            }
            else
            {
                view.AnimateToDefault();
            }
        }
    }
}
