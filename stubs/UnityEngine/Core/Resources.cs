// Stand-in for UnityEngine.Resources (Unity engine): assets read from the JSON files of src/Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) => AssetLoader.Load(path, typeof(Object), false);
        public static Object Load(string path, Type systemTypeInstance) => AssetLoader.Load(path, systemTypeInstance, false);
        public static T Load<T>(string path) where T : Object => (T)AssetLoader.Load(path, typeof(T), false);
        public static T[] LoadAll<T>(string path) where T : Object => AssetLoader.LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path) => AssetLoader.LoadAll(path, typeof(Object)).ToArray();
        public static Object[] LoadAll(string path, Type systemTypeInstance) => AssetLoader.LoadAll(path, systemTypeInstance).ToArray();
    }

    internal static class AssetLoader
    {
        static string s_Root;
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        // RESOURCES_PATH, or the first src/Resources above the program or the current directory.
        internal static string Root
        {
            get
            {
                if (s_Root != null) return s_Root;
                string env = Environment.GetEnvironmentVariable("RESOURCES_PATH");
                if (!string.IsNullOrEmpty(env)) return s_Root = Path.GetFullPath(env);
                foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                    for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                        if (Directory.Exists(Path.Combine(d.FullName, "src", "Resources"))) return s_Root = Path.Combine(d.FullName, "src", "Resources");
                throw new DirectoryNotFoundException("No src/Resources folder found above " + AppContext.BaseDirectory + " (set RESOURCES_PATH)");
            }
        }

        internal static string FileOf(string path) => Path.Combine(Root, path.Trim('/') + ".json");

        static bool IsArt(Type t) => typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Object) && t != typeof(GameObject)
                                     && !typeof(Component).IsAssignableFrom(t) && !typeof(ScriptableObject).IsAssignableFrom(t);

        /// <summary>
        /// The placeholder argument is ignored. In Unity a path with no asset gives null. Here, for
        /// a concrete art type (not GameObject, a Component or a ScriptableObject), a new empty
        /// instance is made instead and named after the last path segment. It is cached per path
        /// and type, so repeated loads return that same instance.
        /// </summary>
        internal static Object Load(string path, Type want, bool placeholder)
        {
            path = path.Trim('/');
            if (!s_Cache.TryGetValue(path, out var obj))
            {
                string file = FileOf(path);
                if (File.Exists(file)) obj = Read(path, file);
                else if (IsArt(want))
                {
                    string key = path + "|" + want.FullName;
                    if (!s_Cache.TryGetValue(key, out obj))
                    {
                        obj = (Object)Activator.CreateInstance(want, true);
                        obj.name = path.Split('/').Last();
                        s_Cache[key] = obj;
                    }
                }
            }
            return Adapt(obj, want);
        }

        static Object Adapt(Object obj, Type want)
        {
            if (obj == null || want.IsInstanceOfType(obj)) return obj;
            if (obj is GameObject go && (typeof(Component).IsAssignableFrom(want) || want.IsInterface)) return go.GetComponent(want);
            return null;
        }

        static JsonDocument ParseFile(string file) =>
            JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });

        static Object Read(string path, string file)
        {
            using var doc = ParseFile(file);
            var e = doc.RootElement;
            string typeName = e.TryGetProperty("$type", out var tn) ? tn.GetString() : null;
            if (typeName == null) throw new FormatException($"{file}: no \"$type\"");
            if (typeName == "GameObject") return BuildPrefab(e, path, true);
            var obj = (Object)Serial.New(FindType(typeName));
            obj.name = path.Split('/').Last();
            s_Cache[path] = obj;
            Serial.Fill(obj, e, new Serial.Context { Asset = true });
            if (obj is ScriptableObject so) so.Created();
            return obj;
        }

        internal static IEnumerable<Object> LoadAll(string folder, Type want)
        {
            string dir = Path.Combine(Root, folder.Trim('/'));
            if (!Directory.Exists(dir)) yield break;
            var scenes = SceneManagement.SceneManager.s_Registered.Select(s => s.path.Trim('/')).ToHashSet();
            foreach (var file in Directory.GetFiles(dir, "*.json", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                string path = Path.GetRelativePath(Root, file).Replace('\\', '/');
                path = path.Substring(0, path.Length - 5);
                if (scenes.Contains(path) || !Declares(file, want)) continue;
                var obj = Load(path, want, false);
                if (obj != null) yield return obj;
            }
        }

        // Whether a file's asset (or, for a prefab, a component on its root) can be of the wanted type, without loading it.
        static bool Declares(string file, Type want)
        {
            using var doc = ParseFile(file);
            var e = doc.RootElement;
            if (!e.TryGetProperty("$type", out var tn)) return false;
            if (tn.GetString() != "GameObject") return want.IsAssignableFrom(FindType(tn.GetString()));
            if (want.IsAssignableFrom(typeof(GameObject))) return true;
            return e.TryGetProperty("components", out var cs) && cs.EnumerateArray()
                .Any(c => c.TryGetProperty("$type", out var ct) && want.IsAssignableFrom(FindType(ct.GetString())));
        }

        // ---- prefabs: a tree of objects outside the scene ----
        internal static GameObject BuildPrefab(string path)
        {
            string file = FileOf(path);
            if (!File.Exists(file)) return null;
            using var doc = ParseFile(file);
            return BuildPrefab(doc.RootElement, path, false);
        }

        static GameObject BuildPrefab(JsonElement e, string path, bool cache)
        {
            var nodes = new List<(GameObject go, JsonElement node)>();
            var root = BuildNode(e, null, nodes, path.Split('/').Last());
            if (cache) s_Cache[path] = root;
            var ctx = new Serial.Context { Root = root, Asset = true };
            foreach (bool transforms in new[] { true, false })
                foreach (var (go, node) in nodes)
                {
                    if (!node.TryGetProperty("components", out var cs)) continue;
                    var taken = new HashSet<Component>();
                    foreach (var c in cs.EnumerateArray())
                    {
                        Type t = FindType(c.GetProperty("$type").GetString());
                        var comp = go.m_Components.FirstOrDefault(x => t.IsInstanceOfType(x) && !taken.Contains(x));
                        if (comp == null) continue;
                        taken.Add(comp);
                        if ((comp is Transform) == transforms) Serial.Fill(comp, c, ctx);
                    }
                }
            return root;
        }

        static GameObject BuildNode(JsonElement e, Transform parent, List<(GameObject, JsonElement)> nodes, string defaultName)
        {
            var comps = e.TryGetProperty("components", out var cs) ? cs.EnumerateArray().Select(c => FindType(c.GetProperty("$type").GetString())).ToList() : new List<Type>();
            string name = e.TryGetProperty("name", out var n) ? n.GetString() : defaultName;
            var go = new GameObject(name, comps.Contains(typeof(RectTransform)), false);
            if (e.TryGetProperty("active", out var a)) go.m_ActiveSelf = a.GetBoolean();
            if (e.TryGetProperty("tag", out var tag)) go.tag = tag.GetString();
            foreach (var t in comps) if (!typeof(Transform).IsAssignableFrom(t)) go.AddRaw(t);
            foreach (var t in comps)
                foreach (RequireComponent req in t.GetCustomAttributes(typeof(RequireComponent), true))
                    foreach (var r in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                        if (r != null && go.GetComponent(r) == null && !typeof(Transform).IsAssignableFrom(r)) go.AddRaw(r);
            go.m_Transform.SetParentRaw(parent);
            nodes.Add((go, e));
            if (e.TryGetProperty("children", out var kids))
                foreach (var k in kids.EnumerateArray()) BuildNode(k, go.m_Transform, nodes, "GameObject");
            return go;
        }

        // {"$path": "A/B"} inside a prefab ("" = its root; a number picks a child by index).
        internal static Object Resolve(GameObject root, string path, Type want)
        {
            Transform t = root.transform;
            foreach (var part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                t = int.TryParse(part, out int i) ? (i < t.childCount ? t.GetChild(i) : null) : t.m_Children.FirstOrDefault(c => c.name == part);
                if (t == null) { Console.WriteLine($"Resources: no object at $path '{path}' in {root.name}"); return null; }
            }
            if (want == typeof(GameObject) || want == typeof(Object)) return t.gameObject;
            var c2 = t.gameObject.GetComponent(want);
            if (c2 == null) Console.WriteLine($"Resources: no {want.Name} at $path '{path}' in {root.name}");
            return c2;
        }

        // ---- type names: simple or full, in every loaded assembly (and those they reference) ----
        internal static Type FindType(string name)
        {
            if (s_Types.TryGetValue(name, out var type)) return type;
            var asms = Assemblies();
            type = asms.Select(a => a.GetType(name, false)).FirstOrDefault(t => t != null);
            if (type == null)
            {
                var all = asms.SelectMany(SafeTypes).Where(t => t.Name == name).ToList();
                type = all.FirstOrDefault(t => typeof(Object).IsAssignableFrom(t)) ?? all.FirstOrDefault();
            }
            return s_Types[name] = type ?? throw new TypeLoadException($"Resources: no type named '{name}'");
        }

        static IEnumerable<Type> SafeTypes(Assembly a)
        {
            try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        static List<Assembly> s_Assemblies;

        // Found once: the program's assemblies do not change while it runs.
        static List<Assembly> Assemblies()
        {
            if (s_Assemblies != null) return s_Assemblies;
            var seen = AppDomain.CurrentDomain.GetAssemblies().ToList();
            // As a built player does, the game's assemblies beside the program count too, even those the start does not reference.
            foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                string n = Path.GetFileNameWithoutExtension(file);
                if (n.StartsWith("System") || n.StartsWith("Microsoft") || n.StartsWith("xunit") || seen.Any(a => a.GetName().Name == n)) continue;
                try { seen.Add(Assembly.LoadFrom(file)); } catch (Exception) { }
            }
            for (int i = 0; i < seen.Count; i++)
                foreach (var r in seen[i].GetReferencedAssemblies())
                {
                    if (r.Name.StartsWith("System") || r.Name.StartsWith("Microsoft") || r.Name == "netstandard" || r.Name == "mscorlib") continue;
                    if (seen.Any(a => a.GetName().Name == r.Name)) continue;
                    try { seen.Add(Assembly.Load(r)); } catch (Exception) { }
                }
            return s_Assemblies = seen;
        }

        internal static void Clear() { s_Cache.Clear(); s_Root = null; }
    }
}
