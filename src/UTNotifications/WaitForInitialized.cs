using UnityEngine;

namespace UTNotifications
{
    /// <summary>
    /// Disables a gameobject when it awakes and listen for the Initialized method of the
    /// NotificationManager singleton. When the Manager calls it, the gameObject is re-enabled, waiting
    /// for that event prevents making calls to the SDK before the manager has been initialized.
    /// </summary>
    public class WaitForInitialized : MonoBehaviour
    {
        // ----- Begin Unity Inspector Methods -----
        void Start()
        {
            // If the manager is already initialized, the object simply stays active.
            if (!Manager.Instance.Initialized)
            {
                Manager.Instance.OnInitialized += OnInitialized;
                // Deactivating doesn't destroy the object, so the subscription stays until
                // OnInitialized fires.
                gameObject.SetActive(false);
            }
        }

        void OnDestroy()
        {
            // The manager may already be gone during teardown.
            if (Manager.Instance != null)
            {
                Manager.Instance.OnInitialized -= OnInitialized;
            }
        }
        // ----- End Unity Inspector Methods -----

        // Unregisters this component from the event and re-enables this component.
        void OnInitialized()
        {
            gameObject.SetActive(true);
            // Start runs only once, so reactivating doesn't subscribe again. Unsubscribing here
            // stops later events from calling this.
            Manager.Instance.OnInitialized -= OnInitialized;
        }
    }
}
