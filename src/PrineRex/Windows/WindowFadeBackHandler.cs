/*
 * Turns the back action into a fade click: enabled while the fade shows windows, disabled when
 * none remain, dispatching OnClick only if the top window allows it.
 */
using PrineRex.Back;
using PrineRex.Utils.Extensions;
using UnityEngine;

namespace PrineRex.Windows {

  [RequireComponent(typeof(WindowFade))]
  public class WindowFadeBackHandler : BackHandler {

    private void Awake() {
      WindowFade.OnShow += OnShow;
      WindowFade.OnHide += OnHide;
    }
    
    private void OnShow() {
      enabled = true;
    }

    private void OnHide() {
      enabled = false;
    }
    
    public override void Back() {
      if (WindowFade.HideOnClick) {
        WindowFade.OnClick.Dispatch();
      }
    }

    private WindowFade WindowFade => GetComponent<WindowFade>();

  }
}
