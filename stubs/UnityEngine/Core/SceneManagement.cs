// Stand-in for UnityEngine.SceneManagement (Unity engine): scenes are prefabs that the host registers by name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only name and buildIndex are imitated. Unity's Scene also has path, isLoaded, rootCount,
    /// GetRootGameObjects and more.
    /// </summary>
    public struct Scene
    {
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        internal static readonly List<(string name, string path)> s_Registered = new List<(string, string)>();
        static readonly List<(string name, AsyncOperation op, int frame)> s_Pending = new List<(string, AsyncOperation, int)>();
        static Scene s_Active;

        public static Scene GetActiveScene() => s_Active;

        /// <summary>
        /// Scenes load only by name and only in single mode. Unity also loads by build index and
        /// takes a LoadSceneMode, such as Additive.
        /// </summary>
        public static void LoadScene(string sceneName) => Queue(sceneName, null);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Queue(sceneName, new AsyncOperation());

        static AsyncOperation Queue(string name, AsyncOperation op)
        {
            if (s_Registered.All(s => s.name != name))
            {
                Console.WriteLine($"Scene '{name}' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            s_Pending.Add((name, op, Time.frameCount));
            return op;
        }

        // In the frame: plain loads at once, asynchronous ones a frame after the call (when activation is allowed).
        internal static void ProcessPending()
        {
            foreach (var p in s_Pending.ToArray())
            {
                if (p.op != null && (p.frame >= Time.frameCount || !p.op.allowSceneActivation)) { p.op.progress = 0.9f; continue; }
                s_Pending.Remove(p);
                LoadNow(p.name);
                p.op?.Complete();
            }
        }

        internal static void LoadNow(string name)
        {
            int index = s_Registered.FindIndex(s => s.name == name);
            if (index < 0) throw new InvalidOperationException($"Scene '{name}' is not registered.");
            GameObject root = AssetLoader.BuildPrefab(s_Registered[index].path)
                ?? throw new InvalidOperationException($"Scene '{name}': no scene file {AssetLoader.FileOf(s_Registered[index].path)}");
            foreach (var go in Engine.s_Roots.ToArray())
                if (!go.m_KeepOnLoad) go.DestroyNow();
            s_Active = new Scene(name, index);
            var roots = root.transform.m_Children.Select(t => t.gameObject).ToArray();
            foreach (var go in roots)
            {
                go.transform.SetParentRaw(null);
                foreach (var g in go.Tree(true)) g.m_InScene = true;
                Engine.s_Roots.Add(go);
            }
            root.m_Destroyed = true;
            foreach (var go in roots) if (!go.m_Destroyed) Engine.Refresh(go);
        }

        internal static void Clear() { s_Pending.Clear(); s_Active = default; }
    }
}
