/*
 * Gives subclasses a protected static instance that is cached after the first FindObjectOfType
 * hit. While no object of type T exists, each read searches again, logs an error and returns null.
 * The setter lets a subclass assign the instance directly.
 */
using UnityEngine;
namespace PrineRex.Utils.Behaviours
{
    public class ProtectedSingleton<T> : MonoBehaviour where T : Component
    {
        protected static T instance
        {
            get
            {
                if (mInstance != null)
                {
                    return mInstance;
                }

                mInstance = FindObjectOfType<T>();
                if (mInstance != null)
                {
                    return mInstance;
                }

                Debug.LogError("Instance of " + typeof(T) + " not found!");
                return null;
            }

            set { mInstance = value; }
        }

        private static T mInstance;
    }
}
