using UnityEngine;

namespace PrineRex.Utils.Extensions
{
    public static class UIVisibilityExtension
    {
        /// <summary>
        /// Tests only the pivot position, not the whole rect, against the canvas pixel rect; false
        /// with no canvas above.
        /// </summary>
        public static bool IsVisible(this RectTransform rectTransform)
        {
            var canvas = rectTransform.GetParentCanvas();
            return canvas != null && canvas.pixelRect.Contains(rectTransform.position);
        }
    }
}
