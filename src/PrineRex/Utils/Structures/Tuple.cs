/*
 * Reference-type pair whose Equals, == and hash all go through the default comparers of T1 and T2,
 * so two separate instances with equal members match.
 */
using System;
using System.Collections.Generic;

namespace PrineRex.Utils.Structures
{
    /// <summary>
    /// Pair of values, equal by value (== too), so it serves as a key or a list member.
    /// </summary>
    [Serializable]
    public class Tuple<T1, T2> : IEquatable<Tuple<T1, T2>>
    {
        /// <summary>
        /// The members are public and writable: changing one while the tuple is a dictionary key
        /// changes its hash, and lookups stop finding it.
        /// </summary>
        public T1 first;
        public T2 second;

        public Tuple(T1 first, T2 second)
        {
            this.first = first;
            this.second = second;
        }

        public bool Equals(Tuple<T1, T2> other)
        {
            // A null other gives false; null members compare equal to each other through the
            // default comparer.
            return !ReferenceEquals(other, null) && EqualityComparer<T1>.Default.Equals(first, other.first)
                && EqualityComparer<T2>.Default.Equals(second, other.second);
        }

        public override bool Equals(object obj)
        {
            // as gives null for any other type, which Equals turns into false.
            return Equals(obj as Tuple<T1, T2>);
        }

        public override int GetHashCode()
        {
            return EqualityComparer<T1>.Default.GetHashCode(first) * 397 ^ EqualityComparer<T2>.Default.GetHashCode(second);
        }

        public static bool operator ==(Tuple<T1, T2> a, Tuple<T1, T2> b)
        {
            // Two nulls are equal; a null on one side only is not.
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(Tuple<T1, T2> a, Tuple<T1, T2> b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return "(" + first + ", " + second + ")";
        }
    }
}
