// Stand-in for UnityEngine.AndroidJavaObject / AndroidJavaClass, answering as the game's Android host activity:
// UnityPlayer.currentActivity is the activity; showVideo plays a rewarded video at once and reports back by
// SendMessage(objectName, "RewardVideoCompleted", "1"); showInters shows an interstitial at once; hasVideoAds
// answers true; exit quits. Every call is printed.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        const string PlayerClass = "com.unity3d.player.UnityPlayer";
        const string ActivityClass = "com.unity3d.player.UnityPlayerActivity";

        readonly string className;

        /// <summary>
        /// The constructor keeps only the class name and ignores args, while Unity creates a Java
        /// object of that class with those arguments.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Dispose() { }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            // Only UnityPlayer.currentActivity is answered here, and any other static field
            // throws, while Unity reads the named field through JNI.
            if (className == PlayerClass && fieldName == "currentActivity" && typeof(FieldType) == typeof(AndroidJavaObject))
                return (FieldType)(object)new AndroidJavaObject(ActivityClass);
            throw new InvalidOperationException($"[android] no static field {className}.{fieldName}");
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log($"[android] {methodName}({string.Join(", ", args)})");
            if (className != ActivityClass)
                throw new InvalidOperationException($"[android] no method {className}.{methodName}");
            switch (methodName)
            {
                case "showVideo":
                    var name = (string)args[0];
                    var target = GameObject.Find(name);
                    Debug.Log($"[android] rewarded video watched, reward to '{name}'" + (target == null ? " (not found)" : ""));
                    if (target != null)
                        target.SendMessage("RewardVideoCompleted", "1");
                    break;
                case "showInters":
                    break;
                case "exit":
                    Application.Quit();
                    break;
                default:
                    throw new InvalidOperationException($"[android] no method {className}.{methodName}");
            }
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            if (className == ActivityClass && methodName == "hasVideoAds" && typeof(ReturnType) == typeof(bool))
            {
                Debug.Log("[android] hasVideoAds() = true");
                return (ReturnType)(object)true;
            }
            throw new InvalidOperationException($"[android] no method {className}.{methodName} returning {typeof(ReturnType).Name}");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
