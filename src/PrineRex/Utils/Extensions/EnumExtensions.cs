/*
 * Counts an enum's names and steps through its values with wrap-around, in the order
 * Enum.GetValues returns, which is sorted by underlying value.
 */
using System;
using UnityEngine;

namespace PrineRex.Utils.Extensions
{
    public static class EnumExtensions
    {
        public static int NumItems(this Type type)
        {
            if (type.IsEnum)
            {
                // Counts names, so aliases sharing one value each count; a non-enum type logs an
                // error and gives 0.
                return Enum.GetNames(type).Length;
            }

            Debug.LogError("Cannot call this method on non-enum!");
            return 0;
        }

        public static T Next<T>(this T src) where T : struct
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException($"Argumnent {typeof(T).FullName} is not an Enum");
            }

            T[] array = (T[]) Enum.GetValues(src.GetType());
            int index = Array.IndexOf(array, src) + 1;
            // Wraps from the last value to the first: ColorType.CTA2.Next() gives Normal.
            return (array.Length == index) ? array[0] : array[index];
        }

        public static T Previous<T>(this T src) where T : struct
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException($"Argumnent {typeof(T).FullName} is not an Enum");
            }

            T[] array = (T[]) Enum.GetValues(src.GetType());
            int index = Array.IndexOf(array, src) - 1;
            // Wraps from the first value to the last: ColorType.Normal.Previous() gives CTA2.
            return (index >= 0) ? array[index] : array[array.Length - 1];
        }
    }
}
