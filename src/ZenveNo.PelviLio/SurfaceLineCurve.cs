/*
 * Draws a single line across a SurfaceCurve's grid. Setting SliceValue fixes x, or y, at a given
 * value and fills points with one z per grid entry on the other axis, each interpolated linearly
 * between the two neighbouring grid columns or rows. These points stay in data coordinates.
 * UpdateAxisSetting maps them to screen space with Scale.ToScreen, and UpdateData copies the
 * result into the LineContinuous visual, or clears it when the curve is hidden. A new slice raises
 * TriggerUpdate with AxisSetup, and a change in visibility raises it with Data.
 */
using System;
using ZenveNo.PelviLio;
using System.Windows.Media.Media3D;
using System.Collections.Generic;
using System.Windows.Media;
using ZenveNo.PelviLio.Tools3D;
using System.Linq;

namespace ZenveNo.PelviLio
{
    public class SurfaceLineCurve : Curve
    {
        LineContinuous line = new LineContinuous();
        List<Point3D> points = new List<Point3D>();
        SurfaceCurve masterCurve;
        Point3DCollection screenPoints = new Point3DCollection();
        bool visible = true;
        /// <summary>
        /// When true, the slice fixes x at the value and the line runs along every y sample; when
        /// false, the roles are swapped.
        /// </summary>
        readonly bool isXAxis;

        public SurfaceLineCurve(SurfaceCurve masterCurve, bool isXAxis)
        {
            this.masterCurve = masterCurve;
            this.isXAxis = isXAxis;
            line.Color = Colors.Black;
            line.Thickness = 3;
        }

        public double Thickness
        {
            get
            {
                return line.Thickness;
            }

            set
            {
                line.Thickness = value;
            }
        }

        public double SliceValue
        {
            set
            {
                double[] xData = masterCurve.XData;
                double[] yData = masterCurve.YData;
                // The loops below index zData as [xIndex, yIndex].
                double[,] zData = masterCurve.Data;
                points.Clear();
                if (isXAxis)
                {
                    int i1, i2;
                    double lowRatio, highRatio;
                    FindIndexes(value, xData, out i1, out i2, out lowRatio, out highRatio);
                    for (int i = 0; i < yData.Length; i++)
                    {
                        // Example: with xData {0,2,4} and value 3, i1 is 1 and i2 is 2, both
                        // ratios are 0.5, and z is the mean of the two columns.
                        double z = lowRatio * zData[i1, i] + highRatio * zData[i2, i];
                        points.Add(new Point3D(value, yData[i], z));
                    }
                }
                else
                {
                    int i1, i2;
                    double lowRatio, highRatio;
                    FindIndexes(value, yData, out i1, out i2, out lowRatio, out highRatio);
                    for (int i = 0; i < xData.Length; i++)
                    {
                        double z = lowRatio * zData[i, i1] + highRatio * zData[i, i2];

                        points.Add(new Point3D(xData[i], value, z));

                    }
                }
                // AxisSetup is raised because the new data points still need converting to screen
                // coordinates.
                if (TriggerUpdate != null)
                {
                    TriggerUpdate(UpdateType.AxisSetup);
                }
            }
        }

        internal override System.Windows.Media.Media3D.ModelVisual3D CreateModelVisual3D
        {
            get { return line; }
        }

        internal override void UpdateAxisSetting(Axis xAxis, Axis yAxis, Axis zAxis)
        {
            // The screen points are always rebuilt from the stored data points, so both a new
            // slice and an axis change go through this method.
            screenPoints = new Point3DCollection(Scale.ToScreen(xAxis.Scale, yAxis.Scale, zAxis.Scale, points));
        }

        /// <summary>
        /// This curve updates its line only in UpdateAxisSetting and UpdateData, so there is
        /// nothing to do here.
        /// </summary>
        internal override void UpdateModel(Chart3D chart)
        {
        }

        internal override void UpdateData()
        {
            if (visible)
            {
                // A new collection is built from screenPoints, so the line holds its own copy of
                // the points.
                line.Points = new Point3DCollection(screenPoints);
            }
            else
            {
                line.Points.Clear();
            }
        }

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
                    if (TriggerUpdate != null)
                    {
                        TriggerUpdate(UpdateType.Data);
                    }
                }
            }
        }

        internal override event TriggerUpdateDelegate TriggerUpdate;

        private static int FindHighIndex(double value, double[] data)
        {
            // The search covers only the count of non-NaN entries, so it works when the NaNs sit
            // at the end and the rest of the array is sorted ascending.
            int length = Enumerable.Count(data, val => !Double.IsNaN(val));
            int index = Array.BinarySearch(data, 0, length, value);
            if (index < 0)
            {
                // Example with {0,2,4}: a value of 3 gives an insertion point of 2. A value of 5
                // gives 3, which equals Length and is clamped to 2. An exact match such as 2
                // returns its own index, 1.
                index = ~index; // bitwise complement of the return value is first larger element.
                if (index == data.Length)
                {
                    index = data.Length - 1;
                }
            }

            return index;
        }

        private static void FindIndexes(double value, double[] xData, out int i1, out int i2, out double lowRatio, out double highRatio)
        {
            i2 = FindHighIndex(value, xData);
            i1 = i2 - 1;
            // A value at or below the first sample returns index 0, so the first sample is used
            // with full weight.
            if (i1 < 0)
            {
                i1 = 0;
                lowRatio = 0;
                highRatio = 1;
            }
            else
            {
                // When i2 is clamped to the last index, a value beyond it extrapolates. For
                // {0,2,4} and a value of 5, lowRatio is -0.5 and highRatio is 1.5. Two equal
                // neighbouring samples give a zero spacing and therefore infinite or NaN ratios.
                double spacing = xData[i2] - xData[i1];
                lowRatio = 1 - (value - xData[i1]) / spacing;
                highRatio = 1 - (xData[i2] - value) / spacing;
            }
        }
    }
}
