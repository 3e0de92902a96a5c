/*
 * Integer vector used as a board cell or a unit step. The four unit steps sit in the directions
 * array in DirectionTetra order, so converting between a step and an enum is an index lookup each
 * way. Operators make new values, and equality and hash depend only on x and y.
 */
using System;

namespace PrineRex.Utils.Math
{
    /// <summary>
    /// Integer grid point or step; y grows upward, so N is (0,1). Equal by value.
    /// </summary>
    [Serializable]
    public struct Point2D : IEquatable<Point2D>
    {
        public int x;
        public int y;

        public static readonly Point2D N = new Point2D(0, 1);
        public static readonly Point2D E = new Point2D(1, 0);
        public static readonly Point2D S = new Point2D(0, -1);
        public static readonly Point2D W = new Point2D(-1, 0);
        public static readonly Point2D zero = new Point2D(0, 0);
        public static readonly Point2D minusOne = new Point2D(-1, -1);

        // Indexed by DirectionTetra.
        private static readonly Point2D[] directions = { N, E, S, W };

        public Point2D(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Negates both parts: N gives S, and E gives W.
        /// </summary>
        public Point2D Opposite()
        {
            return new Point2D(-x, -y);
        }

        /// <summary>
        /// Throws for anything but one of the four unit steps.
        /// </summary>
        public DirectionTetra ToDirection()
        {
            // IndexOf uses Equals, which compares by value here, so a fresh (1,0) finds index 1
            // and casts to E.
            int index = Array.IndexOf(directions, this);
            if (index < 0)
                throw new ArgumentException("Not a direction: " + this);
            return (DirectionTetra)index;
        }

        /// <summary>
        /// Goes through the DirectionTetra index, so T's values 0 to 3 must mean N, E, S, W for the
        /// result to be the same direction.
        /// </summary>
        public T ToDirection<T>() where T : struct, Enum
        {
            return (T)Enum.ToObject(typeof(T), (int)ToDirection());
        }

        public static Point2D FromDirection<T>(T dir) where T : struct, Enum
        {
            // A value outside 0 to 3 throws IndexOutOfRangeException.
            return directions[Convert.ToInt32(dir)];
        }

        public static Point2D operator +(Point2D a, Point2D b)
        {
            return new Point2D(a.x + b.x, a.y + b.y);
        }

        public static Point2D operator -(Point2D a, Point2D b)
        {
            return new Point2D(a.x - b.x, a.y - b.y);
        }

        public static bool operator ==(Point2D a, Point2D b)
        {
            return a.x == b.x && a.y == b.y;
        }

        public static bool operator !=(Point2D a, Point2D b)
        {
            return !(a == b);
        }

        public bool Equals(Point2D other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is Point2D other && this == other;
        }

        public override int GetHashCode()
        {
            // Multiplication binds tighter than ^, so (1,0) hashes to 397 and (0,1) to 1, which
            // keeps mirrored points apart.
            return x * 397 ^ y;
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ")";
        }
    }
}
