// Stand-in for the UTNotifications plugin (Manager, ReceivedNotification, Settings, and the SampleUtils of its
// sample scripts): scheduled local notifications are kept in memory and printed when scheduled or cancelled;
// nothing is delivered; a click is reported when a test calls Click, and once, on the frame after the first Initialize,
// for the id in NOTIFICATION_OPENED_ID (the notification the program was opened from). As in the plugin, the Manager is a component on its own object kept across
// scenes ("UTNotificationsManager"), made on first use, so a fresh engine has a fresh, uninitialized manager.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UTNotifications
{
    public class ReceivedNotification
    {
        public int id;
    }

    public class Manager : MonoBehaviour
    {
        public delegate void OnNotificationClickedHandler(ReceivedNotification notification);

        static Manager instance;

        public static Manager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("UTNotificationsManager").AddComponent<Manager>();
                    DontDestroyOnLoad(instance.gameObject);
                }
                return instance;
            }
        }

        public event OnNotificationClickedHandler OnNotificationClicked;
        public event Action OnInitialized;

        public bool Initialized { get; private set; }

        /// <summary>What is scheduled, by id (a new schedule under the same id replaces the old one).</summary>
        public readonly SortedDictionary<int, (DateTime time, string title, string text)> Scheduled = new();

        public bool Initialize(bool willHandleReceivedNotifications, int startId = 0, bool incrementalId = false)
        {
            bool first = !Initialized;
            Initialized = true;
            Debug.Log("[notifications] initialized");
            OnInitialized?.Invoke();
            if (first && int.TryParse(Environment.GetEnvironmentVariable("NOTIFICATION_OPENED_ID"), out int id))
                opened = id;
            return true;
        }

        int? opened;

        void Update()
        {
            if (opened is int id) { opened = null; Click(id); }
        }

        public void ScheduleNotification(DateTime triggerDateTime, string title, string text, int id)
        {
            Scheduled[id] = (triggerDateTime, title, text);
            Debug.Log($"[notifications] scheduled #{id} at {triggerDateTime:yyyy-MM-dd HH:mm} '{title}' '{text}'");
        }

        /// <summary>Reports a tap on notification id, as the plugin does when the app is opened from one.</summary>
        public void Click(int id)
        {
            Debug.Log($"[notifications] clicked #{id}");
            OnNotificationClicked?.Invoke(new ReceivedNotification { id = id });
        }

        public void HideAllNotifications() { }

        public void CancelAllNotifications()
        {
            Debug.Log($"[notifications] cancelled all ({Scheduled.Count})");
            Scheduled.Clear();
        }
    }

    public class Settings
    {
        public static Settings Instance { get; } = new Settings();
        public bool PushNotificationsEnabledFirebase;
        public bool PushNotificationsEnabledAmazon;
    }

    public static class SampleUtils
    {
        /// <summary>A name made of the object's path from its root, e.g. "Canvas/Panel/Title".</summary>
        public static string UniqueName(Transform transform)
        {
            var name = transform.name;
            for (var t = transform.parent; t != null; t = t.parent)
                name = t.name + "/" + name;
            return name;
        }
    }
}
