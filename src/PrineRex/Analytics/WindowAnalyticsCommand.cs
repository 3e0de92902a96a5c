/*
 * Base for the window-show analytics commands: runs ExecuteOnWindow only when the injected
 * window's type is exactly T.
 */
using PrineRex.Windows;

namespace PrineRex.Analytics
{
	public abstract class WindowAnalyticsCommand<T> : AnalyticsCommand where T : Window
	{
		[Inject] protected Window window;

		public sealed override void Execute()
		{
			// An exact type check, so a subclass of T does not trigger the command.
			if (window.GetType() == typeof(T))
				ExecuteOnWindow();
		}

		public T Window => window as T;
		protected abstract void ExecuteOnWindow();
	}
}
