/*
 * Draws chosen grid lines of a `SurfaceCurve` as thin ribbons laid just above the surface. Each
 * index in `XIndexes` picks a fixed-x column that runs along y, and each index in `YIndexes` picks
 * a fixed-y row that runs along x. Every grid sample on such a line becomes three points: the
 * sample itself and two points nudged toward its neighbours across the line. Consecutive triples
 * are then joined into quads. All the geometry is built in `UpdateAxisSetting`, using the axis
 * scales passed in, and `UpdateModel` and `UpdateData` do nothing. Changing the index sets raises
 * an axis-setup update, and changing visibility raises a data update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace ZenveNo.PelviLio
{
    public class GridCurveOnSurface : Curve
    {
        private readonly ModelVisual3D modelVisual = new ModelVisual3D();
        private readonly SurfaceCurve masterCurve;
        private readonly GeometryModel3D model;
        private readonly MeshGeometry3D mesh;

        private Point3DCollection points = new Point3DCollection();
        /// <summary>
        /// The index arrays must both be set before `UpdateAxisSetting` runs, since it enumerates
        /// both.
        /// </summary>
        private int[] xIndexes;
        private int[] yIndexes;

        private bool visible = true;
        private double thickness = 1;
        /// <summary>
        /// One entry per generated line, holding that line's segment count, in the order the points
        /// were appended.
        /// </summary>
        private int[] lineLengths;

        private Axis xAxis;
        private Axis yAxis;
        private Axis zAxis;
        private TriggerUpdateDelegate triggerUpdate;

        public GridCurveOnSurface(SurfaceCurve masterCurve)
        {
            this.masterCurve = masterCurve;

            mesh = new MeshGeometry3D();
            model = new GeometryModel3D();
            
            model.Geometry = mesh;
            SetColor(Colors.DarkRed);

            modelVisual.Content = model;
        }

        public int[] XIndexes
        {
            get { return xIndexes; }
            set
            {
                xIndexes = value;
                if (triggerUpdate != null)
                    triggerUpdate(UpdateType.AxisSetup);
            }
        }

        public int[] YIndexes
        {
            get { return yIndexes; }
            set
            {
                yIndexes = value;
                if (triggerUpdate != null)
                    triggerUpdate(UpdateType.AxisSetup);
            }
        }

        internal override ModelVisual3D CreateModelVisual3D
        { get { return modelVisual; } }

        /// <summary>
        /// The axes are stored before the point generators run, because those generators are lazy,
        /// run inside `AddRange`, and call `ToScreen` with these axes.
        /// </summary>
        internal override void UpdateAxisSetting(Axis xAxis, Axis yAxis, Axis zAxis)
        {
            this.xAxis = xAxis;
            this.yAxis = yAxis;
            this.zAxis = zAxis;

            var lineLengthList = new List<int>();
            var allPoints = new List<Point3D>();

            foreach (var i in xIndexes)
            {
                var count = allPoints.Count;

                allPoints.AddRange(GenerateYPoints(i, masterCurve));

                count = allPoints.Count - count;

                // Each sample adds three points, so a line of n samples contributes n − 1
                // segments; for example, 4 samples give 12 points and a length of 3. A line that
                // yields no points is left out.
                if (count > 0)
                    lineLengthList.Add(count / 3 - 1);
            }

            foreach (var j in yIndexes)
            {
                var count = allPoints.Count;

                allPoints.AddRange(GenerateXPoints(j, masterCurve));

                count = allPoints.Count - count;

                if (count > 0)
                    lineLengthList.Add(count / 3 - 1);
            }

            // Every point is raised by 0.001 in Z so the ribbons sit slightly above the surface
            // they trace.
            Vector3D offset = new Vector3D(0, 0, 0.001);
            points = new Point3DCollection(allPoints.Select((Point3D point) => point + offset));

            lineLengths = lineLengthList.ToArray();

            points.Freeze();
            mesh.Positions = points;
            mesh.TriangleIndices = BuildIndicies();
        }

        internal override void UpdateModel(Chart3D chart)
        { }

        internal override void UpdateData()
        { }

        public override bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                if (visible != value)
                {
                    visible = value;
                    if (triggerUpdate != null)
                        triggerUpdate(UpdateType.Data);
                }
            }
        }

        internal override event TriggerUpdateDelegate TriggerUpdate
        {
            add { triggerUpdate += value; }
            remove { triggerUpdate -= value; }
        }

        /// <summary>
        /// Produces the row at index `j`, walking every x sample; for each one it yields a point
        /// nudged toward row `j − 1`, the sample, and a point nudged toward row `j + 1`.
        /// </summary>
        IEnumerable<Point3D> GenerateXPoints(int j, SurfaceCurve masterCurve)
        {
            var xValues = masterCurve.XData;
            var y = masterCurve.YData[j];

            // Neighbour rows are clamped to the valid range; at the first or last row the
            // neighbour is the row itself, and `CalculateOffset` then returns the sample
            // unchanged.
            var nextJ = NewIndex(j + 1, masterCurve.YData.Length);
            var lastJ = NewIndex(j - 1, masterCurve.YData.Length);

            var nextY = masterCurve.YData[nextJ];
            var lastY = masterCurve.YData[lastJ];

            var zValues = masterCurve.Data;

            for (var i = 0; i < masterCurve.XData.Length; i++)
            {
                var x = xValues[i];
                // The first NaN stops the line there and keeps the points already yielded; since
                // `y`, `nextY` and `lastY` do not change inside the loop, a NaN in any of them
                // gives an empty line.
                if (double.IsNaN(x) || double.IsNaN(y) || double.IsNaN(nextY) || double.IsNaN(lastY)) break;

                var startingPoint = ToScreen(new Point3D(x, y, zValues[i, j]));

                var next = ToScreen(new Vector3D(x, lastY, zValues[i, lastJ]));
                yield return CalculateOffset(startingPoint, next);
                yield return startingPoint;

                var last = ToScreen(new Vector3D(x, nextY, zValues[i, nextJ]));
                yield return CalculateOffset(startingPoint, last);
            }
        }

        /// <summary>
        /// Mirror of `GenerateXPoints` for column `i`: it walks every y sample and nudges toward
        /// columns `i − 1` and `i + 1`, with the same clamping and NaN cut-off.
        /// </summary>
        IEnumerable<Point3D> GenerateYPoints(int i, SurfaceCurve masterCurve)
        {
            var yValues = masterCurve.YData;
            var x = masterCurve.XData[i];

            var nextI = NewIndex(i + 1, masterCurve.XData.Length);
            var lastI = NewIndex(i - 1, masterCurve.XData.Length);

            var nextX = masterCurve.XData[nextI];
            var lastX = masterCurve.XData[lastI];

            var zValues = masterCurve.Data;

            for (var j = 0; j < masterCurve.YData.Length; j++)
            {
                var y = yValues[j];
                if (double.IsNaN(x) || double.IsNaN(y) || double.IsNaN(nextX) || double.IsNaN(lastX)) break;

                var startingPoint = ToScreen(new Point3D(x, y, zValues[i, j]));

                var next = ToScreen(new Vector3D(lastX, y, zValues[lastI, j]));
                yield return CalculateOffset(startingPoint, next);
                yield return startingPoint;

                var last = ToScreen(new Vector3D(nextX, y, zValues[nextI, j]));
                yield return CalculateOffset(startingPoint, last);
            }
        }

        /// <summary>
        /// Walks the lines in the order they were generated, joining each triple to the next one to
        /// form a segment.
        /// </summary>
        Int32Collection BuildIndicies()
        {
            var secondLoop = points.Count * 6;

            Int32Collection triangleIndices = new Int32Collection(secondLoop);

            var handledPoints = 0;
            foreach (var lineLength in lineLengths)
            {
                for (var i = 0; i < lineLength; i++)
                {
                    SurfaceCurve.AddRectangleStride(triangleIndices, false,
                        handledPoints, handledPoints + 3,
                        handledPoints + 1, handledPoints + 4,
                        handledPoints + 2, handledPoints + 5);

                    // Moves to the next triple; after a line's last segment, the extra step of 3
                    // below skips that line's final triple, landing on the first point of the next
                    // line (12 points for a 3-segment line).
                    handledPoints += 3;
                }

                handledPoints += 3;
            }
            triangleIndices.Freeze();

            return triangleIndices;
        }

        /// <summary>
        /// Clamps an index into [0, `length` − 1]; for example, −1 becomes 0 and 5 becomes 4 when
        /// `length` is 5.
        /// </summary>
        private static int NewIndex(int index, int length)
        {
            if (index < 0) return 0;
            if (index < length) return index;
            return length - 1;
        }

        /// <summary>
        /// Returns the start moved toward `next` by `thickness` / 1000 along the line between them
        /// (0.001 at the default thickness); when the two points coincide, the start is returned
        /// unchanged.
        /// </summary>
        Point3D CalculateOffset(Point3D startingPoint, Vector3D next)
        {
            next -= Convert3D.Convert(startingPoint);

            if (next.Length == 0)
                return startingPoint;

            next.Normalize();
            next *= 1.0 / 1000 * thickness;

            return next + startingPoint;
        }

        /// <summary>
        /// A black diffuse layer plus an emissive layer in the given colour, so the colour shows
        /// regardless of scene lighting; it is applied to both faces so the ribbon is visible from
        /// either side.
        /// </summary>
        private void SetColor(Color color)
        {
            var colorMaterial = new MaterialGroup();
            colorMaterial.Children.Add(new DiffuseMaterial(new SolidColorBrush(Colors.Black)));
            colorMaterial.Children.Add(new EmissiveMaterial(new SolidColorBrush(color)));
            colorMaterial.Freeze();

            model.Material = colorMaterial;
            model.BackMaterial = colorMaterial;
        }

        private Point3D ToScreen(Point3D point)
        { return Scale.ToScreen(xAxis.Scale, yAxis.Scale, zAxis.Scale, point); }

        private Vector3D ToScreen(Vector3D vector)
        { return Scale.ToScreen(xAxis.Scale, yAxis.Scale, zAxis.Scale, vector); }

    }
}
