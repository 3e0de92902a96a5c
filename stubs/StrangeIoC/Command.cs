// Stand-in for StrangeIoC's command extension with signals as triggers (strange.extensions.command,
// SignalCommandBinder): each dispatch of a bound signal builds its commands in bind order, injects
// the payload into their fields by type, and runs Execute; Retain keeps a command alive until Release.
using System;
using System.Collections.Generic;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;
using strange.framework.api;
using strange.framework.impl;

namespace strange.extensions.command.api
{
    public interface ICommand
    {
        void Execute();
        void Retain();
        void Release();
        bool retain { get; }
    }

    public interface ICommandBinding
    {
        ICommandBinding To<T>();
        ICommandBinding To(Type command);
    }

    public interface ICommandBinder
    {
        /// <summary>Binds a signal type; binding one already bound returns its binding.</summary>
        ICommandBinding Bind<T>();
        ICommandBinding Bind(Type signalType);
        /// <summary>The binding of a signal type, or null.</summary>
        ICommandBinding GetBinding<T>();
        ICommandBinding GetBinding(Type signalType);
    }
}

namespace strange.extensions.command.impl
{
    using strange.extensions.command.api;

    public class Command : ICommand
    {
        internal SignalCommandBinder binder;
        public bool retain { get; private set; }

        public virtual void Execute() => throw new InvalidOperationException(GetType().Name + " must override Execute");

        public void Retain() => retain = true;

        public void Release()
        {
            retain = false;
            binder?.ReleaseCommand(this);
        }
    }

    public class CommandBinding : Binding, ICommandBinding
    {
        public CommandBinding(Type key) : base(key, BindingConstraintType.MANY) { }
        public ICommandBinding To<T>() => To(typeof(T));
        public ICommandBinding To(Type command) { value.Add(command); return this; }
    }

    public class SignalCommandBinder : ICommandBinder
    {
        private readonly InjectionBinder injectionBinder;
        private readonly Dictionary<Type, CommandBinding> bindings = new Dictionary<Type, CommandBinding>();
        private readonly List<Command> retained = new List<Command>();

        public SignalCommandBinder(InjectionBinder injectionBinder)
        {
            this.injectionBinder = injectionBinder;
            // Every signal the injector builds reports its dispatches here.
            injectionBinder.Created += o => { if (o is BaseSignal s) s.BaseListener += ReactTo; };
        }

        public ICommandBinding Bind<T>() => Bind(typeof(T));

        public ICommandBinding Bind(Type signalType)
        {
            if (bindings.TryGetValue(signalType, out var b)) return b;
            // A signal bound only here is injectable as a singleton: the instance that triggers.
            if (injectionBinder.GetBinding(signalType) == null) injectionBinder.Bind(signalType).ToSingleton();
            return bindings[signalType] = new CommandBinding(signalType);
        }

        public ICommandBinding GetBinding<T>() => GetBinding(typeof(T));
        public ICommandBinding GetBinding(Type signalType) => bindings.TryGetValue(signalType, out var b) ? b : null;

        private void ReactTo(BaseSignal signal, object[] args)
        {
            if (!bindings.TryGetValue(signal.GetType(), out var binding)) return;
            Type[] types = signal.GetTypes();
            var payload = new Dictionary<Type, object>();
            for (int i = 0; i < types.Length; i++) payload[types[i]] = args[i];
            foreach (Type type in binding.Values)
            {
                var command = (ICommand)injectionBinder.Build(type, null, payload);
                if (command is Command c) c.binder = this;
                command.Execute();
                if (command.retain && command is Command rc && !retained.Contains(rc)) retained.Add(rc);
            }
        }

        internal void ReleaseCommand(Command command) => retained.Remove(command);
    }
}
