// Stand-in for Unity's serializer (Unity engine): which fields are serialized, copying them (Instantiate), reading them from JSON.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

#pragma warning disable SYSLIB0050 // Unity's [Serializable] and [NonSerialized] flags are read here, not used for formatting

namespace UnityEngine
{
    internal static class Serial
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly s_Engine = typeof(Object).Assembly;
        static readonly HashSet<Type> s_Core = new HashSet<Type>
            { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject), typeof(Transform), typeof(RectTransform), typeof(GameObject) };

        // Unity's rule: public or [SerializeField] instance fields, not readonly, not [NonSerialized], of a serializable type.
        internal static FieldInfo[] Fields(Type type)
        {
            if (s_Fields.TryGetValue(type, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object) && !s_Core.Contains(t); t = t.BaseType)
                list.InsertRange(0, t.GetFields(Declared).Where(f => !f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0
                    && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType)));
            return s_Fields[type] = list.ToArray();
        }

        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !IsList(t.GetElementType()) && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return !IsList(t.GetGenericArguments()[0]) && IsSerializable(t.GetGenericArguments()[0]);
            if (t.IsGenericType || typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsPointer) return false;
            return (t.Attributes & TypeAttributes.Serializable) != 0 || t.IsValueType && t.Assembly == s_Engine;
        }

        static bool IsList(Type t) => t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        // ---- Instantiate's copy: Object references found in map point at the copies ----
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (var f in CopiedFields(src.GetType())) f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        // The engine's own types (stand-ins) copy all their fields, as Unity copies their native state.
        static IEnumerable<FieldInfo> CopiedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object) && !s_Core.Contains(t); t = t.BaseType)
            {
                if (t.Assembly != s_Engine) { foreach (var f in t.GetFields(Declared).Where(f => Fields(type).Contains(f))) yield return f; continue; }
                foreach (var f in t.GetFields(Declared)) if (!f.IsInitOnly && !f.IsLiteral) yield return f;
            }
        }

        internal static object Remap(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var copy) ? copy : o;
                case string _: return v;
                case Delegate _: return v;
                // Instantiate gives the copy a new, empty event of the same type, so persistent
                // listeners are not carried over. Unity copies an event's serialized listeners
                // along with the object.
                case Events.UnityEventBase _: return Activator.CreateInstance(v.GetType(), true);
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Remap(a.GetValue(i), map), i);
                    return arr;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) nl.Add(Remap(x, map));
                    return nl;
            }
            Type t = v.GetType();
            if (t.IsValueType || !IsSerializable(t)) return v;
            object c = New(t);
            CopyFields(v, c, map);
            return c;
        }

        internal static object New(Type t) =>
            t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        // ---- reading JSON: the resource data contract and JsonUtility ----
        internal sealed class Context
        {
            public GameObject Root;           // for {"$path": ...} inside a prefab
            public bool Asset;                // asset data may also set properties by name
        }

        internal static void Fill(object target, JsonElement obj, Context ctx)
        {
            Type type = target.GetType();
            foreach (var p in obj.EnumerateObject())
            {
                if (p.Name.StartsWith("$")) continue;
                // Unity's serializer sets only serialized fields. Here, asset data and JSON for a
                // struct may also set any non-readonly field found by name anywhere up the class
                // chain, serialized or not. When no such field matches, they may call a public
                // property setter.
                var f = Fields(type).FirstOrDefault(x => x.Name == p.Name)
                        ?? (ctx?.Asset == true || type.IsValueType ? FindField(type, p.Name) : null);
                if (f != null) { f.SetValue(target, Read(p.Value, f.FieldType, f.GetValue(target), ctx)); continue; }
                var prop = ctx?.Asset == true || type.IsValueType ? type.GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public) : null;
                if (prop != null && prop.CanWrite) { prop.SetValue(target, Read(p.Value, prop.PropertyType, prop.CanRead ? prop.GetValue(target) : null, ctx)); continue; }
                if (ctx?.Asset == true) Console.WriteLine($"Resources: {type.Name} has no field '{p.Name}'");
            }
        }

        static FieldInfo FindField(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Declared);
                if (f != null && !f.IsInitOnly) return f;
            }
            return null;
        }

        internal static object Read(JsonElement e, Type t, object existing, Context ctx)
        {
            if (e.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.ToString();
            if (t == typeof(bool)) return e.ValueKind == JsonValueKind.True || e.ValueKind == JsonValueKind.Number && e.GetDouble() != 0;
            if (t.IsEnum)
                return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString(), true) : Enum.ToObject(t, e.GetInt64());
            if (t.IsPrimitive)
            {
                if (t == typeof(char)) return e.ValueKind == JsonValueKind.String ? (e.GetString() + "\0")[0] : (char)e.GetInt32();
                double d = e.ValueKind == JsonValueKind.String ? double.Parse(e.GetString(), CultureInfo.InvariantCulture) : e.GetDouble();
                if (t == typeof(long) && e.ValueKind == JsonValueKind.Number && e.TryGetInt64(out long l)) return l;
                if (t == typeof(ulong) && e.ValueKind == JsonValueKind.Number && e.TryGetUInt64(out ulong ul)) return ul;
                return Convert.ChangeType(t == typeof(float) || t == typeof(double) ? d : Math.Round(d), t, CultureInfo.InvariantCulture);
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (e.ValueKind != JsonValueKind.Object) return null;
                if (e.TryGetProperty("$asset", out var a)) return AssetLoader.Load(a.GetString(), t, true);
                if (e.TryGetProperty("$path", out var p)) return ctx?.Root != null ? AssetLoader.Resolve(ctx.Root, p.ToString(), t) : null;
                return existing;              // JsonUtility's {"instanceID": n}: references stay as they are
            }
            if (t.IsArray)
            {
                var el = t.GetElementType();
                var arr = Array.CreateInstance(el, e.GetArrayLength());
                int i = 0;
                foreach (var x in e.EnumerateArray()) arr.SetValue(Read(x, el, null, ctx), i++);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var el = t.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(t);
                foreach (var x in e.EnumerateArray()) list.Add(Read(x, el, null, ctx));
                return list;
            }
            if (e.ValueKind != JsonValueKind.Object) throw new FormatException($"expected an object for {t.Name}, got {e.ValueKind}");
            if (e.TryGetProperty("$type", out var tn)) t = AssetLoader.FindType(tn.GetString());
            object target = existing != null && t.IsInstanceOfType(existing) ? existing : New(t);
            Fill(target, e, ctx);
            return target;
        }
    }
}
