/*
 * Drives a dimming image: Refresh moves it in the sibling order by window count, tints or hides
 * it, sets whether it blocks clicks and raises OnShow or OnHide. Clicks raise OnClick only when
 * the top window allows hiding by fade click.
 */
using DG.Tweening;
using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using UnityAction = UnityEngine.Events.UnityAction;

namespace PrineRex.Windows {
  [RequireComponent(typeof(Image))]
  public class WindowFade : MonoBehaviour, IPointerClickHandler {

    public UnityAction OnShow;
    public UnityAction OnHide;
    public UnityAction OnClick;

    private bool hideOnClick;
    public bool HideOnClick => hideOnClick;

    private Image image;
    private Image Image {
      get {
        if (image != null) return image;
        return image = GetComponent<Image>();
      }
    }

    [SerializeField]
    private float fadeDuration = 0.15f;
    [SerializeField]
    [Range(0, 1)]
    private float fadeAmount = 0.5f;

    [SerializeField]
    private Color defaultFadeColor = Color.black;

    private void Awake() {
      Image.enabled = false;
    }
    
    public void Refresh(int windowsCount, Window topWindow) {
      // With 3 windows the image becomes sibling 2, before the topmost window if the windows share
      // its parent in opening order; 0 windows clamps to index 0.
      transform.SetSiblingIndex(Mathf.Max(windowsCount - 1, 0));

      // Stops a running fade without completing it, so a pending disable from an earlier hide
      // cannot switch the image off after it is shown again.
      if (DOTween.IsTweening(Image)) {
        Image.DOKill(false);
      }

      if (windowsCount > 0) {
        Image.enabled = true;
        // Runs on unscaled time, so it still plays while the time scale is 0.
        Image.DOColor(GetFadeColor(topWindow), fadeDuration).SetUpdate(true).SetDelay(0.1f);
        Image.raycastTarget = topWindow.blockInput;
        hideOnClick = topWindow.hideOnFadeClick;
        OnShow.Dispatch();
      } else {
        Image.DOFade(0, fadeDuration).SetUpdate(true).OnComplete(() => { Image.enabled = false; });
        Image.raycastTarget = false;
        OnHide.Dispatch();
      }
    }

    public void OnPointerClick(PointerEventData eventData) {
      if (hideOnClick) {
        OnClick.Dispatch();
      }
    }

    private Color GetFadeColor(Window window) {
      float alpha;
      switch (window.fadeMode) {
        case WindowFadeMode.None:
          alpha = 0;
          break;
        case WindowFadeMode.Fade:
          alpha = fadeAmount;
          break;
        case WindowFadeMode.Full:
          alpha = 1;
          break;
        default:
          alpha = 0;
          break;
      }

      return window.overrideFadeColor ? window.fadeColor.WithAlpha(alpha) : defaultFadeColor.WithAlpha(alpha);
    }

  }
}
