/*
 * Adapts the UTNotifications manager to ILocalNotificationsService. Initialize fetches the shared
 * manager instance, subscribes to its click event and initializes it. Each click is then forwarded
 * as the notification's id through NotificationClicked. Clearing and scheduling run as coroutines
 * on CoroutineManager and wait a few frames before calling the manager, so Initialize must run
 * first or notificationsManager is still null.
 */
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Extensions;
using UnityEngine.Events;

namespace PrineRex.LocalNotifications {
    [UsedImplicitly]
    public class UTLocalNotificationsService : ILocalNotificationsService {
        private UTNotifications.Manager notificationsManager;
        /// <summary>
        /// Set once the click handler is subscribed, so the finalizer only unsubscribes after a
        /// subscription.
        /// </summary>
        private bool callbacksAttached;

        public UnityAction<int> NotificationClicked { get; set; }

        public void Initialize() {
            InitializeManager();
        }

        void InitializeManager() {
            notificationsManager = UTNotifications.Manager.Instance;
            notificationsManager.OnNotificationClicked += OnNotificationClicked;
            callbacksAttached = true;
            notificationsManager.Initialize(true, 0, false);
        }

        void OnNotificationClicked(UTNotifications.ReceivedNotification notification) {
            NotificationClicked.Dispatch(notification.id);
        }

        IEnumerator WaitAndClearNotifications() {
            // Each yield of 0 resumes on the next frame, so this waits four frames before hiding
            // shown notifications and cancelling scheduled ones.
            yield return 0;
            yield return 0;
            yield return 0;
            yield return 0;

            notificationsManager.HideAllNotifications();
            notificationsManager.CancelAllNotifications();
        }

        IEnumerator WaitAndScheduleNotifications(List<LocalNotificationData> notifications) {
            // Waits five frames, then schedules each entry with its time, title, text and id; an
            // empty list schedules nothing.
            yield return 0;
            yield return 0;
            yield return 0;
            yield return 0;
            yield return 0;
            foreach (LocalNotificationData data in notifications) {
                notificationsManager.ScheduleNotification(data.notificationTime, data.title, data.text,                                                            data.generalNotificationID);
            }
        }

        public void ClearNotifications() {
            CoroutineManager.StartCoroutine(WaitAndClearNotifications());
        }

        public void ScheduleNotifications(List<LocalNotificationData> notifications) {
            CoroutineManager.StartCoroutine(WaitAndScheduleNotifications(notifications));
        }

        /// <summary>
        /// Removes the click handler only if it was attached and a manager instance was obtained.
        /// </summary>
        ~UTLocalNotificationsService() {
            if (callbacksAttached && notificationsManager != null) {
                notificationsManager.OnNotificationClicked -= OnNotificationClicked;
            }
        }
    }
}
