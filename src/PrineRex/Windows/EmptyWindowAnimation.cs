/*
 * Lets a window appear and disappear instantly, reporting zero duration.
 */
namespace PrineRex.Windows {
  public class EmptyWindowAnimation : IWindowAnimation {

    public float Show() {
      return 0;
    }

    public float Hide() {
      return 0;
    }

  }
}
