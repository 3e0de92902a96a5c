/*
 * Registers the window system with the injection context: one WindowModel, the WindowFactory found
 * in the scene at binding time, both window signals and the close button mediator; Initialize then
 * calls the model's Init.
 */
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.Windows {
  /// <summary>
  /// Bindings for the Window pattern
  /// </summary> 
  public class WindowModule : ContextModule {

    public override void MapBindings() {
      injectionBinder.Bind<WindowModel>().ToSingleton();

      injectionBinder.Bind<WindowFactory>().ToValue(Object.FindObjectOfType<WindowFactory>());
      injectionBinder.Bind<WindowShownSignal>().ToSingleton();
      injectionBinder.Bind<WindowHiddenSignal>().ToSingleton();

      mediationBinder.BindView<CloseWindowButton>().ToMediator<CloseWindowButtonMediator>();
    }

    public override void Initialize() {
      GetInstance<WindowModel>().Init();
    }
  }
}
