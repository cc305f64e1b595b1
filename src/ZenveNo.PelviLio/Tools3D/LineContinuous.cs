/*
 * Builds the mesh for a connected 3D line. Each consecutive pair of Points becomes one segment of
 * four positions through AddSegment. Each group of four is then joined to the next group by a ring
 * of four rectangles. Both collections are frozen before they are assigned to the mesh.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace ZenveNo.PelviLio.Tools3D
{
    public class LineContinuous : Lines
    {
        protected override void RebuildGeometry()
        {
            double halfThickness = Thickness / 2;
            int lineCount = Points.Count - 1;
            Point3DCollection pointCollection = new Point3DCollection(lineCount * 4);
            for (int line = 0; line < lineCount; line++)
            {
                AddSegment(pointCollection, line, halfThickness);
            }

            pointCollection.Freeze();
            mesh.Positions = pointCollection;

            Int32Collection triangleIndices = new Int32Collection(8 * pointCollection.Count);
            for (int point = 0; point < pointCollection.Count; point = point + 4)
            {
                // Ten indices pair each of the four corners with the matching corner of the next
                // group (offset by 4). Repeating point and point + 4 at the end closes the ring
                // around the segment.
                SurfaceCurve.AddRectangleStride(triangleIndices, false, new int[] {
                    point,
                    point + 4,
                    point + 1,
                    point + 5,
                    point + 2,
                    point + 6,
                    point + 3,
                    point + 7,
                    point,
                    point + 4,});
            }

            triangleIndices.Freeze();
            mesh.TriangleIndices = triangleIndices;
        }
    }
}
