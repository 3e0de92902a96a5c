using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using PrineRex.Utils.Behaviours;
using UnityEngine;

namespace PrineRex.Windows {
  /// <summary>
  /// Keeps the open windows in the order they were shown (the last one is on top) and the fade
  /// behind the top one.
  /// </summary>
  [UsedImplicitly]
  public class WindowModel {

    [Inject]
    private WindowShownSignal windowShown;
    [Inject]
    private WindowHiddenSignal windowHidden;

    private readonly List<Window> windows = new List<Window>();
    private WindowFade fade;

    /// <summary>
    /// The WindowFade must already be in the scene. A click on it hides the top window.
    /// </summary>
    public void Init() {
      fade = Object.FindObjectOfType<WindowFade>();
      fade.OnClick += HideTop;
    }

    /// <summary>
    /// Null when no window is open.
    /// </summary>
    public Window GetTop() {
      return windows.Count > 0 ? windows[windows.Count - 1] : null;
    }

    /// <summary>
    /// Hides the topmost open window of type T; does nothing when none is open.
    /// </summary>
    public void Hide<T>() where T : Window {
      Hide(windows.FindLast(window => window is T));
    }

    /// <summary>
    /// Does nothing for a window that is not open. WindowHiddenSignal follows the hide animation.
    /// </summary>
    public void Hide(Window window) {
      if (window == null || !windows.Remove(window)) return;

      var duration = window.AnimateHide();
      fade.Refresh(windows.Count, GetTop());
      CoroutineManager.StartCoroutine(DestroyAfter(window, duration));
    }

    internal void Show(Window window, bool animate) {
      windows.Add(window);
      window.AnimateShow(animate);
      fade.Refresh(windows.Count, window);
      windowShown.Dispatch(window);
    }

    private IEnumerator DestroyAfter(Window window, float duration) {
      yield return new WaitForSeconds(duration);
      windowHidden.Dispatch(window);
      Object.Destroy(window.gameObject);
    }

    private void HideTop() {
      Hide(GetTop());
    }
  }
}
