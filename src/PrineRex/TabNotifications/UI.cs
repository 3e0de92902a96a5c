/*
 * Base behaviour for badge notifications that scale in and out and pulse a highlight color. It
 * also holds a tab badge that shows while any registered UINotification for its tab is active.
 * Activate and Deactivate check the showing flag, so repeated calls do not restart tweens.
 * IsActive stays true until the hide tween ends. TabNotification polls a shared static list every
 * frame.
 */
using System.Collections.Generic;
using DG.Tweening;
using PrineRex.Strange;
using PrineRex.Tab;
using PrineRex.UI;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.TabNotifications
{
	public abstract class AbstractUINotification : TapView
	{
		[Inject] protected UIColorConfig uiColorConfig;
		
		[SerializeField] private Graphic ctaTarget;

		protected RectTransform rectTransform;
		
		private Color baseColor;
		/// <summary>
		/// Starts true so the Deactivate call in Awake actually runs and collapses the badge.
		/// </summary>
		private bool showing = true;
		private bool active;

		public bool IsActive { get { return active; } }

		protected abstract float HideDelay { get; }

		protected override void Awake()
		{
			baseColor = ctaTarget.color;
			
			rectTransform = GetComponent<RectTransform>();
			
			base.Awake();

			Deactivate();
		}

		protected virtual void Update()
		{
			// PingPong over twice the real time swings the blend from 0 to 1 and back once per
			// second.
			ctaTarget.color = Color.Lerp(baseColor, uiColorConfig.cta1Color, Mathf.PingPong(Time.realtimeSinceStartup * 2f, 1f));
		}

		protected void Activate()
		{
			if (showing)
			{
				return;
			}
			
			transform.DOKill();
			transform.DOScale(1f, 0.1f);

			showing = true;
			active = true;
		}

		protected void Deactivate()
		{
			if (!showing)
			{
				return;
			}
			
			transform.DOKill();
			transform.DOScale(0f, 0.1f)
				.SetDelay(HideDelay)
				.OnComplete(SetActiveFalse);

			showing = false;
		}

		private void SetActiveFalse()
		{
			active = false;
		}
	}

	public class TabNotification : AbstractUINotification
	{
		private static readonly List<UINotification> notifications = new List<UINotification>();

		private TabType tabType;

		protected override void Awake()
		{
			// The tab type comes from the enclosing TabToggle, so Awake throws if there is none.
			tabType = GetComponentInParent<TabToggle>().tabType;
			
			base.Awake();
		}

		public static void AddUINotification(UINotification notification)
		{
			notifications.Add(notification);
		}

		public static void RemoveUINotification(UINotification notification)
		{
			notifications.Remove(notification);
		}

		protected override void Update()
		{
			Refresh();
			
			base.Update();
		}

		private void Refresh()
		{
			foreach (var notification in notifications)
			{
				// One active notification for this tab is enough to show the badge.
				if (notification.TabType == tabType && notification.IsActive)
				{
					Activate();
					return;
				}
			}

			Deactivate();
		}

		/// <summary>
		/// Tab badges start hiding with no delay.
		/// </summary>
		protected override float HideDelay { get { return 0f; } }
	}
}
