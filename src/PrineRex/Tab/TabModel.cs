/*
 * Tracks the active tab by asking a TabContainer found in the scene to switch tabs, dispatching
 * the showing signal when a switch succeeds and relaying the container's shown event as the shown
 * signal.
 */
using JetBrains.Annotations;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.Events;

namespace PrineRex.Tab {
    [UsedImplicitly]
    public class TabModel {
        [Inject]
        TabShowingSignal tabShowing;

        [Inject]
        TabShownSignal tabShown;

        readonly TabContainer tabContainer;

        public TabModel() {
            // With no TabContainer in the scene this returns null, so subscribing on the next line
            // throws.
            tabContainer = Object.FindObjectOfType<TabContainer>();
            tabContainer.OnTabShown += OnTabShown;
        }

        public TabType currentTab { get; private set; }

        public bool ShowTab(TabType tabType, bool animate = true) {
            // The first call always reaches the container, even when tabType equals currentTab's
            // default value.
            if (initialized && (currentTab == tabType))
                return false;

            initialized = true;
            var result = tabContainer.ShowTab(tabType, animate);
            if (result) {
                // currentTab changes only when the container accepts the switch.
                currentTab = tabType;
                tabShowing.Dispatch(tabType);
            }

            return result;
        }

        void OnTabShown(TabType tabType) {
            tabShown.Dispatch(tabType);
        }

        bool initialized;
    }
}
