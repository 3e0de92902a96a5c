/*
 * Shows a tab badge and clears it once the player can see it. While enabled, the badge is
 * registered with TabNotification, and a coroutine checks its visibility every half second.
 * SetActive turns the badge on or off through Activate and Deactivate. A non-persistent badge is
 * deactivated on each check that finds it on screen, and OnVisible fires when it first becomes
 * seen while active.
 */
using System.Collections;
using PrineRex.Tab;
using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;

namespace PrineRex.TabNotifications
{
    public class UINotification : AbstractUINotification
    {
        [SerializeField] private bool persistent = false;
        /// <summary>
        /// Persistent badges, and a badge not yet made active (the collapse in Awake), hide with no
        /// delay; the rest wait one second after being seen.
        /// </summary>
        protected override float HideDelay => persistent || !isActive ? 0f : 1f;
        private bool isActive = false;
        /// <summary>
        /// Holds the result of the previous check, so OnVisible fires only when the badge goes from
        /// unseen to seen.
        /// </summary>
        private bool isVisible = false;
        /// <summary>
        /// The canvas is cached on first use; if the lookup gives null, the next read looks it up
        /// again.
        /// </summary>
        private Canvas ParentCanvas
        {
            get
            {
                if (parentCanvas == null)
                {
                    parentCanvas = rectTransform.GetParentCanvas();
                }
                return parentCanvas;
            }
        }
        private Canvas parentCanvas;
        private bool initialized = false;
        private TabType tabType = TabType.Gameplay;
        /// <summary>
        /// The tab type is read once from the nearest TabView above, and later reads return the
        /// cached value.
        /// </summary>
        public TabType TabType
        {
            get
            {
                if (!initialized)
                {
                    initialized = true;
                    var view = GetComponentInParent<Tab.TabView>();
                    tabType = view.tabType;
                }
                return tabType;
            }
        }

        public UnityAction OnVisible;
        private void OnEnable()
        {
            this.StartCoroutine(CheckRendererVisible());
            TabNotification.AddUINotification(this);
        }

        private void OnDisable()
        {
            this.StopAllCoroutines();
            TabNotification.RemoveUINotification(this);
        }

        IEnumerator CheckRendererVisible()
        {
            while (true)
            {
                yield return new WaitForSeconds(0.5f);
                // Visible means the pivot lies inside the canvas pixel rect and that canvas is
                // active and enabled.
                if (rectTransform.IsVisible() && ParentCanvas != null && ParentCanvas.isActiveAndEnabled)
                {
                    if (IsActive && !isVisible)
                    {
                        OnVisible.Dispatch();
                    }
                    isVisible = true;
                    if (!persistent)
                    {
                        Deactivate();
                    }
                }
                else
                {
                    isVisible = false;
                }
            }
        }

        /// <summary>
        /// Calls Deactivate only on a change from true to false and Activate only on a change from
        /// false to true; passing the current value again only stores it.
        /// </summary>
        public void SetActive(bool active)
        {
            if (isActive && !active)
            {
                Deactivate();
            }

            if (!isActive)
            {
                if (active)
                {
                    Activate();
                }
            }

            isActive = active;
        }
    }
}
