/*
 * Supplies a static Instance for each component type T, cached per T. When there is no live cached
 * instance, a read searches the active objects. One match is cached; several log an error and
 * return the first without caching it. No match during quit returns null, and otherwise a new
 * GameObject carrying T and DontDestroyOnLoad is created and cached.
 */
using UnityEngine;
namespace PrineRex.Utils.Behaviours
{
    public class Singleton<T> : MonoBehaviour where T : Component
    {
        private static T instance = null;
        public static T Instance
        {
            get
            {
                // A destroyed component compares equal to null here, so a fresh search follows.
                if (instance != null)
                {
                    return instance;
                }

                T[] activeObjects = FindObjectsOfType<T>();
                if (activeObjects.Length == 1)
                {
                    instance = activeObjects[0];
                    return instance;
                }
                if (activeObjects.Length > 1)
                {
                    Debug.LogError("More than 1 instance of singleton class!");
                    return activeObjects[0];
                }

                if (activeObjects.Length == 0 && isQuitting)
                {
                    return null;
                }

                if (activeObjects.Length == 0)
                {
                    GameObject obj = new GameObject(typeof(T).ToString());
                    instance = obj.AddComponent<T>();
                    obj.AddComponent<DontDestroyOnLoad>();
                    return instance;
                }

                return null;
            }
        }

        private static bool isQuitting;
        void OnApplicationQuit()
        {
            isQuitting = true;
        }
    }
}
