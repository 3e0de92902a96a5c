/*
 * WithAlpha returns a copy of a color with a new alpha. SetAlpha writes a changed copy back,
 * because Graphic.color returns a struct copy and editing that copy in place would not reach the
 * graphic.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Utils.Extensions
{
    public static class ColorExtensions
    {
        public static Color WithAlpha(this Color color, float alpha)
        {
            return new Color(color.r, color.g, color.b, alpha);
        }

        public static void SetAlpha(this Graphic graphic, float alpha)
        {
            var color = graphic.color;
            color.a = alpha;
            graphic.color = color;
        }
    }
}
