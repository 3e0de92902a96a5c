// Stand-in for UnityEngine.Events (Unity engine): UnityAction delegates and UnityEvent listener lists.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    /// <summary>Listeners in the order added; one removed during Invoke is not called later in that Invoke.</summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        private sealed class Entry { public Delegate call; public bool removed; }

        private readonly List<Entry> entries = new List<Entry>();

        protected void Add(Delegate call)
        {
            if (call != null) entries.Add(new Entry { call = call });
        }

        protected void Remove(Delegate call)
        {
            // Only the first match is dropped, so a listener added twice still runs once per
            // Invoke; Unity's RemoveListener drops every matching entry.
            int i = entries.FindIndex(e => Equals(e.call, call));
            if (i < 0) return;
            entries[i].removed = true;
            entries.RemoveAt(i);
        }

        public void RemoveAllListeners()
        {
            foreach (Entry e in entries) e.removed = true;
            entries.Clear();
        }

        protected void Run<T>(Action<T> invoke) where T : Delegate
        {
            foreach (Entry e in entries.ToArray())
                if (!e.removed) invoke((T)e.call);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() => Run<UnityAction>(c => c());
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 arg0) => Run<UnityAction<T0>>(c => c(arg0));
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => Remove(call);
        public void Invoke(T0 arg0, T1 arg1) => Run<UnityAction<T0, T1>>(c => c(arg0, arg1));
    }
}
