/*
 * Converts between a `Point3D` and a `Vector3D` with the same X, Y and Z components.
 */
using System;
using System.Windows.Media.Media3D;

namespace ZenveNo.PelviLio
{
    static class Convert3D
    {
        public static Vector3D Convert(Point3D point)
        {
            return new Vector3D(point.X, point.Y, point.Z);
        }

        public static Point3D Convert(Vector3D vector)
        {
            return new Point3D(vector.X, vector.Y, vector.Z);
        }
    }
}
