using UnityEngine.Events;

namespace PrineRex.DeepLinks
{
    public interface IDeepLinksService
    {
        /// <summary>
        /// Called with the "origin" value of a received link.
        /// </summary>
        UnityAction<string> DeeplinkCallback { get; set; }
        void Initialize();
    }
}
