/*
 * Configures chart axes and draws shaded bands between two point lists on a Chart, all through
 * static helpers. The SetFilledCurve overloads create or take a FilledCurve, give it its data and
 * colours, add it to the chart at a sorting key and redraw the chart. The Update variants change
 * the same data and colours on a curve without adding it or redrawing. The background helpers
 * build a band spanning the curve's current axis ranges and tint it with the colour returned by
 * GetEarColor.
 */
using System.Drawing;

using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;

namespace ZALNERO.DPOAE.UI.DPTestUI {
    public class DPChart : Chart {
        public static void SetAxisParameters(Axis axis, int min, int max, int interval, string unitLabel, int autogrid) {
            // Same as the full overload with a linear axis.
            SetAxisParameters(axis, min, max, interval, unitLabel, autogrid, false);
        }

        /// <summary>
        /// Set axis parameters.
        /// </summary>
        /// <param name="axis">Axis object.</param>
        /// <param name="min">First label, min value.</param>
        /// <param name="max">Last label, max value.</param>
        /// <param name="interval">Automatic label, interval between label marks</param>
        /// <param name="unitLabel">Label shown on the axes.</param>
        /// <param name="logarithmic">If ticks are points on a logarithmic axis.</param>
        public static void SetAxisParameters(Axis axis, int min, int max, int interval, string unitLabel, int autogrid, bool logarithmic) {
            // Labels and grid lines are cleared before AddLabels at the end, so each call sets up
            // the axis from scratch.
            axis.ClearLabels();
            axis.ClearGridLines();
            axis.LabelFormat = "0";
            axis.SetUnits(unitLabel, 1);
            axis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            axis.Min = min;
            axis.Max = max;
            axis.Logarithmic = logarithmic;
            axis.SetAutoGrid(autogrid);
            axis.AddLabels(min, max, interval);
        }

        public static FilledCurve SetFilledCurve(Chart chart, XYPoint[] upperPoints, XYPoint[] lowerPoints, Color upperColor, Color lowerColor) {
            // Uses sorting key -4, one above the -5 used for the background band by
            // SetChartBackground.
            return SetFilledCurve(chart, upperPoints, lowerPoints, upperColor, lowerColor, -4d);
        }

        /// <summary>
        /// The new curve is returned even when the length check in the next overload rejects the
        /// data, in which case it is never added to the chart.
        /// </summary>
        public static FilledCurve SetFilledCurve(Chart chart, XYPoint[] upperPoints, XYPoint[] lowerPoints, Color upperColor, Color lowerColor, double sortingKey) {
            FilledCurve curve = chart.NewCurve<FilledCurve>();
            SetFilledCurve(chart, curve, upperPoints, lowerPoints, upperColor, lowerColor, sortingKey);
            return curve;
        }

        public static void SetFilledCurve(Chart chart, FilledCurve curve, XYPoint[] upperPoints, XYPoint[] lowerPoints, Color upperColor, Color lowerColor, double sortingKey) {
            // Upper and lower edges must have the same number of points; a mismatch such as 3
            // against 2 returns silently, adding nothing and not redrawing.
            if (upperPoints.Length != lowerPoints.Length) {
                return;
            }
            // DataList2/Color2 carry the upper edge and DataList/Color the lower edge.
            curve.DataList2 = upperPoints;
            curve.DataList = lowerPoints;
            curve.Color2 = upperColor;
            curve.Color = lowerColor;

            chart.AddCurve(sortingKey, curve);

            chart.Update();
        }

        /// <summary>
        /// Does the same length check and assignments as SetFilledCurve but neither adds the curve
        /// nor calls chart.Update, so the caller must redraw.
        /// </summary>
        public static void UpdateFilledCurve(FilledCurve curve, XYPoint[] upperPoints, XYPoint[] lowerPoints, Color upperColor, Color lowerColor) {
            if (upperPoints.Length != lowerPoints.Length) {
                return;
            }
            curve.DataList2 = upperPoints;
            curve.DataList = lowerPoints;
            curve.Color2 = upperColor;
            curve.Color = lowerColor;
        }

        public static void SetChartBackground(Chart chart, FilledCurve curve, EarSide side) {
            // Corners come from the axis limits of the curve's coordinate system, which must
            // already be set; e.g. X 0..10 and Y -10..30 give an upper edge (0,30)-(10,30) and a
            // lower edge (0,-10)-(10,-10).
            double top = curve.CoordinateSystem.YAxis.Max;
            double bottom = curve.CoordinateSystem.YAxis.Min;
            double right = curve.CoordinateSystem.XAxis.Max;
            double left = curve.CoordinateSystem.XAxis.Min;
            XYPoint[] top_p = new[] { new XYPoint(left, top), new XYPoint(right, top) };
            XYPoint[] bottom_p = new[] { new XYPoint(left, bottom), new XYPoint(right, bottom) };
            // The upper colour is transparent and the lower one is the ear colour at alpha 30 of
            // 255; the band sits at sorting key -5.
            SetFilledCurve(
                chart, curve,
                top_p, bottom_p,
                Color.Transparent,
                Color.FromArgb(30, GetEarColor(side)), -5d);
        }

        /// <summary>
        /// Recomputes the band after axis ranges change, in place, without re-adding the curve or
        /// redrawing the chart.
        /// </summary>
        public static void UpdateChartBackground(FilledCurve curve, EarSide side) {
            double top = curve.CoordinateSystem.YAxis.Max;
            double bottom = curve.CoordinateSystem.YAxis.Min;
            double right = curve.CoordinateSystem.XAxis.Max;
            double left = curve.CoordinateSystem.XAxis.Min;
            XYPoint[] top_p = new[] { new XYPoint(left, top), new XYPoint(right, top) };
            XYPoint[] bottom_p = new[] { new XYPoint(left, bottom), new XYPoint(right, bottom) };
            UpdateFilledCurve(
                curve, top_p, bottom_p,
                Color.Transparent,
                Color.FromArgb(30, GetEarColor(side)));
        }

        /// <summary>
        /// Left maps to blue and Right to red; any other value gives Transparent, which makes the
        /// background band invisible.
        /// </summary>
        public static Color GetEarColor(EarSide side) {
            switch (side) {
                case EarSide.Left:
                    return ZenveNo.UI.Colors.Blue;
                case EarSide.Right:
                    return ZenveNo.UI.Colors.Red;
                default:
                    return Color.Transparent;
            }
        }
    }
}
