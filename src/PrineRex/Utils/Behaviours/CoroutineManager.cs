/*
 * Lets any code run coroutines on a shared host that Singleton creates on first use and keeps
 * across scene loads. The casts reach MonoBehaviour's own methods rather than these hiding
 * statics, and every coroutine stops when the host is destroyed.
 */
using System.Collections;
using UnityEngine;

namespace PrineRex.Utils.Behaviours
{
    public class CoroutineManager : Singleton<CoroutineManager>
    {
        public new static Coroutine StartCoroutine(IEnumerator routine)
        {
            return ((MonoBehaviour)Singleton<CoroutineManager>.Instance).StartCoroutine(routine);
        }

        public new static void StopCoroutine(Coroutine routine)
        {
            ((MonoBehaviour)Singleton<CoroutineManager>.Instance).StopCoroutine(routine);
        }

        private void OnDestroy()
        {
            StopAllCoroutines();
        }
    }
}
