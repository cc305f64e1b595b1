/*
 * Range helpers: a test for a value between two limits given in either order, clamping into that
 * range, and picking the nearer of two values.
 */
using System;

namespace ZenveNo.MathTools
{
    /// <summary>
    /// Summary description for IaMath.
    /// </summary>
    class IaMath
    {
        /// <summary>
        /// The sign product is zero or negative only when value lies between the limits inclusive;
        /// e.g. 5 with limits 8 and 2 gives -1 · 1 = -1.
        /// </summary>
        public static bool WithinRange(double value, double limit1, double limit2)
        {
            int sign1 = Math.Sign(value-limit1);
            int sign2 = Math.Sign(value-limit2);
            return (sign1*sign2 <= 0);
        }

        public static double ClosestInRange(double value, double limit1, double limit2)
        {
            double min = Math.Min(limit1, limit2);
            double max = Math.Max(limit1, limit2);
            // Take care : Not exclusive conditions
            if (value < min)
                return min;
            if (value > max)
                return max;
            return value;
        }

        public static double ClosestValue(double value, double comp1, double comp2)
        {
            double diff1 = Math.Abs(value-comp1);
            double diff2 = Math.Abs(value-comp2);
            // Equal distances return comp2.
            if ( diff1 < diff2 )
                return comp1;
            else
                return comp2;
        }
    }
}
