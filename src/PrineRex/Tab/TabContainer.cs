/*
 * Maps each child TabView by its tab type and switches tabs through the sibling ScreenContainer.
 * ShowTab enables the target tab before starting the transition, and when a transition completes
 * every other tab is deactivated and OnTabShown is raised. A tab's screen index is its sibling
 * position under this object.
 */
using System.Collections.Generic;
using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;

namespace PrineRex.Tab
{
	[RequireComponent(typeof(ScreenContainer))]
	public class TabContainer : MonoBehaviour
	{
		public UnityAction<TabType> OnTabShown;
		
		private readonly Dictionary<TabType, TabView> tabMap = new Dictionary<TabType, TabView>();

		private void Awake()
		{
			CreateTabMap();
		}

		private void OnEnable()
		{
			var screenContainer = GetComponent<ScreenContainer>();
			screenContainer.OnTransitionComplete += OnTransitionComplete;
		}

		private void OnDisable()
		{
			var screenContainer = GetComponent<ScreenContainer>();
			screenContainer.OnTransitionComplete -= OnTransitionComplete;
		}

		private void OnTransitionComplete(int index)
		{
			// The child at the transition's index must carry a TabView.
			var tabView = transform.GetChild(index).GetComponent<TabView>();
			
			foreach (var tab in tabMap.Values)
			{
				if (tab != tabView)
				{
					tab.Deactivate();
				}
			}
			
			OnTabShown.Dispatch(tabView.tabType);
		}

		public bool ShowTab(TabType tabType, bool animate = true)
		{
			// The target is enabled first so it renders while the transition runs; other tabs are
			// turned off only once it completes.
			tabMap[tabType].Activate();
			
			return GetComponent<ScreenContainer>().ShowScreen(GetIndex(tabType), animate);
		}

		private void CreateTabMap()
		{
			var views = GetComponentsInChildren<TabView>();
			
			foreach (var view in views)
			{
				// Dictionary.Add throws if two child views share a tab type.
				tabMap.Add(view.tabType, view);
			}
		}

		private int GetIndex(TabType tabType)
		{
			return tabMap[tabType].transform.GetSiblingIndex();
		}
	}
}
