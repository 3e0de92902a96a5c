namespace PrineRex.Windows {
  /// <summary>
  /// How dark the backdrop behind the top window is: clear, half or opaque.
  /// </summary>
  public enum WindowFadeMode {
    None,
    Fade,
    Full
  }
}
