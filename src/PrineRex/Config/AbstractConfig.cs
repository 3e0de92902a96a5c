using UnityEngine;
using UnityEngine.Events;
using PrineRex.Utils.Extensions;

namespace PrineRex.Config
{
    /// <summary>
    /// Abstract class which derives from ScriptableObject for serialization.
    /// </summary>
    public abstract class AbstractConfig : ScriptableObject
    {
        /// <summary>
        /// This is used to prevent placeholder configs changing. This is mainly for internal usage.
        /// </summary>
        [SerializeField] private bool isPlaceholder;

        /// <summary>
        /// If target config is from remote.
        /// </summary>
        [SerializeField]
        private bool isRemote;

        /// <summary>
        /// Unique config id to identify config. It will be the type name of config by default.
        /// </summary>
        [SerializeField] [ConfigID]  protected string configID;

        public event UnityAction<AbstractConfig> OnChanged;

        /// <summary>
        /// Default enable event which generates config id if need.
        /// </summary>
        private void OnEnable()
        {
            if (string.IsNullOrEmpty(configID)) configID = GetType().Name;
        }

        /// <summary>
        /// Apply JSon to config. This will dispatch an <c>OnChanged</c> event to listeners.
        /// </summary>
        /// <param name="json">Json string</param>
        public void ApplyJson(string json)
        {
            // Null or empty JSON leaves the config untouched and raises no OnChanged.
            if (string.IsNullOrEmpty(json)) return;

            // Only fields named in the JSON are overwritten; others keep their values. Serialized
            // private fields such as configID and isPlaceholder can be overwritten as well.
            JsonUtility.FromJsonOverwrite(json, this);

            Debug.LogFormat("[Config] Json applied to config: {0}.", configID);

            // Listeners are told after the overwrite, so they read the new values.
            OnChanged.Dispatch(this);
        }

        public bool IsPlaceholder => isPlaceholder;
        public bool IsRemote => isRemote;
        public string ConfigID => configID;
    }
}
