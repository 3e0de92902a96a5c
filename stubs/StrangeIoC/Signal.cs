// Stand-in for StrangeIoC's signal extension (strange.extensions.signal): typed signals with 0, 1 or 2
// payloads; listeners run in the order added, then the command binder's reaction.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public abstract class BaseSignal
    {
        /// <summary>Hears every dispatch with its payload (the command binder listens here).</summary>
        public event Action<BaseSignal, object[]> BaseListener;

        /// <summary>The payload types, in order.</summary>
        public abstract Type[] GetTypes();

        protected void DispatchBase(object[] args) => BaseListener?.Invoke(this, args);

        /// <summary>Calls each listener of a snapshot, so listeners may add or remove during a dispatch;
        /// one-shot listeners are dropped before they run.</summary>
        protected static void Call<TAction>(List<TAction> listeners, List<TAction> once, Action<TAction> call)
        {
            foreach (TAction l in listeners.ToArray())
            {
                if (once.Remove(l)) listeners.Remove(l);
                call(l);
            }
        }

        protected static void Add<TAction>(List<TAction> listeners, TAction l)
        {
            if (!listeners.Contains(l)) listeners.Add(l);
        }
    }

    public class Signal : BaseSignal
    {
        private readonly List<Action> listeners = new List<Action>(), once = new List<Action>();
        public override Type[] GetTypes() => Type.EmptyTypes;
        public void AddListener(Action callback) => Add(listeners, callback);
        /// <summary>
        /// AddOnce on a callback already added with AddListener makes it one-shot here, and
        /// one-shot listeners run in add order among the others; StrangeIoC keeps them in a
        /// separate list, called after the regular listeners, so there it stays a regular listener
        /// and also runs once more.
        /// </summary>
        public void AddOnce(Action callback) { Add(listeners, callback); Add(once, callback); }
        public void RemoveListener(Action callback) { listeners.Remove(callback); once.Remove(callback); }
        public void RemoveAllListeners() { listeners.Clear(); once.Clear(); }
        public void Dispatch() { Call(listeners, once, l => l()); DispatchBase(Array.Empty<object>()); }
    }

    public class Signal<T> : BaseSignal
    {
        private readonly List<Action<T>> listeners = new List<Action<T>>(), once = new List<Action<T>>();
        public override Type[] GetTypes() => new[] { typeof(T) };
        public void AddListener(Action<T> callback) => Add(listeners, callback);
        public void AddOnce(Action<T> callback) { Add(listeners, callback); Add(once, callback); }
        public void RemoveListener(Action<T> callback) { listeners.Remove(callback); once.Remove(callback); }
        public void RemoveAllListeners() { listeners.Clear(); once.Clear(); }
        public void Dispatch(T a) { Call(listeners, once, l => l(a)); DispatchBase(new object[] { a }); }
    }

    public class Signal<T, U> : BaseSignal
    {
        private readonly List<Action<T, U>> listeners = new List<Action<T, U>>(), once = new List<Action<T, U>>();
        public override Type[] GetTypes() => new[] { typeof(T), typeof(U) };
        public void AddListener(Action<T, U> callback) => Add(listeners, callback);
        public void AddOnce(Action<T, U> callback) { Add(listeners, callback); Add(once, callback); }
        public void RemoveListener(Action<T, U> callback) { listeners.Remove(callback); once.Remove(callback); }
        public void RemoveAllListeners() { listeners.Clear(); once.Clear(); }
        public void Dispatch(T a, U b) { Call(listeners, once, l => l(a, b)); DispatchBase(new object[] { a, b }); }
    }
}
