// Stand-in for UnityEngine.Object (Unity engine): names, ids, "destroyed equals null", Instantiate, Destroy, Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        readonly int m_Id = ++s_NextId;
        string m_Name = "";
        internal bool m_Destroyed, m_DestroyPending;

        protected Object() { }

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => m_Name;
        internal virtual void SetName(string value) => m_Name = value ?? "";

        public int GetInstanceID() => m_Id;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;
        public static bool operator ==(Object x, Object y) => ReferenceEquals(x, y) || IsNull(x) && IsNull(y);
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !IsNull(exists);

        // ---- Instantiate: a deep copy of the object tree ----
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Instantiate((Object)original, parent, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Instantiate((Object)original, position, rotation, parent);

        public static Object Instantiate(Object original) => Instantiate(original, null, false);
        public static Object Instantiate(Object original, Transform parent) => Instantiate(original, parent, false);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            var copy = Clone(original, parent, false, t => { t.position = position; t.rotation = rotation; });
            return copy;
        }

        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) =>
            Clone(original, parent, worldPositionStays, null);

        static Object Clone(Object original, Transform parent, bool worldPositionStays, Action<Transform> place)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null)
            {
                var asset = (Object)Activator.CreateInstance(original.GetType(), true);
                Serial.CopyFields(original, asset, new Dictionary<Object, Object>());
                asset.name = original.name + "(Clone)";
                if (asset is ScriptableObject so) so.Created();
                return asset;
            }
            var map = new Dictionary<Object, Object>();
            GameObject copy = GameObject.CopyTree(sourceGo, map);
            foreach (var pair in map)
                if (pair.Key is Component src && !(src is Transform)) Serial.CopyFields(src, pair.Value, map);
            copy.name = sourceGo.name + "(Clone)";
            Transform t = copy.transform;
            if (parent != null) t.SetParent(parent, worldPositionStays);
            place?.Invoke(t);
            if (parent == null || parent.gameObject.m_InScene) copy.EnterScene();
            return map[original];
        }

        // ---- Destroy ----
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj) || obj.m_DestroyPending) return;
            if (t > 0f) { Engine.DestroyLater(obj, t); return; }
            obj.m_DestroyPending = true;
            Engine.s_PendingDestroy.Add(obj);
        }
        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
        /// <summary>
        /// allowDestroyingAssets is ignored, so this stub destroys whatever it is given, while
        /// Unity refuses to destroy an asset unless the flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (!IsNull(obj)) obj.DestroyNow(); }

        internal virtual void DestroyNow()
        {
            m_Destroyed = true;
            Engine.Call(this, "OnDisable");
            Engine.Call(this, "OnDestroy");
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // A child is handled by marking its root in this stub, while Unity's DontDestroyOnLoad
            // works only for root objects and warns when given a child.
            if (go != null) go.transform.root.gameObject.m_KeepOnLoad = true;
        }

        // ---- Find (active scene objects only) ----
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object FindObjectOfType(Type type) => FindAll(type).FirstOrDefault();
        public static Object[] FindObjectsOfType(Type type) => FindAll(type).ToArray();

        static IEnumerable<Object> FindAll(Type type)
        {
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                foreach (var so in ScriptableObject.s_Live.ToArray())
                    if (so && type.IsInstanceOfType(so)) yield return so;
                yield break;
            }
            foreach (var root in Engine.s_Roots.ToArray())
                foreach (var go in root.Tree(false))
                {
                    if (type == typeof(GameObject)) { yield return go; continue; }
                    foreach (var c in go.m_Components)
                        if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
                }
        }
    }
}
