// Stand-in for UnityEngine.Camera (Unity engine): an orthographic camera at its transform,
// looking along its forward axis; screen pixels map to world units by orthographicSize.
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture;

        /// <summary>The first enabled camera in the scene.</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled);

        public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
        public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
        public Rect pixelRect => new Rect(0f, 0f, pixelWidth, pixelHeight);
        public float aspect => pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight;

        private float UnitsPerPixel => pixelHeight == 0 ? 0f : 2f * orthographicSize / pixelHeight;

        /// <summary>x, y in pixels from the bottom left; z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var local = new Vector3((position.x - pixelWidth / 2f) * UnitsPerPixel, (position.y - pixelHeight / 2f) * UnitsPerPixel, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float k = UnitsPerPixel == 0f ? 0f : 1f / UnitsPerPixel;
            return new Vector3(local.x * k + pixelWidth / 2f, local.y * k + pixelHeight / 2f, local.z);
        }
    }
}
