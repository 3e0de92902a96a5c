/*
 * Fades a window's CanvasGroup in or out over 0.2 seconds and reports the tween's length to the
 * caller.
 */
using DG.Tweening;
using UnityEngine;

namespace PrineRex.Windows {
  public class FadeWindowAnimation : IWindowAnimation {

    private const float DURATION = 0.2f;

    private readonly CanvasGroup canvasGroup;

    public FadeWindowAnimation(CanvasGroup canvasGroup) {
      this.canvasGroup = canvasGroup;
    }

    public float Show() {
      // Starts from transparent so a show always fades in fully.
      canvasGroup.alpha = 0;
      return canvasGroup.DOFade(1, DURATION).Duration();
    }

    public float Hide() {
      return canvasGroup.DOFade(0, DURATION).Duration();
    }

  }
}
