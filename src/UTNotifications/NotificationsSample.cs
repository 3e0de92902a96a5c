using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace UTNotifications
{
    /// <summary>
    /// The example scene's own part: sets the more button's menu items (they can only be set in
    /// code), schedules on the send button and initializes the manager after a short delay.
    /// </summary>
    public class NotificationsSample : MonoBehaviour
    {
        public MoreButton MoreButton;
        public Button SendButton;
        public InputField Title;
        public Toggle Repeat;
        public ValidatedInputField Id;
        public float InitializeDelay = 1;

        void Awake()
        {
            MoreButton.MenuItems = new[]
            {
                new MoreButton.PopupMenuItem("Cancel all", Manager.Instance.CancelAllNotifications),
                new MoreButton.PopupMenuItem("List scheduled", () => Debug.Log($"[sample] {Manager.Instance.Scheduled.Count} scheduled")),
            };
            SendButton.onClick.AddListener(() => Manager.Instance.ScheduleNotification(
                DateTime.Now.AddMinutes(1), Title.text, Repeat.isOn ? "repeating" : "once", int.Parse(Id.text)));
        }

        IEnumerator Start()
        {
            yield return new WaitForSeconds(InitializeDelay);
            Manager.Instance.Initialize(false);
        }
    }
}
