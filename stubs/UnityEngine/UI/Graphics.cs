// Stand-in for UnityEngine.UI graphics (Unity UI): Graphic, MaskableGraphic, Image, RawImage and
// Text hold what the code sets; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform), typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public Canvas canvas => GetComponentInParent<Canvas>();
        public RectTransform rectTransform => GetComponent<RectTransform>();
        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>();
        public int depth => canvasRenderer != null ? canvasRenderer.absoluteDepth : -1;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }

        public Sprite sprite;
        public Type type;

        [SerializeField] private float m_FillAmount = 1f;

        /// <summary>Kept within 0..1.</summary>
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }
}
