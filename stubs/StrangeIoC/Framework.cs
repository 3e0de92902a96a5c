// Stand-in for StrangeIoC's framework core (strange.framework.api / impl, and the global [Inject] and
// [PostConstruct] attributes): the binding shapes that src/strange/framework/impl/SemiBinding.cs implements.
using System;

/// <summary>Marks a field or property (of any access) to be filled by the injector.</summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class Inject : Attribute { }

/// <summary>Marks a method the injector calls once the object's [Inject] members are filled.</summary>
[AttributeUsage(AttributeTargets.Method, Inherited = true)]
public class PostConstruct : Attribute { }

namespace strange.framework.api
{
    public enum BindingConstraintType { ONE, MANY, POOL }

    public interface IManagedList
    {
        IManagedList Add(object o);
        IManagedList Add(object[] list);
        IManagedList Remove(object o);
        IManagedList Remove(object[] list);
        object value { get; }
    }

    public interface ISemiBinding : IManagedList
    {
        Enum constraint { get; set; }
        bool uniqueValues { get; set; }
    }

    public interface IInstanceProvider
    {
        T GetInstance<T>();
        object GetInstance(Type key);
    }
}

namespace strange.framework.impl
{
    using strange.framework.api;

    /// <summary>A key and the values bound to it, kept in a SemiBinding.</summary>
    public class Binding
    {
        public object key { get; }
        public ISemiBinding value { get; } = new SemiBinding();

        public Binding(object key, BindingConstraintType constraint)
        {
            this.key = key;
            value.constraint = constraint;
        }

        /// <summary>The values as an array, whatever the constraint.</summary>
        public object[] Values
        {
            get
            {
                object v = value.value;
                return v == null ? Array.Empty<object>() : v as object[] ?? new[] { v };
            }
        }
    }
}
