using PrineRex.Strange;

namespace PrineRex.Windows {
  /// <summary>
  /// Dispatched when a window has been put on top of the open ones.
  /// </summary>
  public class WindowShownSignal : TapSignal<Window> {}

  /// <summary>
  /// Dispatched once a window's hide animation has ended, just before it is destroyed.
  /// </summary>
  public class WindowHiddenSignal : TapSignal<Window> {}
}
