using UnityEngine;
using UI = UnityEngine.UI;

namespace UTNotifications
{
    /// <summary>
    /// An abstraction for our toggle switches that remembers the last value selected in it.
    /// </summary>
    [RequireComponent(typeof(UI.Toggle))]
    public class RememberValueToggle : MonoBehaviour
    {
        UI.Toggle toggle;
        string uniqueName;

        /// <summary>
        /// Initializes the toggle.
        /// </summary>
        void Awake()
        {
            // Get this component.
            toggle = GetComponent<UI.Toggle>();

            // Generate a unique name based on the current project window element path.
            uniqueName = SampleUtils.UniqueName(transform);

            // Load the related field value from the preferences.
            // If no value has been set before, it will default to the actual value in the toggle.
            toggle.isOn = PlayerPrefs.GetInt(uniqueName, toggle.isOn ? 1 : 0) != 0;

            // Connect to the toggle events.
            toggle.onValueChanged.AddListener(OnValueChanged);
        }

        void OnValueChanged(bool value)
        {
            // Set the related preferences file.
            PlayerPrefs.SetInt(uniqueName, value ? 1 : 0);
        }
    }
}
