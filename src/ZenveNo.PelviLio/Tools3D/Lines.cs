using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace ZenveNo.PelviLio.Tools3D
{
    /// <summary>
    /// Straight 3D lines drawn Thickness pixels wide whatever the camera: Points are taken in
    /// pairs, each pair one line. Every line is a flat band facing the viewer, rebuilt from the
    /// projection whenever the points, the thickness or the view change.
    /// </summary>
    public class Lines : ModelVisual3D
    {
        protected readonly MeshGeometry3D mesh = new MeshGeometry3D();
        private readonly GeometryModel3D model;
        private Point3DCollection points = new Point3DCollection();
        private Color color = Colors.Black;
        private double thickness = 1;

        /// <summary>
        /// Projection of this visual onto the viewport's pixels, and back, for the current build.
        /// </summary>
        private Matrix3D visualToScreen = Matrix3D.Identity;
        private Matrix3D screenToVisual = Matrix3D.Identity;
        private bool attached;

        public Lines()
        {
            Material material = new DiffuseMaterial(new SolidColorBrush(color));
            model = new GeometryModel3D(mesh, material);
            model.BackMaterial = material;
            Content = model;
            points.Changed += PointsChanged;
        }

        /// <summary>
        /// The line points; setting takes a copy, so later changes to the given collection do not
        /// reach the lines.
        /// </summary>
        public Point3DCollection Points
        {
            get { return points; }
            set
            {
                points.Changed -= PointsChanged;
                points = value == null ? new Point3DCollection() : new Point3DCollection(value);
                points.Changed += PointsChanged;
                Rebuild();
            }
        }

        public Color Color
        {
            get { return color; }
            set
            {
                color = value;
                Material material = new DiffuseMaterial(new SolidColorBrush(color));
                model.Material = material;
                model.BackMaterial = material;
            }
        }

        /// <summary>
        /// Width of the lines in pixels.
        /// </summary>
        public double Thickness
        {
            get { return thickness; }
            set
            {
                thickness = value;
                Rebuild();
            }
        }

        /// <summary>
        /// Builds two rings of four positions per pair of points and joins them into a band.
        /// </summary>
        protected virtual void RebuildGeometry()
        {
            double halfThickness = Thickness / 2;
            Point3DCollection pointCollection = new Point3DCollection(Points.Count * 4);
            for (int line = 0; line + 1 < Points.Count; line += 2)
            {
                AddSegment(pointCollection, line, halfThickness);
                AddRing(pointCollection, Points[line + 1], Across(Points[line], Points[line + 1], halfThickness));
            }
            pointCollection.Freeze();
            mesh.Positions = pointCollection;

            Int32Collection triangleIndices = new Int32Collection(6 * pointCollection.Count);
            for (int point = 0; point < pointCollection.Count; point = point + 8)
            {
                SurfaceCurve.AddRectangleStride(triangleIndices, false, new int[] {
                    point, point + 4, point + 1, point + 5, point + 2, point + 6, point + 3, point + 7, point, point + 4 });
            }
            triangleIndices.Freeze();
            mesh.TriangleIndices = triangleIndices;
        }

        /// <summary>
        /// Adds the ring of four positions around the first point of the line from Points[line] to
        /// Points[line + 1]: the point moved halfThickness pixels to either side across the line on
        /// screen, and the point itself between them.
        /// </summary>
        protected void AddSegment(Point3DCollection positions, int line, double halfThickness)
        {
            AddRing(positions, Points[line], Across(Points[line], Points[line + 1], halfThickness));
        }

        private void AddRing(Point3DCollection positions, Point3D point, Vector across)
        {
            Point3D screen = visualToScreen.Transform(point);
            positions.Add(screenToVisual.Transform(new Point3D(screen.X + across.X, screen.Y + across.Y, screen.Z)));
            positions.Add(point);
            positions.Add(screenToVisual.Transform(new Point3D(screen.X - across.X, screen.Y - across.Y, screen.Z)));
            positions.Add(point);
        }

        /// <summary>
        /// The screen vector of length halfThickness at right angles to the line's screen
        /// direction.
        /// </summary>
        private Vector Across(Point3D start, Point3D end, double halfThickness)
        {
            Point3D startScreen = visualToScreen.Transform(start);
            Point3D endScreen = visualToScreen.Transform(end);
            Vector direction = new Vector(endScreen.X - startScreen.X, endScreen.Y - startScreen.Y);
            if (direction.Length > 0)
                direction.Normalize();
            return new Vector(-direction.Y, direction.X) * halfThickness;
        }

        /// <summary>
        /// Rebuilds against the current projection; with fewer than two points, or without a
        /// viewport to project onto, the lines stay empty (until the next frame finds one).
        /// </summary>
        private void Rebuild()
        {
            Matrix3D transform;
            if (points.Count < 2 || !TryGetVisualToScreen(out transform))
            {
                mesh.Positions = null;
                mesh.TriangleIndices = null;
                return;
            }
            visualToScreen = transform;
            screenToVisual = transform;
            screenToVisual.Invert();
            RebuildGeometry();
        }

        /// <summary>
        /// This visual's and its 3D parents' transforms followed by the viewport's projection.
        /// </summary>
        private bool TryGetVisualToScreen(out Matrix3D transform)
        {
            transform = Matrix3D.Identity;
            DependencyObject current = this;
            while (current is Visual3D)
            {
                Transform3D visualTransform = ((Visual3D)current).Transform;
                if (visualTransform != null)
                    transform.Append(visualTransform.Value);
                current = VisualTreeHelper.GetParent(current);
            }

            bool success;
            Matrix3D worldToViewport = MathUtils.TryWorldToViewportTransform(current as Viewport3DVisual, out success);
            if (!success)
                return false;
            transform.Append(worldToViewport);
            return transform.HasInverse;
        }

        private void PointsChanged(object sender, EventArgs e)
        {
            Rebuild();
        }

        /// <summary>
        /// Each frame, a moved camera or a resized viewport rebuilds the bands so that they keep
        /// their pixel width.
        /// </summary>
        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            Matrix3D transform;
            if (TryGetVisualToScreen(out transform) && transform != visualToScreen)
                Rebuild();
        }

        /// <summary>
        /// Follows the frames only while the lines are in a visual tree, since the static
        /// Rendering event would keep them alive.
        /// </summary>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            bool inTree = VisualTreeHelper.GetParent(this) != null;
            if (inTree && !attached)
                CompositionTarget.Rendering += CompositionTarget_Rendering;
            else if (!inTree && attached)
                CompositionTarget.Rendering -= CompositionTarget_Rendering;
            attached = inTree;
            base.OnVisualParentChanged(oldParent);
            Rebuild();
        }
    }
}
