using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Strange
{
    /// <summary>
    /// An on/off display: the active graphic shows while on (in the active colour), the inactive
    /// one while off. The owner sets the state.
    /// </summary>
    public class TapToggle : TapView
    {
        [SerializeField]
        private Graphic activeGraphic;
        [SerializeField]
        private Graphic inactiveGraphic;

        public bool IsActive { get; private set; }

        public void SetActive(bool active)
        {
            IsActive = active;
            if (activeGraphic != null) activeGraphic.gameObject.SetActive(active);
            if (inactiveGraphic != null) inactiveGraphic.gameObject.SetActive(!active);
        }

        public void SetActiveColor(Color color)
        {
            if (activeGraphic != null) activeGraphic.color = color;
        }
    }
}
