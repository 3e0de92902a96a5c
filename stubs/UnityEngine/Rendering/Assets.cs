// Stand-in for Unity's art asset types (Unity engine): Sprite, Texture, RenderTexture, Font,
// TextAsset, Mesh and Material. Art the project lacks is a blank placeholder of these types.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        private Sprite() { }
    }

    public class Texture : Object
    {
        protected Texture() { }
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class RenderTexture : Texture
    {
        private RenderTexture() { }

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }

        public int depth { get; set; }
    }

    public class Font : Object
    {
        private Font() { }
    }

    public class TextAsset : Object
    {
        [SerializeField] private string m_Text = "";

        private TextAsset() { }
        public TextAsset(string text) { m_Text = text ?? ""; }

        public string text => m_Text;
        public override string ToString() => text;
    }

    public sealed class Mesh : Object
    {
        internal Component m_Owner;

        public Mesh() { }

        /// <summary>
        /// Unity returns a new copy of each of these arrays on every get, so edits change nothing
        /// until the array is assigned back; here the stored array itself is returned, so edits
        /// take effect at once.
        /// </summary>
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector2[] uv2 { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];

        internal Mesh Copy() => new Mesh
        {
            name = name + " Instance", vertices = (Vector3[])vertices.Clone(), triangles = (int[])triangles.Clone(),
            uv = (Vector2[])uv.Clone(), uv2 = (Vector2[])uv2.Clone(), colors = (Color[])colors.Clone()
        };
    }

    /// <summary>Shader properties are kept by name.</summary>
    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        internal Component m_Owner;

        private Material() { }

        public Material(Material source)
        {
            name = source.name;
            foreach (var p in source.colors) colors[p.Key] = p.Value;
            foreach (var p in source.floats) floats[p.Key] = p.Value;
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : Color.white;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var f) ? f : 0f;

        internal static Material CreateDefault() => new Material { name = "Default-Material" };
    }
}
