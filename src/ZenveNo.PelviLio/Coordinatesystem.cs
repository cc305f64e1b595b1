/*
 * Draws the axis frame of a unit cube centred on the origin and keeps its three axes' labels
 * gathered for the chart. On each `Visual3dUpdate` the eight cube corners are transformed by the
 * chart and sorted, with transformed Z deciding first. The first corner in that order is handed to
 * every axis as the corner to hide, and the other seven are handed on for label placement. The
 * lines of all three axes are then collected into one shared `Lines` visual, which is cleared and
 * refilled on every update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using System.Windows;
using ZenveNo.PelviLio.Tools3D;
using System.Windows.Media;

namespace ZenveNo.PelviLio
{
    public class CoordinateSystem
    {
        /// <summary>
        /// The single line visual that `ModelVisual3D` exposes; every update clears and refills its
        /// points.
        /// </summary>
        private readonly Lines screenSpaceLines3D = new Lines();
        double axisThikness;

        CoordianteSystemType type;

        Point3D origo;
        Vector3D axisScale;
        Axis xAxis;
        Axis yAxis;
        Axis zAxis;

        /// <summary>
        /// Eight cube corners, with the X offset in index bit 0, Y in bit 1 and Z in bit 2, so
        /// index 0 is `origo` and index 7 is the opposite corner (0.5, 0.5, 0.5).
        /// </summary>
        readonly Point3D[] corners;
        List<UIElement> uiElements = new List<UIElement>();
        private Chart3D chart3D;
        private static readonly ClosestPointComparer closestComparer = new ClosestPointComparer();

        public CoordinateSystem(Chart3D chart, CoordianteSystemType type)
        {
            chart3D = chart;
            this.type = type;
            // With unit axis vectors this places the cube from −0.5 to 0.5 on every axis, centred
            // on (0, 0, 0), which `Visual3dUpdate` transforms as the centre.
            origo = new Point3D(-0.5, -0.5, -0.5);

            Vector3D X = new Vector3D(1, 0, 0);
            Vector3D Y = new Vector3D(0, 1, 0);
            Vector3D Z = new Vector3D(0, 0, 1);

            corners = new Point3D[]
            {
                origo,
                origo + X,
                origo + Y,
                origo + X + Y,
                origo + Z,
                origo + X + Z ,
                origo + Y + Z,
                origo + X + Y +Z
            };

            xAxis = new Axis(Axis.AxisYXZ.ZAxis, origo, X, Y, Z);
            yAxis = new Axis(Axis.AxisYXZ.YAxis, origo, Y,X,Z);
            zAxis = new Axis(Axis.AxisYXZ.ZAxis, origo, Z ,X, Y);

            axisThikness = 1;
            UpdateLabels();
        }

        public Axis XAxis
        { get { return xAxis; } }

        public Axis YAxis
        { get { return yAxis; } }

        public Axis ZAxis
        { get { return zAxis; } }

        public Point3D Origo
        {
            get
            {
                return origo;
            }
            set
            {
                origo = value;
                UpdateLabels();
            }
        }

        /// <summary>
        /// The setter applies the new thickness to the line visual at once, and `UpdateLines`
        /// applies it again on each refresh.
        /// </summary>
        public double AxisThikness
        {
            get { return axisThikness; }
            set
            {
                axisThikness = value;
                screenSpaceLines3D.Thickness = value;
            }
        }

        /// <summary>
        /// Stored as a unit vector; for example, (2, 1, 1) has length √6 ≈ 2.449 and is kept as
        /// about (0.816, 0.408, 0.408).
        /// </summary>
        internal Vector3D AxisScale
        {
            get { return axisScale; }
            set
            {
                axisScale = value;
                axisScale.Normalize();
            }
        }

        /// <summary>
        /// Rebuilds the label list from scratch in X, Y, Z order, so repeated calls never duplicate
        /// labels.
        /// </summary>
        internal void UpdateLabels()
        {
            uiElements.Clear();
            uiElements.AddRange(xAxis.Labels);
            uiElements.AddRange(yAxis.Labels);
            uiElements.AddRange(zAxis.Labels);
        }

        internal void Visual3dUpdate(Chart3D chart)
        {
            chart3D = chart;

            // The transformed list is paired with `corners` by index below, so it must hold one
            // point per corner in the same order.
            var transformedCornerPoints = chart.TransformPoints(corners).ToList();

            if (transformedCornerPoints.Any())
            {
                List<Point3D[]> cornerPoints = new List<Point3D[]>();

                for (var i = 0; i < transformedCornerPoints.Count; i++)
                {
                    // Each pair is [transformed, original]; the comparer looks at the transformed
                    // point first, and the original corner is carried along as the second element.
                    cornerPoints.Add(new Point3D[] { transformedCornerPoints[i], corners[i] });
                }
                cornerPoints.Sort(closestComparer);

                // After sorting, the first pair holds the lowest transformed Z (then Y, then X),
                // and its untransformed corner becomes the hidden corner for all three axes.
                var invisibleCorner = cornerPoints.First()[1];
                xAxis.SetInvibleCorner(invisibleCorner);
                yAxis.SetInvibleCorner(invisibleCorner);
                zAxis.SetInvibleCorner(invisibleCorner);
                // The hidden corner is removed, so seven corners remain for label placement.
                cornerPoints.RemoveAt(0);

                var center = chart.TransformPoint(new Point3D(0, 0, 0));
                UpdateLines(invisibleCorner, cornerPoints, center);
            }

            // The axes are updated even when the chart returned no transformed corners.
            xAxis.Visual3dUpdate(chart);
            yAxis.Visual3dUpdate(chart);
            zAxis.Visual3dUpdate(chart);
        }

        public ModelVisual3D ModelVisual3D
        { get { return screenSpaceLines3D; } }

        /// <summary>
        /// Rebuilds the label list on every read, so callers see each axis's current labels.
        /// </summary>
        public IEnumerable<UIElement> UIElements
        {
            get
            {
                UpdateLabels();
                return uiElements;
            }
        }

        private void UpdateLines(Point3D invisibleCorner, List<Point3D[]> sortedCornerPoints, Point3D center)
        {
            // Clearing first keeps lines from earlier updates from building up in the shared
            // visual.
            screenSpaceLines3D.Points.Clear();
            screenSpaceLines3D.Color = Color.FromArgb(0xFF, 0x00, 0x00, 0x00);
            screenSpaceLines3D.Thickness = axisThikness;
            
            UpdateAxisLines(Axis.AxisYXZ.XAxis, xAxis, sortedCornerPoints, center);
            UpdateAxisLines(Axis.AxisYXZ.YAxis, yAxis, sortedCornerPoints, center);
            UpdateAxisLines(Axis.AxisYXZ.ZAxis, zAxis, sortedCornerPoints, center);
        }

        private void UpdateAxisLines(Axis.AxisYXZ axisYZX, Axis axis, List<Point3D[]> sortedCornerPoints, Point3D center)
        {
            // The active axis is set before reading `Lines` and updating labels, so both see the
            // axis role passed by `UpdateLines`.
            axis.activeAxisYXZ = axisYZX;
            foreach (var line in axis.Lines)
            {
                screenSpaceLines3D.Points.Add(line);
            }
            axis.UpdateLabelAxis(axis, sortedCornerPoints, center);
        }
    }
}
