using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using HitTestData = ZALNERO.HIT.TestData.TestData;

namespace ZALNERO.HIT.TestUI
{
    /// <summary>
    /// Draws one recorded HIT curve in a chart: the measured points as a line in the curve's colour
    /// (lighter when it belongs to an older session shown as an overlay), labelled with the curve
    /// handle. Derived classes add the test's other curves.
    /// </summary>
    public class TestUI
    {
        protected readonly HitTestData testData;
        protected readonly Chart chart;
        protected readonly CoordinateSystem coordinateSystem;
        protected readonly LineCurve curve;
        private readonly List<Curve> additionalCurves = new List<Curve>();

        public TestUI(HitTestData testData, CoordinateSystem coordinateSystem, Chart chart)
        {
            this.testData = testData;
            this.chart = chart;
            this.coordinateSystem = coordinateSystem;

            curve = chart.NewCurve<LineCurve>();
            curve.CoordinateSystem = coordinateSystem;
            curve.DataList = testData.MeasurementData;
            curve.Color = CurveColor;
            curve.LineWidth = 1.5f;
            curve.HideLine = testData.HideCurve;
            chart.AddCurve(curve);
            ShowLabel(curve, testData.CurveHandleString, testData.LabelCoordinates, testData.MeasurementData);
        }

        /// <summary>
        /// The curve of the measured points.
        /// </summary>
        public Curve TestCurve
        {
            get { return curve; }
        }

        /// <summary>
        /// The other curves this item put into the chart.
        /// </summary>
        public Curve[] GetAdditionalCurves()
        {
            return additionalCurves.ToArray();
        }

        /// <summary>
        /// Lets the curve labels be dragged (or pins them).
        /// </summary>
        public void MakeCurveLabelsMovable(bool movable)
        {
            SetLabelMovable(curve, movable);
            foreach (Curve additional in additionalCurves)
            {
                LineCurve line = additional as LineCurve;
                if (line != null)
                {
                    SetLabelMovable(line, movable);
                }
            }
        }

        /// <summary>
        /// The curve colour; curves of older sessions (overlays) are drawn lighter.
        /// </summary>
        protected Color CurveColor
        {
            get
            {
                Color color = Color.FromArgb(testData.CurveColor);
                return testData.ColorAsOverlay ? ControlPaint.Light(color) : color;
            }
        }

        /// <summary>
        /// Adds a further line of the test, labelled like the measured curve.
        /// </summary>
        protected LineCurve AddLineCurve(IList<XYPoint> data, CoordinateSystem coordinates, LineStyle lineStyle, string label, XYPoint labelPosition)
        {
            LineCurve line = chart.NewCurve<LineCurve>();
            line.CoordinateSystem = coordinates;
            line.DataList = data;
            line.Color = CurveColor;
            line.LineWidth = 1.5f;
            line.LineStyle = lineStyle;
            chart.AddCurve(line);
            additionalCurves.Add(line);
            ShowLabel(line, label, labelPosition, data);
            return line;
        }

        /// <summary>
        /// Adds single measured points (the distortion results) as markers.
        /// </summary>
        protected PointsCurve AddPoints(IList<XYPoint> data, PointType pointType)
        {
            PointsCurve points = chart.NewCurve<PointsCurve>();
            points.CoordinateSystem = coordinateSystem;
            points.DataList = data;
            points.Color = CurveColor;
            points.PointType = pointType;
            points.PointSize = 6;
            points.LineVisible = false;
            points.Hidden = testData.HideCurve;
            chart.AddCurve(points);
            additionalCurves.Add(points);
            return points;
        }

        /// <summary>
        /// Puts the label at its stored position, or else at the last point of the curve.
        /// </summary>
        private static void ShowLabel(LineCurve line, string label, XYPoint labelPosition, IList<XYPoint> data)
        {
            if (string.IsNullOrEmpty(label) || data == null || data.Count == 0 || line.HideLine)
            {
                return;
            }
            line.CurveTextMarker.Text = label;
            if (labelPosition.X != 0 || labelPosition.Y != 0)
            {
                line.CurveTextMarker.Position = labelPosition;
            }
            else
            {
                line.CurveTextMarker.Position = data[data.Count - 1];
            }
            line.TextMarkerVisible = true;
            SetLabelMovable(line, false);
        }

        private static void SetLabelMovable(LineCurve line, bool movable)
        {
            line.CurveTextMarker.XPositionMoveable = movable;
            line.CurveTextMarker.YPositionMoveable = movable;
        }
    }
}
