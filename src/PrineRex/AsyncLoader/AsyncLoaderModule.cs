/*
 * Binds the show and hide async-loader signals as singletons and maps each one to its command.
 * Dispatching the shared signal instance then runs that command.
 */
using PrineRex.Strange;

namespace PrineRex.AsyncLoader
{
	public class AsyncLoaderModule : ContextModule
	{
		public override void MapBindings()
		{
			injectionBinder.Bind<ShowAsyncLoaderSignal>().ToSingleton();
			injectionBinder.Bind<HideAsyncLoaderSignal>().ToSingleton();

			commandBinder.Bind<ShowAsyncLoaderSignal>().To<ShowAsyncLoaderCommand>();
			commandBinder.Bind<HideAsyncLoaderSignal>().To<HideAsyncLoaderCommand>();
		}
	}
}
