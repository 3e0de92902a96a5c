// Stand-in for UnityEngine.ScriptableObject (Unity engine): data assets, made by CreateInstance or loaded from Resources.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        internal static readonly List<ScriptableObject> s_Live = new List<ScriptableObject>();

        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(string className) => CreateInstance(AssetLoader.FindType(className));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.Created();
            return so;
        }

        // Awake and OnEnable once the object's data is in place.
        internal void Created()
        {
            s_Live.Add(this);
            Engine.Call(this, "Awake");
            Engine.Call(this, "OnEnable");
        }

        internal override void DestroyNow()
        {
            base.DestroyNow();
            s_Live.Remove(this);
        }
    }
}
