using PrineRex.Strange;

namespace PrineRex.Windows {
  public class CloseWindowButton : TapButton {}

  /// <summary>
  /// Hides the window the button sits in.
  /// </summary>
  public class CloseWindowButtonMediator : TapButtonMediator<CloseWindowButton> {

    [Inject]
    private WindowModel windowModel;

    protected override void OnClick() {
      windowModel.Hide(view.GetComponentInParent<Window>());
    }
  }
}
