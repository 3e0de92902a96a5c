/*
 * Fetches remote config values from Firebase after a delay and overlays them onto configs marked
 * remote. Init starts the delayed fetch. When fetched values are activated, OnChanged is raised,
 * and ConfigModel answers by calling TryApplyRemote on each config.
 */
using System;
using System.Collections;
using System.Threading.Tasks;
using Firebase.RemoteConfig;
using JetBrains.Annotations;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;
using Debug = UnityEngine.Debug;

namespace PrineRex.Config
{
    [UsedImplicitly]
    public class FirebaseRemoteConfigService : IRemoteConfigService
    {
        public UnityAction OnChanged { get; set; }

        public void Init()
        {
            // Debug builds turn on developer mode in the Firebase settings before any fetch.
            if (Debug.isDebugBuild)
            {
                ConfigSettings configSettings = new ConfigSettings
                {
                    IsDeveloperMode = true
                };
                FirebaseRemoteConfig.Settings = configSettings;
            }

            CoroutineManager.StartCoroutine(FetchCor());
        }

        public void TryApplyRemote(AbstractConfig config)
        {
            if (config != null && config.IsRemote)
            {
                ConfigValue configValue = FirebaseRemoteConfig.GetValue(config.ConfigID);
                // A static-source value means Firebase has neither a fetched nor a default value
                // for this ID, so the asset keeps its own values.
                if (configValue.Source != ValueSource.StaticValue)
                {
                    try
                    {
                        config.ApplyJson(configValue.StringValue);
                    }
                    catch (ArgumentException e)
                    {
                        // Only an ArgumentException from ApplyJson is caught and logged; other
                        // exception types propagate to the caller.
                        Debug.LogWarning(e.Message);
                    }
                }
            }
        }

        private IEnumerator FetchCor()
        {
            yield return new WaitForSeconds(fetchDelay);
            FirebaseRemoteConfig
                    .FetchAsync(TimeSpan.FromSeconds(fetchDelay))
                    .ContinueWith(OnFetched);
        }

        private void OnFetched(Task task)
        {
            Debug.Log("[Config] Remote configs fetched.");
            // The continuation runs whether or not the fetch succeeded; the change is raised only
            // when ActivateFetched reports that fetched values were activated.
            if (FirebaseRemoteConfig.ActivateFetched())
            {
                OnChanged.Dispatch();
            }
        }

        private float fetchDelay
        {
            // Seconds: 10 in debug builds and 300 otherwise, used both as the start delay and as
            // the fetch cache expiration.
            get { return Debug.isDebugBuild ? 10 : 300; }
        }
    }
}
