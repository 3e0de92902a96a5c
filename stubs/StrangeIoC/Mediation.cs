// Stand-in for StrangeIoC's mediation extension (strange.extensions.mediation): a View MonoBehaviour
// registers with its context when it wakes; the binder injects it, adds each bound Mediator as a
// component on the view's GameObject, injects the mediator (its view too) and calls OnRegister;
// when the view is destroyed its mediators get OnRemove and are destroyed.
using System;
using System.Collections.Generic;
using strange.extensions.context.impl;
using strange.extensions.injector.impl;
using strange.framework.api;
using strange.framework.impl;
using UnityEngine;

namespace strange.extensions.mediation.api
{
    public interface IMediationBinding
    {
        IMediationBinding ToMediator<T>();
        IMediationBinding To<T>();
    }

    public interface IMediationBinder
    {
        IMediationBinding BindView<T>();
        IMediationBinding Bind<T>();
        IMediationBinding GetBinding<T>();
    }
}

namespace strange.extensions.mediation.impl
{
    using strange.extensions.mediation.api;

    public class View : MonoBehaviour
    {
        internal Context context;
        public bool registeredWithContext { get; set; }
        public virtual bool autoRegisterWithContext { get; set; } = true;

        /// <summary>In Awake a view registers only under a ContextView; otherwise it waits for Start, as StrangeIoC does.</summary>
        protected virtual void Awake()
        {
            if (!autoRegisterWithContext || registeredWithContext) return;
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<ContextView>() != null) { Context.Register(this); return; }
        }

        protected virtual void Start()
        {
            if (autoRegisterWithContext && !registeredWithContext) Context.Register(this);
        }

        protected virtual void OnDestroy() => Context.Unregister(this);
    }

    public class Mediator : MonoBehaviour
    {
        public virtual void PreRegister() { }
        public virtual void OnRegister() { }
        public virtual void OnRemove() { }
    }

    public class MediationBinding : Binding, IMediationBinding
    {
        public MediationBinding(Type key) : base(key, BindingConstraintType.MANY) { }
        public IMediationBinding ToMediator<T>() { value.Add(typeof(T)); return this; }
        public IMediationBinding To<T>() => ToMediator<T>();
    }

    public class MediationBinder : IMediationBinder
    {
        private readonly InjectionBinder injectionBinder;
        private readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();
        private readonly Dictionary<View, List<Mediator>> mediators = new Dictionary<View, List<Mediator>>();
        private readonly HashSet<Mediator> registered = new HashSet<Mediator>();

        public MediationBinder(InjectionBinder injectionBinder) => this.injectionBinder = injectionBinder;

        public IMediationBinding BindView<T>() => GetBinding<T>() ?? (bindings[typeof(T)] = new MediationBinding(typeof(T)));
        public IMediationBinding Bind<T>() => BindView<T>();
        public IMediationBinding GetBinding<T>() => bindings.TryGetValue(typeof(T), out var b) ? b : null;

        /// <summary>Injects the view, then makes, injects and registers the mediators bound to its exact type.</summary>
        public void Mediate(View view)
        {
            view.registeredWithContext = true;
            injectionBinder.Inject(view);
            if (!bindings.TryGetValue(view.GetType(), out var binding)) return;
            var self = new Dictionary<Type, object>();
            for (Type t = view.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) self[t] = view;
            var list = new List<Mediator>();
            mediators[view] = list;
            foreach (Type type in binding.Values)
            {
                // A copy made by Instantiate carries the original's mediator, not yet registered: reuse it.
                Mediator mediator = Array.Find(view.GetComponents<Mediator>(), m => m.GetType() == type && !registered.Contains(m))
                    ?? (Mediator)view.gameObject.AddComponent(type);
                list.Add(mediator);
                registered.Add(mediator);
                injectionBinder.Inject(mediator, self);
                mediator.PreRegister();
                mediator.OnRegister();
            }
        }

        public void Unmediate(View view)
        {
            if (!mediators.Remove(view, out var list)) return;
            foreach (Mediator mediator in list)
            {
                registered.Remove(mediator);
                mediator.OnRemove();
                UnityEngine.Object.Destroy(mediator);
            }
        }
    }
}
