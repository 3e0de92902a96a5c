using System.Collections;
using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;

namespace PrineRex.Tab
{
	/// <summary>
	/// Lays its child screens side by side, one container width apart, and slides them so the
	/// chosen one fills the container. OnTransitionComplete reports the index one frame after an
	/// instant switch, or when the slide ends.
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	public class ScreenContainer : MonoBehaviour
	{
		public UnityAction<int> OnTransitionComplete;

		[SerializeField] private float duration = 0.3f;

		private int current = -1;

		/// <summary>
		/// Returns false, and does nothing, when the screen is already the current one.
		/// </summary>
		public bool ShowScreen(int index, bool animate)
		{
			if (index == current)
			{
				return false;
			}

			current = index;
			StopAllCoroutines();
			StartCoroutine(Slide(index, animate ? duration : 0f));
			return true;
		}

		private IEnumerator Slide(int index, float time)
		{
			var width = GetComponent<RectTransform>().rect.width;
			var start = new float[transform.childCount];
			for (var i = 0; i < start.Length; i++)
			{
				start[i] = ScreenAt(i).anchoredPosition.x;
			}

			var t = 0f;
			do
			{
				yield return null;
				t += Time.deltaTime;
				// Ease out: fast at first, settling at the end.
				var rest = time > 0 ? 1 - Mathf.Clamp01(t / time) : 0;
				var k = 1 - rest * rest * rest;
				for (var i = 0; i < start.Length; i++)
				{
					var position = ScreenAt(i).anchoredPosition;
					position.x = start[i] + ((i - index) * width - start[i]) * k;
					ScreenAt(i).anchoredPosition = position;
				}
			} while (t < time);

			OnTransitionComplete.Dispatch(index);
		}

		private RectTransform ScreenAt(int i)
		{
			return (RectTransform) transform.GetChild(i);
		}
	}
}
