using UnityEngine.Events;

namespace PrineRex.Config
{
    public interface IRemoteConfigService
    {
        /// <summary>
        /// Called when new remote values have been activated.
        /// </summary>
        UnityAction OnChanged { get; set; }
        void Init();
        /// <summary>
        /// Overwrites the config with its remote values, if there are any.
        /// </summary>
        void TryApplyRemote(AbstractConfig config);
    }
}
