// Stand-in for StrangeIoC's context extension (strange.extensions.context): a ContextView component
// hosts a Context that owns the injection, command (signal) and mediation binders. Live contexts are
// kept in start order; a waking View registers with the context of the first ContextView up its
// parents, else with the first context; views that wake before their context is ready wait for it.
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.api
{
    public interface IContext
    {
        IContext Start();
        void Launch();
        void OnRemove();
        object GetContextView();
    }
}

namespace strange.extensions.context.impl
{
    using strange.extensions.context.api;

    public class ContextView : MonoBehaviour
    {
        public IContext context { get; set; }

        protected virtual void OnDestroy() => context?.OnRemove();
    }

    public class Context : IContext
    {
        private static readonly List<Context> live = new List<Context>();
        private static readonly List<View> waiting = new List<View>();

        /// <summary>The first live context (one whose ContextView still exists).</summary>
        public static IContext firstContext => live.Find(c => c.contextView != null);

        public MonoBehaviour contextView { get; }
        public IInjectionBinder injectionBinder { get; }
        public ICommandBinder commandBinder { get; }
        public IMediationBinder mediationBinder { get; }
        /// <summary>True once the bindings are mapped: views are mediated from then on.</summary>
        public bool ready { get; private set; }

        public Context(MonoBehaviour view)
        {
            contextView = view;
            var injector = new InjectionBinder();
            injectionBinder = injector;
            commandBinder = new SignalCommandBinder(injector);
            mediationBinder = new MediationBinder(injector);
            if (view is ContextView cv) cv.context = this;
        }

        public object GetContextView() => contextView;

        /// <summary>Binds the core parts, maps the bindings, then mediates the views that woke early.</summary>
        public virtual IContext Start()
        {
            live.Add(this);
            addCoreComponents();
            mapBindings();
            postBindings();
            ready = true;
            foreach (View view in waiting.ToArray())
                if (view == null) waiting.Remove(view);
                else if (Find(view) == this) { waiting.Remove(view); AddView(view); }
            return this;
        }

        public virtual void Launch() { }

        public virtual void OnRemove() => live.Remove(this);

        protected virtual void addCoreComponents()
        {
            injectionBinder.Bind<IInjectionBinder>().ToValue(injectionBinder);
            injectionBinder.Bind<ICommandBinder>().ToValue(commandBinder);
            injectionBinder.Bind<IMediationBinder>().ToValue(mediationBinder);
            injectionBinder.Bind<IContext>().ToValue(this);
        }

        protected virtual void mapBindings() { }
        protected virtual void postBindings() { }

        public virtual void AddView(View view)
        {
            view.context = this;
            ((MediationBinder)mediationBinder).Mediate(view);
        }

        public virtual void RemoveView(View view) => ((MediationBinder)mediationBinder).Unmediate(view);

        /// <summary>The context a view belongs to: its nearest ContextView's, else the first one.</summary>
        private static Context Find(View view)
        {
            for (Transform t = view.transform; t != null; t = t.parent)
            {
                var cv = t.GetComponent<ContextView>();
                if (cv != null) return cv.context as Context;
            }
            return (Context)firstContext;
        }

        internal static void Register(View view)
        {
            Context context = Find(view);
            if (context != null && context.ready) context.AddView(view);
            else if (!waiting.Contains(view)) waiting.Add(view);
        }

        internal static void Unregister(View view)
        {
            waiting.Remove(view);
            view.context?.RemoveView(view);
        }
    }
}
