namespace PrineRex.Windows {
  /// <summary>
  /// Fills a window made by WindowFactory; the factory injects it before Construct.
  /// </summary>
  public interface IWindowConstructor<TWindow> where TWindow : Window {

    void Construct(TWindow window);

  }
}
