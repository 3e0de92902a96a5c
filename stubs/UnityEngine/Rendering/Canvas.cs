// Stand-in for UnityEngine.Canvas, CanvasGroup and CanvasRenderer (Unity UI): value holders, plus
// the draw order of UI objects (CanvasRenderer.absoluteDepth) and the group rules for UI input.
using System;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public int sortingOrder;
        public bool overrideSorting;
        public string sortingLayerName = "Default";
        public float scaleFactor = 1f;

        /// <summary>The screen, or the camera's pixels when the canvas is drawn by a camera.</summary>
        public Rect pixelRect => renderMode != RenderMode.ScreenSpaceOverlay && worldCamera != null
            ? worldCamera.pixelRect : new Rect(0f, 0f, Screen.width, Screen.height);
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;

        /// <summary>False when an enabled group on the object or above it fails the test (up to a group that ignores its parents).</summary>
        internal static bool Allows(Component c, Func<CanvasGroup, bool> test)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g == null || !g.enabled) continue;
                if (!test(g)) return false;
                if (g.ignoreParentGroups) break;
            }
            return true;
        }
    }

    public sealed class CanvasRenderer : Component
    {
        /// <summary>
        /// The place of this object in the order the UI is drawn: a depth-first walk of the hierarchy
        /// from the scene roots, counting drawn UI objects; later is on top. -1 when it is not drawn
        /// (inactive, or its Graphic disabled).
        /// </summary>
        public int absoluteDepth
        {
            get
            {
                if (!Drawn(this)) return -1;
                int n = 0;
                foreach (Transform root in FindObjectsOfType<Transform>().Where(t => t.parent == null))
                    if (Walk(root, ref n)) return n;
                return -1;
            }
        }

        private bool Walk(Transform t, ref int n)
        {
            if (!t.gameObject.activeSelf) return false;
            CanvasRenderer r = t.GetComponent<CanvasRenderer>();
            if (r != null && Drawn(r))
            {
                if (r == this) return true;
                n++;
            }
            for (int i = 0; i < t.childCount; i++)
                if (Walk(t.GetChild(i), ref n)) return true;
            return false;
        }

        private static bool Drawn(CanvasRenderer r)
        {
            if (!r.gameObject.activeInHierarchy) return false;
            Graphic g = r.GetComponent<Graphic>();
            return g == null || g.enabled;
        }
    }
}
