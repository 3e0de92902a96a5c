using UnityEngine;

using UI = UnityEngine.UI;

namespace UTNotifications
{
    /// <summary>
    /// An abstraction for our input fields that remembers the last value entered in it.
    /// </summary>
    [RequireComponent(typeof(UI.InputField))]
    public class RememberValueInputField : MonoBehaviour
    {
        UI.InputField inputField;
        string uniqueName;

        // Initialize input field.
        void Awake()
        {
            // Get this component.
            inputField = GetComponent<UI.InputField>();

            // Generate a unique name based on the current project window element path.
            uniqueName = SampleUtils.UniqueName(transform);
            
            // Load the related field text from the preferences.
            // If no value has been set before, it will default to the actual value in the input field.
            inputField.text = PlayerPrefs.GetString(uniqueName, inputField.text);

            // Connect to the input field events.
            inputField.onEndEdit.AddListener(OnEndEdit);
        }

        /// <summary>
        /// Saved only when editing ends, not on each keystroke.
        /// </summary>
        void OnEndEdit(string value)
        {
            // Set the related preferences file on edit end.
            PlayerPrefs.SetString(uniqueName, value);
        }
    }
}
