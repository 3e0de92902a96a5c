// Stand-in for UnityEngine.GameObject (Unity engine): activity, components, finding, messages, scene membership.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true, m_InScene, m_KeepOnLoad;
        internal Transform m_Transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false, true) { }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }

        // An object outside the scene (a prefab asset part or a copy being built) when inScene is false.
        internal GameObject(string name, bool rect, bool inScene)
        {
            this.name = name;
            m_Transform = rect ? new RectTransform() : new Transform();
            Attach(m_Transform);
            if (inScene) { m_InScene = true; Engine.s_Roots.Add(this); }
        }

        internal void Attach(Component c) { c.m_GameObject = this; m_Components.Add(c); }

        public GameObject gameObject => this;
        public Transform transform => m_Transform;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveSelf && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Any string is accepted as a tag in this stub, while Unity throws when a tag that is not
        /// defined in the project is assigned.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool CompareTag(string tag) => this.tag == tag;
        public SceneManagement.Scene scene => m_InScene ? SceneManagement.SceneManager.GetActiveScene() : default;

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Engine.Refresh(this);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            if (componentType == typeof(RectTransform) || componentType == typeof(Transform))
            {
                if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform)) m_Transform.BecomeRect();
                return m_Transform;
            }
            var c = AddRaw(componentType);
            Engine.Refresh(this, c);
            return c;
        }

        internal Component AddRaw(Type type)
        {
            if (type.IsAbstract) throw new ArgumentException("Cannot add component of abstract type " + type.Name);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            return c;
        }

        IEnumerable<Component> Live => m_Components.Where(c => !c.m_Destroyed);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => Live.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => Live.OfType<T>().ToArray();
        public Component[] GetComponents(Type type) => Live.Where(type.IsInstanceOfType).ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type, bool includeInactive = false) =>
            Tree(includeInactive).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Tree(includeInactive).SelectMany(g => g.Live.OfType<T>()).ToArray();
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) =>
            Tree(includeInactive).SelectMany(g => g.Live.Where(type.IsInstanceOfType)).ToArray();

        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive) => (T)(object)GetComponentInParent(typeof(T), includeInactive);
        public Component GetComponentInParent(Type type, bool includeInactive = false) =>
            Parents(includeInactive).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);

        // This object and its descendants, depth first; inactive ones are left out unless asked for.
        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            var stack = new Stack<GameObject>();
            stack.Push(this);
            while (stack.Count > 0)
            {
                var go = stack.Pop();
                if (go.m_Destroyed) continue;
                yield return go;
                var kids = go.m_Transform.m_Children;
                for (int i = kids.Count - 1; i >= 0; i--)
                    if (includeInactive || kids[i].gameObject.m_ActiveSelf) stack.Push(kids[i].gameObject);
            }
        }

        IEnumerable<GameObject> Parents(bool includeInactive)
        {
            for (var t = m_Transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy) yield return t.gameObject;
        }

        // ---- finding and messages ----
        public static GameObject Find(string name)
        {
            foreach (var root in Engine.s_Roots.ToArray())
            {
                if (!root.activeInHierarchy) continue;
                if (name.Contains('/'))
                {
                    var parts = name.TrimStart('/').Split('/', 2);
                    if (root.name != parts[0]) continue;
                    var t = root.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    continue;
                }
                var hit = root.Tree(false).FirstOrDefault(g => g.name == name);
                if (hit != null) return hit;
            }
            return null;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in Live.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo m = Engine.FindMethod(c.GetType(), methodName, value == null ? 0 : 1) ?? Engine.FindMethod(c.GetType(), methodName, 0);
                if (m == null) continue;
                received = true;
                Engine.Invoke(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            // A missing receiver is only printed to the console here, while Unity reports it as an
            // error through its log.
            if (!received && options == SendMessageOptions.RequireReceiver)
                Console.WriteLine($"SendMessage {methodName} has no receiver on {name}!");
        }

        // ---- life and copies ----
        internal void EnterScene()
        {
            foreach (var go in Tree(true)) go.m_InScene = true;
            if (m_Transform.parent == null && !Engine.s_Roots.Contains(this)) Engine.s_Roots.Add(this);
            Engine.Refresh(this);
        }

        internal static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.m_Transform is RectTransform, false)
            { m_ActiveSelf = src.m_ActiveSelf, tag = src.tag, layer = src.layer };
            map[src] = go;
            map[src.m_Transform] = go.m_Transform;
            go.m_Transform.CopyFrom(src.m_Transform);
            foreach (var c in src.Live)
                if (!(c is Transform)) map[c] = go.AddRaw(c.GetType());
            foreach (var child in src.m_Transform.m_Children.ToArray())
                CopyTree(child.gameObject, map).m_Transform.SetParentRaw(go.m_Transform);
            return go;
        }

        internal override void DestroyNow()
        {
            var all = Tree(true).ToList();
            m_ActiveSelf = false;
            Engine.Refresh(this);
            foreach (var go in all)
                foreach (var c in go.m_Components.ToArray())
                    if (c is Behaviour b) b.Shutdown(); // siblings stay in place while OnDestroy runs
            foreach (var go in all) { foreach (var c in go.m_Components) c.m_Destroyed = true; go.m_Destroyed = true; go.m_InScene = false; }
            m_Transform.SetParentRaw(null);
            Engine.s_Roots.Remove(this);
        }
    }
}
