/*
 * Deep-copies a list or dictionary by calling DeepClone on each element or value and collecting
 * the results in a new collection; a null input gives null rather than an empty copy.
 */
using System.Collections.Generic;

namespace PrineRex.Utils.Extensions
{
    public static class CollectionsExtensions
    {
        public static List<T> DeepClone<T>(this List<T> listToClone) where T : IDeepCloneable<T>
        {
            if (listToClone == null)
            {
                return null;
            }

            var clonedList = new List<T>();
            foreach (var item in listToClone)
            {
                // Order is kept; a null element throws here when T is a reference type.
                clonedList.Add(item.DeepClone());
            }

            return clonedList;
        }

        public static Dictionary<T, U> DeepClone<T, U>(this Dictionary<T, U> dictionaryToClone)
            where T : struct
            where U : IDeepCloneable<U>
        {
            if (dictionaryToClone == null)
            {
                return null;
            }

            var clonedDictionary = new Dictionary<T, U>();
            foreach (var item in dictionaryToClone)
            {
                // Keys are structs and are copied by value; only the values are deep-cloned.
                clonedDictionary.Add(item.Key, item.Value.DeepClone());
            }

            return clonedDictionary;
        }
    }
}
