/*
 * Shows the gameplay scene inside a tab. Refresh finds the scene's GameplayCamera, has it render
 * into a texture, puts that texture on this RawImage and routes pointer raycasts to the camera's
 * raycaster. The camera's enabled state follows this tab's Activate and Deactivate calls, and
 * isActive remembers the latest one so that a camera found later starts in the matching state.
 */
using PrineRex.Tab;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Gameplay
{
    [RequireComponent(typeof(GameplayRaycaster))]
    [RequireComponent(typeof(RawImage))]
    public class GameplayView : TabView
    {
        private GameplayCamera gameplayCamera;
        
        /// <summary>
        /// Starts as true, so a Refresh that runs before any Deactivate enables the camera.
        /// </summary>
        private bool isActive = true;

        public void Refresh()
        {
            gameplayCamera = FindObjectOfType<GameplayCamera>();
            
            if (gameplayCamera == null)
            {
                Debug.LogError("[Gameplay] GameplayCamera not found. Make sure to add this script to the main camera inside Gameplay scene.");
                return;
            }

            if (isActive)
            {
                gameplayCamera.Activate();
            }
            else
            {
                gameplayCamera.Deactivate();
            }
            
            gameplayCamera.Refresh();

            GetComponent<GameplayRaycaster>().SetTargetRaycaster(gameplayCamera.Raycaster);
            
            // This has to be read after gameplayCamera.Refresh, because that call replaces the
            // texture returned here.
            GetComponent<RawImage>().texture = gameplayCamera.RenderTexture;
            // A white tint shows the rendered texture in its own colours.
            GetComponent<RawImage>().color = Color.white;
        }

        public override void Activate()
        {
            isActive = true;

            if (gameplayCamera != null)
            {
                gameplayCamera.Activate();
            }
            
            base.Activate();
        }

        public override void Deactivate()
        {
            isActive = false;

            if (gameplayCamera != null)
            {
                gameplayCamera.Deactivate();
            }
            
            base.Deactivate();
        }
    }
}
