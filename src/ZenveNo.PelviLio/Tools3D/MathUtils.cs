using System;
using System.Windows;
using System.Windows.Media.Media3D;

namespace ZenveNo.PelviLio.Tools3D
{
    /// <summary>
    /// Matrices that project the 3D content of a viewport onto its 2D surface.
    /// </summary>
    internal static class MathUtils
    {
        /// <summary>
        /// The transform from world coordinates to the pixels of the viewport: the camera's view,
        /// its projection onto the square -1..1, and that square stretched over the viewport
        /// rectangle with y pointing down. Depth grows with the distance from the camera. success
        /// is false while the visual has no projection camera or no viewport size yet.
        /// </summary>
        public static Matrix3D TryWorldToViewportTransform(Viewport3DVisual visual, out bool success)
        {
            success = false;
            if (visual == null)
                return Matrix3D.Identity;

            ProjectionCamera camera = visual.Camera as ProjectionCamera;
            Rect viewport = visual.Viewport;
            if (camera == null || viewport.IsEmpty || viewport.Width <= 0 || viewport.Height <= 0)
                return Matrix3D.Identity;

            Matrix3D projection;
            if (!TryGetProjection(camera, viewport.Width / viewport.Height, out projection))
                return Matrix3D.Identity;

            Matrix3D result = GetView(camera);
            result.Append(projection);
            result.Append(new Matrix3D(
                viewport.Width / 2, 0, 0, 0,
                0, -viewport.Height / 2, 0, 0,
                0, 0, 1, 0,
                viewport.X + viewport.Width / 2, viewport.Y + viewport.Height / 2, 0, 1));
            success = true;
            return result;
        }

        /// <summary>
        /// Moves the camera position to the origin and turns its look direction onto -z and its up
        /// direction onto +y.
        /// </summary>
        private static Matrix3D GetView(ProjectionCamera camera)
        {
            Vector3D zAxis = -camera.LookDirection;
            zAxis.Normalize();
            Vector3D xAxis = Vector3D.CrossProduct(camera.UpDirection, zAxis);
            xAxis.Normalize();
            Vector3D yAxis = Vector3D.CrossProduct(zAxis, xAxis);
            Vector3D position = (Vector3D)camera.Position;

            return new Matrix3D(
                xAxis.X, yAxis.X, zAxis.X, 0,
                xAxis.Y, yAxis.Y, zAxis.Y, 0,
                xAxis.Z, yAxis.Z, zAxis.Z, 0,
                -Vector3D.DotProduct(xAxis, position),
                -Vector3D.DotProduct(yAxis, position),
                -Vector3D.DotProduct(zAxis, position), 1);
        }

        /// <summary>
        /// Orthographic cameras map their Width across the viewport; perspective cameras their
        /// horizontal field of view. With an infinite far plane the depth is the distance beyond
        /// the near plane.
        /// </summary>
        private static bool TryGetProjection(ProjectionCamera camera, double aspectRatio, out Matrix3D projection)
        {
            double near = camera.NearPlaneDistance;
            double far = camera.FarPlaneDistance;
            projection = Matrix3D.Identity;

            OrthographicCamera orthographic = camera as OrthographicCamera;
            if (orthographic != null)
            {
                double width = orthographic.Width;
                double depthScale = double.IsPositiveInfinity(far) ? -1 : 1 / (near - far);
                projection = new Matrix3D(
                    2 / width, 0, 0, 0,
                    0, 2 * aspectRatio / width, 0, 0,
                    0, 0, depthScale, 0,
                    0, 0, near * depthScale, 1);
                return true;
            }

            PerspectiveCamera perspective = camera as PerspectiveCamera;
            if (perspective != null)
            {
                double xScale = 1 / Math.Tan(perspective.FieldOfView * Math.PI / 360);
                double depthScale = double.IsPositiveInfinity(far) ? -1 : far / (near - far);
                projection = new Matrix3D(
                    xScale, 0, 0, 0,
                    0, xScale * aspectRatio, 0, 0,
                    0, 0, depthScale, -1,
                    0, 0, near * depthScale, 0);
                return true;
            }

            return false;
        }
    }
}
