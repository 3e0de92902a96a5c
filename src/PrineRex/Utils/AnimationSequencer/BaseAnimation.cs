/*
 * Adapts the untyped IAnimation call to a typed Execute; a target of another type arrives as null
 * because of the as cast.
 */
using UnityEngine;

namespace PrineRex.Utils.AnimationSequencer
{
    public abstract class BaseAnimation<T> : IAnimation where T : MonoBehaviour
    {
        protected abstract float Execute(T target);

        public float Execute(MonoBehaviour target)
        {
            return Execute(target as T); 
        }
    }
}
