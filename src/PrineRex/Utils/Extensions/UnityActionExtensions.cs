/*
 * These Dispatch overloads call a UnityAction with zero to three arguments only when IsValid
 * accepts it, and return whether it ran. A null action, or one bound to a destroyed object, is
 * skipped without throwing.
 */
using UnityEngine.Events;

namespace PrineRex.Utils.Extensions
{
    public static class UnityActionExtensions
    {
        /// <summary>
        /// IsValid is the only guard, so an exception thrown by a handler still reaches the caller.
        /// </summary>
        public static bool Dispatch(this UnityAction action)
        {
            if (action.IsValid())
            {
                action.Invoke();
                return true;
            }

            return false;
        }

        public static bool Dispatch<T>(this UnityAction<T> action, T parameter)
        {
            if (action.IsValid())
            {
                action.Invoke(parameter);
                return true;
            }

            return false;
        }

        public static bool Dispatch<T, U>(this UnityAction<T, U> action, T parameter1, U parameter2)
        {
            if (action.IsValid())
            {
                action.Invoke(parameter1, parameter2);
                return true;
            }

            return false;
        }

        public static bool Dispatch<T, U, W>(this UnityAction<T, U, W> action, T parameter1, U parameter2, W parameter3)
        {
            if (action.IsValid())
            {
                action.Invoke(parameter1, parameter2, parameter3);
                return true;
            }

            return false;
        }
    }
}
