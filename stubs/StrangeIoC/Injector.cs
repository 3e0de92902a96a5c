// Stand-in for StrangeIoC's injection extension (strange.extensions.injector): binds types to
// implementations, singletons or values and fills [Inject] fields/properties of any access.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using strange.framework.api;
using strange.framework.impl;

namespace strange.extensions.injector.api
{
    public enum InjectionBindingType { DEFAULT, SINGLETON, VALUE }

    public class InjectionException : Exception
    {
        public InjectionException(string message) : base(message) { }
    }

    public interface IInjectionBinding
    {
        IInjectionBinding To<T>();
        IInjectionBinding To(Type type);
        IInjectionBinding ToSingleton();
        IInjectionBinding ToValue(object o);
        InjectionBindingType type { get; }
    }

    public interface IInjector
    {
        /// <summary>Fills target's [Inject] members, then calls its [PostConstruct] methods.</summary>
        object Inject(object target);
    }

    public interface IInjectionBinder : IInstanceProvider
    {
        IInjector injector { get; }
        IInjectionBinding Bind<T>();
        IInjectionBinding Bind(Type key);
        IInjectionBinding GetBinding<T>();
        IInjectionBinding GetBinding(Type key);
        void Unbind<T>();
        void Unbind(Type key);
    }
}

namespace strange.extensions.injector.impl
{
    using strange.extensions.injector.api;

    public class InjectionBinding : Binding, IInjectionBinding
    {
        public InjectionBindingType type { get; private set; }
        internal bool injected;

        public InjectionBinding(Type key) : base(key, BindingConstraintType.ONE) { }

        public IInjectionBinding To<T>() => To(typeof(T));
        public IInjectionBinding To(Type t) { value.Add(t); return this; }
        public IInjectionBinding ToSingleton() { type = InjectionBindingType.SINGLETON; return this; }
        public IInjectionBinding ToValue(object o) { type = InjectionBindingType.VALUE; value.Add(o); return this; }
    }

    /// <summary>
    /// The binder and its injector. A key bound again replaces its earlier binding; an unbound
    /// concrete class is built (and injected) on each request; a signal class nobody bound is made a
    /// singleton on first request, so that all who inject it share one instance.
    /// </summary>
    public class InjectionBinder : IInjectionBinder, IInjector
    {
        private readonly Dictionary<Type, InjectionBinding> bindings = new Dictionary<Type, InjectionBinding>();
        private static readonly Dictionary<Type, MemberInfo[]> injectMembers = new Dictionary<Type, MemberInfo[]>();
        private static readonly Dictionary<Type, MethodInfo[]> postConstructs = new Dictionary<Type, MethodInfo[]>();

        /// <summary>Raised for each object this binder builds (the command binder hooks signals here).</summary>
        public event Action<object> Created;

        public IInjector injector => this;

        public IInjectionBinding Bind<T>() => Bind(typeof(T));
        public IInjectionBinding Bind(Type key) => bindings[key] = new InjectionBinding(key);
        public IInjectionBinding GetBinding<T>() => GetBinding(typeof(T));
        public IInjectionBinding GetBinding(Type key) => bindings.TryGetValue(key, out var b) ? b : null;
        public void Unbind<T>() => Unbind(typeof(T));
        public void Unbind(Type key) => bindings.Remove(key);

        public T GetInstance<T>() => (T)GetInstance(typeof(T));

        public object GetInstance(Type key)
        {
            if (!bindings.TryGetValue(key, out var binding))
            {
                if (key.IsAbstract || key.IsInterface || key.IsValueType || key == typeof(string) || key.ContainsGenericParameters)
                    throw new InjectionException("Nothing is bound to " + key.FullName);
                if (!typeof(signal.impl.BaseSignal).IsAssignableFrom(key)) return Build(key, null);
                binding = (InjectionBinding)Bind(key).ToSingleton();
            }
            object v = binding.value.value;
            switch (binding.type)
            {
                case InjectionBindingType.VALUE:
                    if (v == null || v is UnityEngine.Object uo && uo == null)
                        throw new InjectionException("The value bound to " + key.FullName + " is null");
                    if (!binding.injected) { binding.injected = true; Inject(v); }
                    return v;
                case InjectionBindingType.SINGLETON:
                    if (v != null && !(v is Type)) return v;
                    return Build((Type)v ?? key, binding);
                default:
                    return Build((Type)v ?? key, null);
            }
        }

        /// <summary>Builds type, fills its [Inject] members and runs its [PostConstruct] methods; a
        /// singleton binding keeps the instance before its members are filled, so cycles resolve.</summary>
        public object Build(Type type, InjectionBinding singleton, IDictionary<Type, object> extra = null)
        {
            if (typeof(UnityEngine.Component).IsAssignableFrom(type))
                throw new InjectionException("Components can't be built; bind " + type.FullName + " ToValue");
            object o = Construct(type);
            singleton?.value.Add(o);
            Created?.Invoke(o);
            return Inject(o, extra);
        }

        private object Construct(Type type)
        {
            var ctors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var ctor = ctors.OrderBy(c => c.GetParameters().Length).FirstOrDefault()
                ?? throw new InjectionException(type.FullName + " has no constructor");
            return ctor.Invoke(ctor.GetParameters().Select(p => GetInstance(p.ParameterType)).ToArray());
        }

        public object Inject(object target) => Inject(target, null);

        /// <summary>Fills target's [Inject] members; a member whose type is a key of extra gets that
        /// value (signal payloads, a mediator's view) instead of the bound one.</summary>
        public object Inject(object target, IDictionary<Type, object> extra)
        {
            Type type = target.GetType();
            foreach (MemberInfo m in InjectMembers(type))
            {
                Type t = m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
                object v = extra != null && extra.TryGetValue(t, out var e) ? e : GetInstance(t);
                if (m is FieldInfo fi) fi.SetValue(target, v);
                else ((PropertyInfo)m).SetValue(target, v);
            }
            foreach (MethodInfo pc in PostConstructs(type)) pc.Invoke(target, null);
            return target;
        }

        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static MemberInfo[] InjectMembers(Type type)
        {
            if (injectMembers.TryGetValue(type, out var list)) return list;
            var found = new List<MemberInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                found.AddRange(t.GetFields(Declared).Where(f => f.IsDefined(typeof(Inject), false)));
                found.AddRange(t.GetProperties(Declared).Where(p => p.IsDefined(typeof(Inject), false) && p.CanWrite));
            }
            return injectMembers[type] = found.ToArray();
        }

        /// <summary>[PostConstruct] methods, the attribute also found on an overridden base method;
        /// each virtual slot is called once, on its most derived override.</summary>
        private static MethodInfo[] PostConstructs(Type type)
        {
            if (postConstructs.TryGetValue(type, out var list)) return list;
            var found = new List<MethodInfo>();
            var seen = new HashSet<MethodInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Declared))
                    if (Attribute.IsDefined(m, typeof(PostConstruct), true) && seen.Add(m.GetBaseDefinition()) && !m.IsAbstract)
                        found.Add(m);
            found.Reverse();
            return postConstructs[type] = found.ToArray();
        }
    }
}
