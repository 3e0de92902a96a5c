using UnityEngine;
using UnityEngine.UI;

namespace UTNotifications
{
    /// <summary>
    /// A simple mono behaviour that makes a text on a button change color when the button is
    /// enabled or disabled.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class ButtonHelper : MonoBehaviour
    {
        public Color DisabledColor = new Color(0.462f, 0.482f, 0.494f);

        Button button;
        Text text;
        Color initialColor;
        /// <summary>
        /// Starts true, so a button that is disabled from the start is recolored on its first
        /// Update.
        /// </summary>
        bool lastInteractable = true;

        // Variable initialization.
        void Start()
        {
            button = GetComponent<Button>();
            text = transform.GetComponentInChildren<Text>();
            // Captured at Start, so this is treated as the enabled color.
            initialColor = text.color;
        }

        // Every frame update.
        void Update()
        {
            // Check a cached 'interactable' flag (ie. only if it's changed).
            if (lastInteractable != button.interactable)
            {
                // Update the cached 'interactable' flag.
                lastInteractable = button.interactable;

                // Assigned only when interactable changes, not on every frame.
                text.color = !lastInteractable ? DisabledColor : initialColor;
            }
        }
    }
}
