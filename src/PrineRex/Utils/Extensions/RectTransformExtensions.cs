/*
 * Finds the Canvas a RectTransform draws on and computes its axis-aligned world rectangle.
 */
using UnityEngine;

namespace PrineRex.Utils.Extensions
{
    public static class RectTransformExtensions
    {
        public static Canvas GetParentCanvas(this RectTransform rt)
        {
            Transform rtOrigin = rt;
            Canvas c = rt.GetComponent<Canvas>();

            int safeGuard = 0;
            const int MAX_COUNT = 50;
            // The search stops at the first Canvas found on rt or its ancestors, returns null when
            // rtOrigin has no parent left, and otherwise gives up after 50 steps.
            while (c == null && safeGuard < MAX_COUNT)
            {
                c = rt.GetComponentInParent<Canvas>();
                if (c == null)
                {
                    if (rtOrigin.parent == null)
                    {
                        return null;
                    }
                    rtOrigin = rtOrigin.parent;
                    safeGuard ++;
                }
            }
            return c;
        }
        
        public static Rect GetWorldRect(this RectTransform rt)
        {
            Vector3[] corners = new Vector3[4];
            rt.GetWorldCorners(corners);
            // Corners 0 and 2 are bottom-left and top-right, so corners (10, 20) and (110, 70)
            // give Rect(10, 20, 100, 50).
            return new Rect(corners[0].x, corners[0].y, corners[2].x - corners[0].x,
                corners[2].y - corners[0].y);
        }
    }
}
