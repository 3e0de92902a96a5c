/*
 * Keeps the gameplay camera disabled until it is asked to run. On Refresh the camera renders into
 * a new screen-sized RenderTexture instead of the screen, and both that texture and the camera's
 * raycaster are exposed for another view to display and forward input to.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace PrineRex.Gameplay
{
    [RequireComponent(typeof(Camera), typeof(BaseRaycaster))]
    public class GameplayCamera : MonoBehaviour
    {
        private RenderTexture texture;
        
        public BaseRaycaster Raycaster => GetComponent<BaseRaycaster>();

        public RenderTexture RenderTexture => texture;

        private void Awake()
        {
            Deactivate();
        }

        public void Activate()
        {
            GetComponent<Camera>().enabled = true;
        }

        public void Deactivate()
        {
            GetComponent<Camera>().enabled = false;
        }

        public void Refresh()
        {
            // A depth value of 0 creates the texture without a depth buffer.
            texture = new RenderTexture(Screen.width, Screen.height, 0);
            texture.width = Screen.width;
            texture.height = Screen.height;
            GetComponent<Camera>().targetTexture = texture;
            // Expects an AudioListener on this GameObject, but it is not among the required
            // components.
            GetComponent<AudioListener>().enabled = false;
        }

        private void OnDestroy()
        {
            // The texture is detached from the camera before it is destroyed, so the camera never
            // points at a destroyed texture.
            GetComponent<Camera>().targetTexture = null;
            Destroy(texture);
        }
    }
}
