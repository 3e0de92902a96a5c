// Stand-in for UnityEngine.UI.GraphicRaycaster (Unity UI): lists the graphics under its canvas
// that take raycasts; there is no geometry, so the pointer position is not tested.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {
        private Canvas canvas => GetComponent<Canvas>();

        /// <summary>
        /// Appends the active, enabled raycastTarget graphics of this canvas whose CanvasGroups let
        /// raycasts through, front (highest depth) first.
        /// </summary>
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            Canvas c = canvas;
            if (c == null) return;
            var hits = new List<RaycastResult>();
            foreach (Graphic g in GetComponentsInChildren<Graphic>())
            {
                if (!g.raycastTarget || !g.IsActive() || g.depth < 0) continue;
                if (g.canvas != c || !CanvasGroup.Allows(g, cg => cg.blocksRaycasts)) continue;
                hits.Add(new RaycastResult
                {
                    gameObject = g.gameObject, module = this, depth = g.depth,
                    sortingLayer = 0, sortingOrder = c.sortingOrder, screenPosition = eventData.position
                });
            }
            hits.Sort((a, b) => b.depth.CompareTo(a.depth));
            for (int i = 0; i < hits.Count; i++)
            {
                RaycastResult r = hits[i];
                r.index = resultAppendList.Count;
                resultAppendList.Add(r);
            }
        }
    }
}
