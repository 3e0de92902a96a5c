// Stand-in for Unity's renderer components (Unity engine): Renderer, SpriteRenderer,
// MeshRenderer, MeshFilter. They hold what the code sets; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        public int sortingOrder;
        public string sortingLayerName = "Default";

        public bool isVisible => enabled && gameObject.activeInHierarchy;

        /// <summary>This renderer's own copy of the shared material, made on first use (as Unity does).</summary>
        public Material material
        {
            get
            {
                if (sharedMaterial == null || sharedMaterial.m_Owner != this)
                {
                    sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" } : Material.CreateDefault();
                    sharedMaterial.m_Owner = this;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                if (value != null) value.m_Owner = this;
            }
        }
    }

    public enum SpriteDrawMode { Simple = 0, Sliced = 1, Tiled = 2 }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public bool flipY;
        public SpriteDrawMode drawMode;
        public Vector2 size = Vector2.one;
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh;

        /// <summary>This filter's own copy of the shared mesh, made on first use (a new mesh when none is set).</summary>
        public Mesh mesh
        {
            get
            {
                if (sharedMesh == null || sharedMesh.m_Owner != this)
                {
                    sharedMesh = sharedMesh != null ? sharedMesh.Copy() : new Mesh();
                    sharedMesh.m_Owner = this;
                }
                return sharedMesh;
            }
            set
            {
                sharedMesh = value;
                if (value != null) value.m_Owner = this;
            }
        }
    }
}
