using System.Collections.Generic;
using UnityEngine;

namespace PrineRex.Strange
{
    /// <summary>
    /// Scene factory: hands out instances of its prefab (made under the factory) and takes them
    /// back into a pool. Without a prefab it makes a bare object carrying a T.
    /// </summary>
    public class TapFactory<T> : MonoBehaviour where T : Component
    {
        [SerializeField]
        private T prefab;

        private readonly Stack<T> pool = new Stack<T>();

        protected T GetInstance()
        {
            while (pool.Count > 0)
            {
                T pooled = pool.Pop();
                if (pooled != null)
                {
                    pooled.gameObject.SetActive(true);
                    return pooled;
                }
            }
            if (prefab != null)
            {
                return Instantiate(prefab, transform);
            }
            GameObject go = new GameObject(typeof(T).Name);
            go.transform.SetParent(transform);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Deactivates the instance and keeps it under the factory for the next GetInstance.
        /// </summary>
        public virtual void ReleaseInstance(T instance)
        {
            if (instance == null || pool.Contains(instance))
            {
                return;
            }
            instance.gameObject.SetActive(false);
            instance.transform.SetParent(transform);
            pool.Push(instance);
        }
    }
}
