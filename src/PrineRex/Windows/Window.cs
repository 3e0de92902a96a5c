/*
 * Base view for a UI window that routes show requests through the shared model, which calls back
 * into AnimateShow and AnimateHide. The animation object is built on first use by the overridable
 * GetAnimation and then reused. Subclasses can swap the animation and hook OnShow and OnHide,
 * which run right after the animation is started, not when it finishes.
 */
using strange.extensions.mediation.impl;
using PrineRex.Utils.Tools;
using UnityEngine;

namespace PrineRex.Windows {
  [RequireComponent(typeof(CanvasGroup))]
  public class Window : View {

    public bool hideOnFadeClick;
    public bool overrideFadeColor;

    private IWindowAnimation animation;

    private CanvasGroup canvasGroup;
    public CanvasGroup CanvasGroup {
      get {
        if (canvasGroup != null) return canvasGroup;
        return canvasGroup = GetComponent<CanvasGroup>();
      }
    }
    private bool initialized;

    public bool blockInput = true;

    public WindowFadeMode fadeMode = WindowFadeMode.Fade;

    [Conditional("overrideFadeColor")]
    public Color fadeColor = Color.black;

    internal WindowModel windowModel;

    /// <summary>
    /// Puts the window on top of the open ones with its animation. WindowFactory sets the model.
    /// </summary>
    public void Show() {
      windowModel.Show(this, true);
    }

    /// <summary>
    /// A zero duration shows the window at once, with no fade-in.
    /// </summary>
    public void Show(float duration) {
      // Only the sign of duration matters: any positive value shows with the window's own
      // animation and length.
      windowModel.Show(this, duration > 0f);
    }

    internal float AnimateShow(bool animate) {
      TryInitialize();
      // With animate false the animation is skipped and 0 is returned, but OnShow still runs.
      var duration = animate ? animation.Show() : 0f;
      OnShow();
      return duration;
    }

    internal float AnimateHide() {
      TryInitialize();
      var duration = animation.Hide();
      OnHide();
      return duration;
    }

    protected virtual IWindowAnimation GetAnimation() {
      return new DefaultWindowAnimation(GetComponent<RectTransform>(), CanvasGroup);
    }

    protected virtual void OnShow() {}

    protected virtual void OnHide() {}

    private void TryInitialize() {
      if (initialized) return;

      animation = GetAnimation();
      initialized = true;
    }
  }
}
