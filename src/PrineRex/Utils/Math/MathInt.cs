/*
 * Small integer and floating-point comparison helpers written with plain if checks.
 */
using UnityEngine;
namespace PrineRex.Utils.Math
{
    public static class MathInt
    {
        /// <summary>
        /// When min is above max, values below min return min and all others return max; for
        /// example, Clamp(5, 10, 0) gives 10.
        /// </summary>
        public static int Clamp(int value, int min, int max)
        {
            if (value < min)
            {
                return min;
            }

            if (value > max)
            {
                return max;
            }

            return value;
        }

        public static long Max(long first, long second)
        {
            if (first > second)
            {
                return first;
            }

            return second;
        }

        /// <summary>
        /// Ties and NaN comparisons return second, so Max(NaN, 1) gives 1 but Max(1, NaN) gives
        /// NaN.
        /// </summary>
        public static double Max(double first, double second)
        {
            if (first > second)
            {
                return first;
            }

            return second;
        }

        /// <summary>
        /// Inclusive at both ends; a NaN value gives false.
        /// </summary>
        public static bool Contains(float value, float min, float max)
        {
            if (value >= min && value <= max)
            {
                return true;
            }

            return false;
        }

        public static int Sign(int value)
        {
            if (value > 0)
            {
                return 1;
            }

            if (value < 0)
            {
                return -1;
            }

            return 0;
        }
    }
}
