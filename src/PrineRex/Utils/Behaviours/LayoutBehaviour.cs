/*
 * Base for components that rebuild their layout when the screen size changes, in edit mode too.
 * LateUpdate compares the stored size with Screen, calls RefreshLayout on any difference, and then
 * stores the new size. Because the stored size starts at zero, the first frame refreshes.
 */
using UnityEngine;

namespace PrineRex.Utils.Behaviours
{
    [ExecuteInEditMode]
    public abstract class LayoutBehaviour : MonoBehaviour
    {
        int width = 0;
        int height = 0;
        private void LateUpdate()
        {
            if (CheckResolutionChanged())
            {
                RefreshLayout();
                width = Screen.width;
                height = Screen.height;
            }
        }

        private bool CheckResolutionChanged()
        {
            if (width != Screen.width || height != Screen.height)
            {
                return true;
            }
            return false;
        }

        protected abstract void RefreshLayout();
    }
}
