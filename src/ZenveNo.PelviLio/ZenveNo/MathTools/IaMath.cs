/*
 * Small numeric helpers that test whether a value lies between two limits, clamp a value into
 * them, and pick the nearer of two candidates; the limits may be given in either order.
 */
using System;
using System.Linq;
using System.Windows.Media.Media3D;

namespace ZenveNo.MathTools
{
    class IaMath
    {
        /// <summary>
        /// The two signs multiply to zero or a negative number only when `value` lies between the
        /// limits, inclusive; for example, 5 with limits 10 and 0 gives −1 × 1 = −1, which returns
        /// true.
        /// </summary>
        public static bool WithinRange(double value, double limit1, double limit2)
        {
            var s1 = Math.Sign(value - limit1);
            var s2 = Math.Sign((value - limit2));
            return (s1 * s2 <= 0);
        }

        public static double ClosestInRange(double value, double limit1, double limit2)
        {
            double min = Math.Min(limit1, limit2);
            double max = Math.Max(limit1, limit2);

            if (value < min)
                return min;
            else if (value > max)
                return max;
            else
                return value;
        }

        /// <summary>
        /// On equal distances the second candidate is returned.
        /// </summary>
        public static double ClosestValue(double value, double comp1, double comp2)
        {
            var d1 = Math.Abs(value - comp1);
            var d2 = Math.Abs(value - comp2);

            if (d1 < d2)
                return comp1;
            else
                return comp2;
        }
        
    }
}
