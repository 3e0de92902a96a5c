using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace PrineRex.Utils.Physics
{
    /// <summary>
    /// Passes pointer presses on this object (hit through its 2D collider) to PointerDown.
    /// </summary>
    public class Collider2DCallbacksHandler : MonoBehaviour, IPointerDownHandler
    {
        public event UnityAction<PointerEventData> PointerDown;

        public void OnPointerDown(PointerEventData eventData)
        {
            if (PointerDown != null)
            {
                PointerDown(eventData);
            }
        }
    }
}
