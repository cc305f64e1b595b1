/*
 * Orders 3D points by Z, then Y, then X, and orders point arrays element by element with that
 * rule, placing the shorter array first when one is a prefix of the other. `CoordinateSystem`
 * sorts pairs of transformed and original corners with it, so the array order is decided by the
 * transformed point first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;

namespace ZenveNo.PelviLio
{
    class ClosestPointComparer : IComparer<Point3D> , IComparer<Point3D[]>
    {
        public int Compare(Point3D x, Point3D y)
        {
            int result;
            
            result = x.Z.CompareTo(y.Z);
            if (result != 0) 
                return result;
            
            result = x.Y.CompareTo(y.Y);
            if (result != 0) 
                return result;

            return x.X.CompareTo(y.X);
        }

        /// <summary>
        /// Only the first differing element decides the result; for example, arrays equal in every
        /// shared position but of lengths 2 and 3 compare by length, so the 2-element array comes
        /// first.
        /// </summary>
        public int Compare(Point3D[] x, Point3D[] y)
        {
            var minlength = Math.Min(x.Length, y.Length);

            for(int i = 0 ; i < minlength; i++)
            {
                var result = Compare(x[i], y[i]);
                if (result != 0)
                    return result;
            }
            return x.Length.CompareTo(y.Length);
        }
    }
}
