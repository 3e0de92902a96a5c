using System.Collections.Generic;
using strange.extensions.injector.api;
using UnityEngine;

namespace PrineRex.Windows {
  /// <summary>
  /// Scene object that makes windows from its prefab list, under the WindowCanvas. Each window and
  /// its constructor are injected; Show puts the window on screen.
  /// </summary>
  public class WindowFactory : MonoBehaviour {

    [SerializeField]
    private List<Window> windows = new List<Window>();

    [Inject]
    private IInjectionBinder injectionBinder;
    [Inject]
    private WindowModel windowModel;

    /// <summary>
    /// Throws when the list has no prefab of type T.
    /// </summary>
    public T CreateWindow<T>() where T : Window {
      var window = (T) Instantiate(windows.Find(prefab => prefab is T), FindObjectOfType<WindowCanvas>().WindowParent);
      // A window whose Awake skips the View's registration is injected here.
      if (!window.registeredWithContext) injectionBinder.injector.Inject(window);
      window.windowModel = windowModel;
      return window;
    }

    public T CreateWindow<T, C>() where T : Window where C : IWindowConstructor<T>, new() {
      return CreateWindow<T, C>(new C());
    }

    public T CreateWindow<T, C>(C constructor) where T : Window where C : IWindowConstructor<T> {
      var window = CreateWindow<T>();
      injectionBinder.injector.Inject(constructor);
      constructor.Construct(window);
      return window;
    }
  }
}
