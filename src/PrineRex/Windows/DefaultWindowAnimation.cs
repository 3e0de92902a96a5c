/*
 * Slides a window in from above its parent while shrinking a vertical stretch and fading in, and
 * slides it out below with the reverse motion. Both directions join three 0.3-second DOTween
 * tweens into one sequence, so they run together, and the offscreen distance comes from the
 * parent's and the window's heights.
 */
using System.Collections;
using DG.Tweening;
using PrineRex.Utils.Behaviours;
using UnityEngine;

namespace PrineRex.Windows {

  public class DefaultWindowAnimation : IWindowAnimation {

    private const float DURATION = 0.3f;
    private const float SCALE = 1.5f;

    private readonly RectTransform rectTransform;
    private readonly RectTransform parentRectTransform;
    private readonly CanvasGroup canvasGroup;

    public DefaultWindowAnimation(RectTransform rectTransform, CanvasGroup canvasGroup) {
      this.rectTransform = rectTransform;
      // Null when the parent is not a RectTransform; OffscreenPosition then yields 0, so the
      // window only scales and fades.
      this.parentRectTransform = rectTransform.parent as RectTransform;
      this.canvasGroup = canvasGroup;
    }

    public float Show() {
      canvasGroup.alpha = 0;
      CoroutineManager.StartCoroutine(ShowCor());
      return DURATION;
    }

    private IEnumerator ShowCor() {
      yield return new WaitForEndOfFrame();
      yield return new WaitForEndOfFrame();
      yield return new WaitForEndOfFrame();
      // Unity's overloaded null check also catches a window destroyed during the three frames
      // waited above.
      if (rectTransform != null) {
        rectTransform.localPosition = new Vector3(0, OffscreenPosition, 0);
        rectTransform.localScale = new Vector3(1, SCALE, 1);

        DOTween.Sequence()
               .Join(rectTransform.DOLocalMoveY(0, DURATION).SetEase(Ease.OutBack, 2f))
               .Join(rectTransform.DOScaleY(1, DURATION).SetEase(Ease.OutQuart))
               .Join(canvasGroup.DOFade(1, DURATION).SetEase(Ease.OutQuart));
      }
    }

    public float Hide() {
      return DOTween.Sequence()
                    .Join(rectTransform.DOLocalMoveY(-OffscreenPosition, DURATION).SetEase(Ease.InBack, 2f))
                    .Join(rectTransform.DOScaleY(SCALE, DURATION).SetEase(Ease.InQuart))
                    .Join(canvasGroup.DOFade(0, DURATION).SetEase(Ease.InQuart))
                    .Duration();
    }


    /// <summary>
    /// Half of both heights, e.g. (1920 + 800) / 2 = 1360; with centered anchors and pivots the
    /// window then sits just past the parent's edge.
    /// </summary>
    private float OffscreenPosition => parentRectTransform == null || rectTransform == null
        ? 0 : (parentRectTransform.sizeDelta.y + rectTransform.sizeDelta.y) / 2;

  }
}
