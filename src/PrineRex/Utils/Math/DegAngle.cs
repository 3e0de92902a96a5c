/*
 * Stores an angle in degrees, normalized to [0, 360) on every construction and assignment.
 * Comparisons use the normalized values and arithmetic wraps around. Helpers measure arcs, find an
 * arc's midpoint and turn a vector into a clockwise bearing from up.
 */
using UnityEngine;
namespace PrineRex.Utils.Math
{
    public struct DegAngle
    {
        private float _val;

        public DegAngle(float angle)
        {
            _val = Trim(angle);
        }

        public float val
        {
            get { return _val; }
            set { _val = Trim(value); }
        }

        /// <summary>
        /// Examples: -30 gives 330, -360 gives 0 and 370 gives 10; fractions are kept because float
        /// % keeps them.
        /// </summary>
        private static float Trim(float ang)
        {
            if (ang < 0)
            {
                return (360 - (Mathf.Abs(ang) % 360)) % 360;
            }

            return ang % 360;
        }

        public static bool operator <=(DegAngle first, DegAngle second)
        {
            return first.val <= second.val;
        }

        public static bool operator <(DegAngle first, DegAngle second)
        {
            return first.val < second.val;
        }

        public static bool operator >=(DegAngle first, DegAngle second)
        {
            return first.val >= second.val;
        }

        public static bool operator >(DegAngle first, DegAngle second)
        {
            return first.val > second.val;
        }

        public static DegAngle operator -(DegAngle first, DegAngle second)
        {
            return new DegAngle(first.val - second.val);
        }

        public static DegAngle operator +(DegAngle first, DegAngle second)
        {
            return new DegAngle(first.val + second.val);
        }

        public static float GetSectionLength(DegAngle from, DegAngle to)
        {
            // Measured upward from from: 350 to 10 gives 20, while 10 to 350 gives 340.
            return (to - from).val;
        }

        public static DegAngle FindCenterAngle(DegAngle from, DegAngle to)
        {
            if (from > to) //clock transition
            {
                // Crossing zero: from 350 to 10 averages 350 and 370 to 360, which normalizes to
                // 0.
                return new DegAngle((from.val + (360f + to.val)) / 2f);
            }

            return new DegAngle((from.val + to.val) / 2f); //!clock transition
        }

        public static DegAngle GetVectorAngle(Vector2 vector)
        {
            float ang = Vector2.Angle(Vector2.up, vector); //direction of "ang" angle is unknown

            // The cross of up with (x, y) has z equal to -x, so vectors pointing left become 360
            // minus the angle; (1, 0) gives 90 and (-1, 0) gives 270.
            if (Vector3.Cross(Vector2.up, vector).z > 0)
            {
                ang = 360f - ang;
            }

            return new DegAngle(ang);
        }
    }
}
