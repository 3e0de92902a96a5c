/*
 * Forwards analytics calls to the analytics services registered with it, and is itself one. Each
 * event is written to the Unity log, then sent to every service its exclusion set doesn't name.
 * User properties go to all services. Init, run after injection, subscribes to remote config
 * changes, which set the "ABGroup" property.
 */
using System;
using System.Collections.Generic;
using Firebase.RemoteConfig;
using JetBrains.Annotations;
using PrineRex.Config;
using UnityEngine;

namespace PrineRex.Analytics
{
    [UsedImplicitly]
    public class AnalyticsModel : IAnalyticsService
    {
        [Inject]
        private IRemoteConfigService remoteConfigService;
        public string ServiceID { get; private set; }

        private readonly List<IAnalyticsService> services = new List<IAnalyticsService>();

        [PostConstruct]
        public void Init()
        {
            remoteConfigService.OnChanged += OnRemoteConfigChanged;
        }

        private void OnRemoteConfigChanged()
        {
            var value = FirebaseRemoteConfig.GetValue("ABGroup");
            // Only a value fetched from the server counts; default or static sources fall back to
            // "Default".
            if (value.Source == ValueSource.RemoteValue)
            {
                SetUserProperty("ABGroup", FirebaseRemoteConfig.GetValue("ABGroup").StringValue);
            }
            else
            {
                SetUserProperty("ABGroup", "Default");
            }
        }

        /// <summary>
        /// Services are called in the order added, and a service added twice receives every call
        /// twice.
        /// </summary>
        public void AddService(IAnalyticsService service)
        {
            services.Add(service);
        }

        public void LogEvent(AnalyticsEvent e)
        {
            DebugLog(e);
            foreach (var service in this.services)
            {
                // With an empty exclusion set, every registered service gets the event.
                if (!e.excludedServices.Contains(service.ServiceID))
                {
                    service.LogEvent(e);
                }
            }
        }

        public void SetUserProperty(string name, string value)
        {
            foreach (var service in this.services)
            {
                service.SetUserProperty(name, value);
            }
        }

        private static void DebugLog(AnalyticsEvent e)
        {
            // Builds one "key=value" line per parameter, so an event with no parameters logs an
            // empty second part.
            var paramStr = string.Empty;
            foreach (var pair in e.parameters)
            {
                paramStr += $"{pair.Key}={pair.Value}\n";
            }
            Debug.LogFormat("[Analytics] Logging analytics event: {0}\n{1}", e.eventName, paramStr);
        }
    }
}
