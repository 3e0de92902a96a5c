/*
 * Base for feature modules, given the injection, mediation and command binders. Subclasses add
 * bindings in MapBindings and may override Initialize; both are empty here.
 */
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using JetBrains.Annotations;
using strange.extensions.injector.api;

namespace PrineRex.Strange
{
    [UsedImplicitly]
    public abstract class ContextModule : IContextModule
    {
        [Inject]
        protected IInjectionBinder injectionBinder;
        [Inject]
        protected IMediationBinder mediationBinder;
        [Inject]
        protected ICommandBinder commandBinder;

        protected T GetInstance<T>()
        {
            return injectionBinder.GetInstance<T>();
        }

        public virtual void MapBindings() { }
      
        public virtual void Initialize() { }

        /// <summary>
        /// If the signal already has a command binding, U is added to it; otherwise a new binding
        /// is made. This lets several modules attach commands to one signal.
        /// </summary>
        protected void BindSignalToCommand<T, U>()
        {
            ICommandBinding binding = commandBinder.GetBinding<T>();
            if (binding != null)
            {
                binding.To<U>();
            }
            else
            {
                commandBinder.Bind<T>().To<U>();
            }
        }
    }
}
