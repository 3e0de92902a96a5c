using PrineRex.Utils.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace PrineRex.Strange
{
    /// <summary>
    /// A view that raises OnClick on a pointer click while it is interactable and input is
    /// enabled. It shrinks a little while pressed, and pulses while cta is set.
    /// </summary>
    public class TapButton : TapView, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
    {
        public UnityAction OnClick;

        /// <summary>
        /// Call-to-action reminder: the button pulses while set.
        /// </summary>
        public bool cta;

        private const float PressedScale = 0.95f;

        private CanvasGroup canvasGroup;
        private Vector3 restScale;
        private bool pressed;
        private bool pulsing;

        /// <summary>
        /// The CanvasGroup on this object, or null.
        /// </summary>
        protected CanvasGroup CanvasGroup
        {
            get
            {
                if (canvasGroup == null)
                {
                    canvasGroup = GetComponent<CanvasGroup>();
                }
                return canvasGroup;
            }
        }

        /// <summary>
        /// Follows the CanvasGroup; without one the button is always interactable.
        /// </summary>
        public virtual bool Interactable
        {
            get { return CanvasGroup == null || CanvasGroup.interactable; }
            set { if (CanvasGroup != null) CanvasGroup.interactable = value; }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (Interactable && TapInput.Enabled && OnClick != null)
            {
                OnClick();
            }
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (!Interactable || pressed || pulsing)
            {
                return;
            }
            pressed = true;
            restScale = transform.localScale;
            transform.localScale = restScale * PressedScale;
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (pressed)
            {
                pressed = false;
                transform.localScale = restScale;
            }
        }

        private void Update()
        {
            if (cta && !pressed)
            {
                if (!pulsing)
                {
                    pulsing = true;
                    restScale = transform.localScale;
                }
                transform.localScale = restScale * (1f + 0.06f * Mathf.Abs(Mathf.Sin(Time.time * Mathf.PI)));
            }
            else if (pulsing && !cta)
            {
                pulsing = false;
                transform.localScale = restScale;
            }
        }
    }
}
