// Stand-in for Unity's player loop (Unity engine): life-cycle messages by name, frames, invokes, destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal sealed class InvokeEntry { public MonoBehaviour Target; public string Method; public double Due; public float Rate; public int Frame; }

        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
        internal static readonly List<Behaviour> s_StartQueue = new List<Behaviour>();
        internal static readonly List<Object> s_PendingDestroy = new List<Object>();
        internal static readonly List<(Object obj, double at)> s_DelayedDestroy = new List<(Object, double)>();
        internal static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        internal static readonly List<Coroutine> s_Waiting = new List<Coroutine>();
        internal static readonly List<Coroutine> s_EndOfFrame = new List<Coroutine>();
        internal static double s_Time, s_Unscaled;
        internal static int s_Frame;
        internal static bool s_QuitRequested, s_Quit;

        // ---- messages by name, any access level ----
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (s_Methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc && !x.IsGenericMethodDefinition);
            return s_Methods[key] = m;
        }

        internal static object Call(Object target, string name, params object[] args)
        {
            var m = FindMethod(target.GetType(), name, args.Length);
            return m == null ? null : Invoke(target, m, args.Length == 0 ? null : args);
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException, target, m.Name); }
            catch (ArgumentException e) { Report(e, target, m.Name); }
            return null;
        }

        internal static void Report(Exception e, object target, string where)
        {
            string at = target is Object o ? $"{o.GetType().Name}.{where} on '{(o.m_Destroyed ? "(destroyed)" : o.name)}'" : where;
            var stack = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).Where(l => !l.StartsWith("at System.Reflection")).Take(5).Select(l => "  " + l);
            Console.WriteLine($"Exception in {at}: {e.GetType().Name}: {e.Message}\n{string.Join("\n", stack)}");
        }

        // ---- activity: Awake, OnEnable, OnDisable and the Start queue follow the object's state ----
        internal static void Refresh(GameObject go, Component only = null)
        {
            if (only != null) { if (only is Behaviour ob) RefreshOne(ob); return; }
            foreach (var c in go.m_Components.ToArray()) if (c is Behaviour b) RefreshOne(b);
            foreach (var child in go.m_Transform.m_Children.ToArray()) Refresh(child.gameObject);
        }

        static bool Live(GameObject go) => go.m_InScene && !go.m_Destroyed && go.activeInHierarchy;

        static void RefreshOne(Behaviour b)
        {
            if (b.m_Destroyed) return;
            var go = b.m_GameObject;
            if (Live(go) && !b.m_Awoken)
            {
                b.m_Awoken = true;
                s_Behaviours.Add(b);
                Call(b, "Awake");
                if (b.m_Destroyed) return;
            }
            bool on = Live(go) && b.enabled;
            if (on && !b.m_EnabledState)
            {
                b.m_EnabledState = true;
                Call(b, "OnEnable");
                if (!b.m_Started && !b.m_StartQueued) { b.m_StartQueued = true; s_StartQueue.Add(b); }
            }
            else if (!on && b.m_EnabledState)
            {
                b.m_EnabledState = false;
                Call(b, "OnDisable");
            }
            if (!Live(go) && b is MonoBehaviour mb) mb.StopAllCoroutines();
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate) =>
            s_Invokes.Add(new InvokeEntry { Target = target, Method = method, Due = s_Time + time, Rate = rate, Frame = s_Frame });

        internal static void DestroyLater(Object obj, float t) => s_DelayedDestroy.Add((obj, s_Time + t));

        // ---- one frame ----
        internal static void RunFrame()
        {
            if (s_Quit) return;
            s_Frame++;
            s_Unscaled += Time.FrameSeconds;
            s_Time += Time.FrameSeconds * Time.timeScale;
            Input.NextFrame();

            RunStarts();
            // Only Update and LateUpdate are called each frame; this stub never calls FixedUpdate,
            // which Unity calls on its fixed timestep.
            foreach (var b in s_Behaviours.ToArray())
                if (b.m_Started && b.isActiveAndEnabled) Call(b, "Update");

            foreach (var inv in s_Invokes.ToArray())
            {
                if (inv.Frame >= s_Frame || s_Time < inv.Due - 1e-4 || !s_Invokes.Contains(inv)) continue;
                if (inv.Rate >= 0f) inv.Due += Math.Max(inv.Rate, 1e-5f); else s_Invokes.Remove(inv);
                if (!inv.Target) { s_Invokes.Remove(inv); continue; }
                var m = FindMethod(inv.Target.GetType(), inv.Method, 0);
                if (m == null) Console.WriteLine($"Trying to Invoke method: {inv.Target.GetType().Name}.{inv.Method} couldn't be called.");
                else Invoke(inv.Target, m, null);
            }

            foreach (var co in s_Waiting.ToArray())
            {
                if (co.m_Done) { s_Waiting.Remove(co); continue; }
                if (!co.Ready()) continue;
                s_Waiting.Remove(co);
                co.Step();
            }

            foreach (var (obj, at) in s_DelayedDestroy.ToArray())
                if (s_Time >= at - 1e-4) { s_DelayedDestroy.Remove((obj, at)); Object.Destroy(obj); }

            SceneManagement.SceneManager.ProcessPending();

            foreach (var b in s_Behaviours.ToArray())
                if (b.m_Started && b.isActiveAndEnabled) Call(b, "LateUpdate");

            // End-of-frame coroutines resume right after LateUpdate, with no rendering in between,
            // unlike Unity, which resumes WaitForEndOfFrame after the frame is drawn.
            var eof = s_EndOfFrame.ToArray();
            s_EndOfFrame.Clear();
            foreach (var co in eof) if (!co.m_Done) co.Step();

            ProcessDestroys();
        }

        internal static void RunStarts()
        {
            while (s_StartQueue.Count > 0)
            {
                var batch = s_StartQueue.ToArray();
                s_StartQueue.Clear();
                foreach (var b in batch)
                {
                    b.m_StartQueued = false;
                    if (b.m_Started || !b.isActiveAndEnabled) continue;
                    b.m_Started = true;
                    var m = FindMethod(b.GetType(), "Start", 0);
                    if (m == null) continue;
                    if (m.ReturnType == typeof(IEnumerator) && b is MonoBehaviour mb)
                    {
                        var routine = (IEnumerator)Invoke(b, m, null);
                        if (routine != null) mb.StartCoroutine(routine);
                    }
                    else Invoke(b, m, null);
                }
            }
        }

        internal static void ProcessDestroys()
        {
            while (s_PendingDestroy.Count > 0)
            {
                var batch = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (var o in batch) if (!o.m_Destroyed) o.DestroyNow();
            }
        }

        // Messages to every live behaviour (OnApplicationFocus, OnApplicationPause, OnApplicationQuit).
        internal static void Broadcast(string message, params object[] args)
        {
            foreach (var b in s_Behaviours.ToArray()) if (!b.m_Destroyed && b.m_GameObject.activeInHierarchy) Call(b, message, args);
        }

        internal static void Clear()
        {
            foreach (var root in s_Roots.ToArray())
                foreach (var go in root.Tree(true))
                {
                    go.m_Destroyed = true;
                    foreach (var c in go.m_Components) c.m_Destroyed = true;
                }
            s_Roots.Clear(); s_Behaviours.Clear(); s_StartQueue.Clear(); s_PendingDestroy.Clear(); s_DelayedDestroy.Clear();
            s_Invokes.Clear(); s_Waiting.Clear(); s_EndOfFrame.Clear();
            s_Time = s_Unscaled = 0; s_Frame = 0;
            s_QuitRequested = s_Quit = false;
            Time.timeScale = 1f;
        }
    }
}
