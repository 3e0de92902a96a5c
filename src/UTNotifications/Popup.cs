using UnityEngine;
using UnityEngine.Events;
using UI = UnityEngine.UI;

namespace UTNotifications
{
    /// <summary>
    /// Displays a list of commands available for a specific view.
    /// </summary>
    public class Popup : MonoBehaviour
    {
        /// <summary>
        /// The unity gameobject of the prefab to use for each button inside the popup.
        /// This way, we can configure the style of the items efficiently from within the Unity editor.
        /// </summary>
        public GameObject ItemPrefab;

        /// <summary>
        /// Adds a single button in the popup with a text label and an action.
        /// </summary>
        public void AddItem(string label, UnityAction action)
        {
            // Instantiate a copy of the item prefab as a child of this dialog.
            var item = Instantiate(ItemPrefab, transform, false);

            // Set the item's label.
            var itemLabel = item.GetComponentInChildren<UI.Text>();
            // The item prefab must contain a Text and a Button. The first of each found in its
            // children is used.
            itemLabel.text = label;

            // Set the item's action.
            var itemButton = item.GetComponentInChildren<UI.Button>();
            // Each item is a new instance, so exactly one listener ends up on each button.
            itemButton.onClick.AddListener(action);
        }
    }
}
