/*
 * Each LateUpdate publishes this object's world rect as TApi.SafeArea, moved so that its position
 * is relative to the position of another RectTransform.
 */
using UnityEngine;
using PrineRex.Utils.Extensions;

namespace PrineRex.Api
{
	public class GameplaySafeArea : MonoBehaviour
	{
		[SerializeField] private RectTransform relativeTo;

		private void LateUpdate()
		{
			Apply();
		}

		private void Apply()
		{
			var safeArea = MyTransform.GetWorldRect();
			safeArea.position -= relativeTo.GetWorldRect().position;
			TApi.SafeArea = safeArea;
		}

		private RectTransform MyTransform => GetComponent<RectTransform>();
	}
}
