/*
 * Slides the top bar in or out by tweening its anchored Y to 0 or 600, killing any running slide
 * first.
 */
using DG.Tweening;
using PrineRex.Strange;

namespace PrineRex.Tab
{
	public class TopBar : TapView
	{
		public void SetVisible(bool visible)
		{
			var rectTransform = GetComponent<UnityEngine.RectTransform>();

			rectTransform.DOKill();
			rectTransform.DOAnchorPosY(visible ? 0 : 600, 0.3f).SetEase(Ease.OutBack);
		}
	}
}
