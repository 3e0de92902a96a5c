using UnityEngine;
using UnityEngine.UI;

namespace UTNotifications
{
    /// <summary>
    /// Automatically enables and disabled the associated button based on whether or not the validated
    /// inputs referenced here are valid.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class ValidatedInputDependent : MonoBehaviour
    {
        /// <summary>
        /// The list of ValidatedInputs that has to be 'true' for the associated input to be
        /// enabled.
        /// </summary>
        public ValidatedInputField[] ValidatedInputFields;
        
        /// <summary>
        /// Indicates whether to allow for input if the push notifications are disabled in settings.
        /// Useful for confirmation buttons.
        /// </summary>
        public bool AllowWhenPushDisabled;

        Button button;

        // Initializes references.
        void Start()
        {
            // When disabled, Update never runs, so the button keeps whatever interactable state it
            // already had.
            if (AllowWhenPushDisabled && !PushNotificationsEnabled())
            {
                // Disables this behaviour until the application is restarted.
                enabled = false;
            }
            else
            {
                button = GetComponent<Button>();
            }
        }

        // Per-frame update.
        void Update()
        {
            // An empty list counts as valid, which leaves the button interactable.
            bool allValid = true;
            foreach (var validatedInput in ValidatedInputFields)
            {
                if (!validatedInput.IsValid())
                {
                    allValid = false;
                    // Stops at the first invalid field.
                    break;
                }
            }

            // Every frame, updates the button's interactivity.
            button.interactable = allValid;
        }

        // Returns true if either FCM or ADM are enabled in the plugin settings.
        bool PushNotificationsEnabled()
        {
            // True when either push service is enabled in the plugin settings.
            return Settings.Instance.PushNotificationsEnabledFirebase ||
                Settings.Instance.PushNotificationsEnabledAmazon;
        }
    }
}
