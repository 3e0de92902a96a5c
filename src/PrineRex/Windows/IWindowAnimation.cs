namespace PrineRex.Windows {
  /// <summary>
  /// Starts a window transition and returns its length in seconds.
  /// </summary>
  public interface IWindowAnimation {

    float Show();

    float Hide();

  }
}
