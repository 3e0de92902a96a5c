/*
 * Loads every config asset from Resources, keeps one per concrete type for typed lookup, and
 * overlays remote values onto configs marked remote. Init must run before GetConfig or
 * GetAllConfigs because it builds the map. It subscribes to the remote service first, so a later
 * fetch re-applies remote values one config per frame and then raises ConfigChangedSignal once.
 */
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using PrineRex.Utils.Behaviours;
using UnityEngine;

namespace PrineRex.Config
{
    [UsedImplicitly]
    public class ConfigModel
    {
        [Inject]
        private IRemoteConfigService remoteConfigService;

        [Inject]
        private ConfigChangedSignal configChanged;
        
        private AbstractConfig[] configs;
        private Dictionary<System.Type, AbstractConfig> configMap;

        public void Init()
        {
            remoteConfigService.OnChanged += OnRemoteChanged;
            remoteConfigService.Init();
            // An empty path loads every AbstractConfig asset under any Resources folder.
            BuildConfigMap(Resources.LoadAll<AbstractConfig>(string.Empty));
            configChanged.Dispatch();
        }

        public T GetConfig<T>() where T : AbstractConfig
        {
            System.Type type = typeof(T);
            if (!configMap.ContainsKey(type))
            {
                Debug.LogErrorFormat("Config of type: {0} not found.", type.Name);
                return null;
            }

            return configMap[type] as T;
        }
        public List<AbstractConfig> GetAllConfigs()
        {
            // Returns a copy, so callers editing the list do not change the map.
            return new List<AbstractConfig>(configMap.Values);
        }

        private void BuildConfigMap(AbstractConfig[] configs)
        {
            this.configs = configs;
            configMap = new Dictionary<System.Type, AbstractConfig>();
            foreach (AbstractConfig config in configs)
            {
                System.Type type = config.GetType();
                if (config.IsRemote)
                {
                    remoteConfigService.TryApplyRemote(config);
                }
                // The first asset of a type wins unless it is a placeholder. For example,
                // placeholder A followed by real B of the same type leaves B in the map. Remote
                // values are applied to all loaded configs, even ones not kept here.
                if (!configMap.ContainsKey(type) || configMap[type].IsPlaceholder)
                {
                    configMap[type] = config;
                }
            }
        }

        private void OnRemoteChanged()
        {
            CoroutineManager.StartCoroutine(TryApplyRemoteCor());
        }

        private IEnumerator TryApplyRemoteCor()
        {
            foreach (AbstractConfig config in configs)
            {
                remoteConfigService.TryApplyRemote(config);
                // Spreads the work across frames; the change signal fires only after the last
                // config.
                yield return new WaitForEndOfFrame();
            }
            configChanged.Dispatch();
        }
    }
}
