/*
 * Lets a back action press the button on the same object. Handlers register with BackManager while
 * enabled, and Compare orders them by canvas render depth.
 */
using JetBrains.Annotations;
using PrineRex.Strange;
using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Back
{
    [RequireComponent(typeof(TapButton))]
    public class BackHandler : MonoBehaviour
    {
        public virtual void Back()
        {
            // A button that is not interactable ignores back presses.
            if (TapButton.Interactable)
            {
                TapButton.OnClick.Dispatch();
            }
        }
        
        private void OnEnable()
        {
            BackManager.RegisterHandler(this);
        }

        private void OnDisable()
        {
            BackManager.RemoveHandler(this);
        }

        private int GetAbsoluteDepth()
        {
            // Needs a CanvasRenderer on this object.
            return GetComponent<CanvasRenderer>().absoluteDepth;
        }

        /// <summary>
        /// Sorts deeper handlers first: for h1 at depth 5 and h2 at depth 2, the result is 2-5 =
        /// -3, so h1 comes before h2.
        /// </summary>
        public static int Compare(BackHandler h1, BackHandler h2)
        {
            return h2.GetAbsoluteDepth() - h1.GetAbsoluteDepth();
        }

        private TapButton TapButton
        {
            get { return GetComponent<TapButton>(); }
        }
    }
}
