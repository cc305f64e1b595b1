/*
 * Holds the three vertex indices of one mesh triangle so that triangles can be sorted for
 * painter's-algorithm drawing. Transform projects the vertices through the chart and keeps the one
 * that ClosestPointComparer ranks first. CompareTo orders triangles by that point, so Transform
 * must run on both triangles before they are compared.
 */
using System;
using System.Windows.Media.Media3D;
using System.Linq;

namespace ZenveNo.PelviLio
{
    internal class Triangle : IComparable<Triangle>
    {
        readonly int index1;
        readonly int index2;
        readonly int index3;
        Point3D closestPoint;
        readonly Point3D[] points = new Point3D[3];
        readonly ClosestPointComparer comparer = new ClosestPointComparer();

        public Triangle(int index1, int index2, int index3)
        {
            this.index1 = index1;
            this.index2 = index2;
            this.index3 = index3;
        }

        public void Transform(Chart3D chart, Point3DCollection positions)
        {
            points[0] = chart.TransformPoint(positions[index1]);
            points[1] = chart.TransformPoint(positions[index2]);
            points[2] = chart.TransformPoint(positions[index3]);
            // The sort is done in place, so Points returns the projected vertices in comparer
            // order, not in index order.
            Array.Sort(points, comparer.Compare);
            closestPoint = points.First();
        }

        public void AddTriangle(System.Windows.Media.Int32Collection triangleIndices)
        {
            triangleIndices.Add(index1);
            triangleIndices.Add(index2);
            triangleIndices.Add(index3);

            // add the same triangle with reversed winding order so we can see it from the back as well
            triangleIndices.Add(index1);
            // The reversed order index1, index3, index2 makes this second copy face the other way,
            // so the triangle also shows from behind.
            triangleIndices.Add(index3);
            triangleIndices.Add(index2);
        }

        public Point3D[] Points
        {
            get { return points; }
        }

        // for painter's algorithm
        public int CompareTo(Triangle other)
        {
            return comparer.Compare(closestPoint, other.closestPoint);
        }
    }
}
