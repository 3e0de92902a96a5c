using System.Collections.Generic;
using UnityEngine;

namespace PrineRex.Strange
{
    /// <summary>
    /// A context made of modules: each is injected, then all map their bindings in add order,
    /// then all initialize in add order. Launch builds the initializer and runs it.
    /// </summary>
    public abstract class TapContext<TInitializer> : strange.extensions.context.impl.Context
        where TInitializer : IContextInitializer
    {
        private readonly List<IContextModule> modules = new List<IContextModule>();

        protected TapContext(MonoBehaviour view) : base(view)
        {
        }

        protected abstract void AddModules();

        protected void Add<TModule>() where TModule : IContextModule, new()
        {
            modules.Add(new TModule());
        }

        protected virtual void MapBindings() { }

        protected virtual void PostBindings() { }

        protected override void mapBindings()
        {
            AddModules();
            foreach (IContextModule module in modules)
            {
                injectionBinder.injector.Inject(module);
            }
            foreach (IContextModule module in modules)
            {
                module.MapBindings();
            }
            MapBindings();
        }

        protected override void postBindings()
        {
            foreach (IContextModule module in modules)
            {
                module.Initialize();
            }
            PostBindings();
        }

        public override void Launch()
        {
            injectionBinder.GetInstance<TInitializer>().InitializeContext();
        }
    }
}
