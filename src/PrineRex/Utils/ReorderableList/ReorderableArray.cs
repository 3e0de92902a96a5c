/*
 * A serializable wrapper over a List<T> with indexing, Count, Add and enumeration; Unity's
 * serializer reaches the private list through SerializeField.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PrineRex.Utils.ReorderableList
{
    /// <summary>
    /// A serializable list; its elements are stored in the field "array".
    /// </summary>
    [Serializable]
    public class ReorderableArray<T> : IEnumerable<T>
    {
        [SerializeField]
        private List<T> array = new List<T>();

        public T this[int index]
        {
            // Out-of-range indexes throw from List<T>.
            get { return array[index]; }
            set { array[index] = value; }
        }

        public int Count
        {
            get { return array.Count; }
        }

        public void Add(T item)
        {
            array.Add(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Returns the list's own enumerator, so adding during a foreach throws
            // InvalidOperationException.
            return array.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
