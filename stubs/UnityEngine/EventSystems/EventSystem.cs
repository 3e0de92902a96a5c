// Stand-in for UnityEngine.EventSystems.EventSystem and BaseRaycaster (Unity UI event system).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
    }

    public class EventSystem : UIBehaviour
    {
        private static EventSystem fallback;
        private GameObject m_CurrentSelected;

        /// <summary>The first active EventSystem in the scene, or a default one when there is none.</summary>
        public static EventSystem current
        {
            get
            {
                EventSystem found = FindObjectsOfType<EventSystem>().FirstOrDefault(e => e != fallback && e.isActiveAndEnabled);
                if (found != null) return found;
                // With no other active, enabled EventSystem, this stub creates one and keeps
                // returning it; Unity's current gives null then.
                if (fallback == null) fallback = new GameObject("EventSystem").AddComponent<EventSystem>();
                return fallback;
            }
        }

        public GameObject currentSelectedGameObject => m_CurrentSelected;

        public void SetSelectedGameObject(GameObject selected) => m_CurrentSelected = selected;
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) => m_CurrentSelected = selected;
    }
}
