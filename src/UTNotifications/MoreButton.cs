using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UTNotifications
{
    /// <summary>
    /// A button that displays the current View's popup when it is clicked.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class MoreButton : MonoBehaviour
    {
        /// <summary>
        /// Stores pertinent information about a popup menu item and its action.
        /// </summary>
        public struct PopupMenuItem
        {
            public readonly string label;
            public readonly UnityAction action;

            public PopupMenuItem(string label, UnityAction action)
            {
                this.label = label;
                this.action = action;
            }
        }

        /// <summary>
        /// The unity gameobject for the popup that will appear upon click.
        /// </summary>
        public GameObject PopupPrefab;

        /// <summary>
        /// The fields are readonly and the struct isn't serializable, so the Inspector can't fill
        /// this. It must be set in code, and be non-null, before a click.
        /// </summary>
        public PopupMenuItem[] MenuItems;

        GameObject popup;

        public static MoreButton FindInstance()
        {
            // Returns the first active instance found, or null if there is none.
            return FindObjectOfType<MoreButton>();
        }

        // Unity Start method hook.
        void Start()
        {
            // Attach a click handler.
            GetComponent<Button>().onClick.AddListener(OnClick);
        }

        /// <summary>
        /// The method to call every time the more button is clicked.
        /// </summary>
        void OnClick()
        {
            // If the popup is active already, hides it.
            if (popup != null)
            {
                // The second click closes the popup. Resetting to null makes the next click build
                // a fresh one.
                Destroy(popup);
                popup = null;
            }
            // Otherwise, shows it.
            else
            {
                // Show the current view's popup, and attach it to the parent canvas of this button.
                popup = Instantiate(PopupPrefab, GetComponentInParent<Canvas>().transform, false);
                // PopupPrefab must carry a Popup component.
                var popupComponent = popup.GetComponent<Popup>();
                foreach (var item in MenuItems)
                {
                    // Items are added in array order.
                    popupComponent.AddItem(item.label, item.action);
                }
            }
        }
    }
}
