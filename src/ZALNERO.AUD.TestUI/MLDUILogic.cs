/*
 * Draws the three MLD thresholds (S0, SPi and NPi) on a chart as bitmap markers at fixed x
 * positions 1, 6 and 11, plus line curves built from the same points. OnDataChanged rebuilds the
 * whole picture: it removes the markers and curves this class added earlier, adds new ones and
 * refreshes the chart. Setting the coordinate system also triggers this rebuild. Lines take a
 * screen-space detour: BuildLineArray converts points to screen coordinates, and
 * FeedLineArrayToChart converts them back to chart values for each LineCurve. A threshold equal to
 * double.MinValue counts as absent.
 */
using System.Collections.Generic;
using System.Drawing;
using ZALNERO.AUD.AUDData;
using ZALNERO.AUD.AUDData.ThresholdInformation;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZenveNo.SymbolEditor.Data;

namespace ZALNERO.AUD.TestUI
{
    internal class MLDUILogic
    {
        private readonly MLDData data;
        private Chart chart;
        private CoordinateSystem coordinateSystem;
        /// <summary>
        /// Holds the from/to x values of each built line and is refilled on every BuildLineArray
        /// run.
        /// </summary>
        private readonly List<ListCurvePoints> curvePoints = new List<ListCurvePoints>();
        /// <summary>
        /// Every marker and curve this class adds is kept in these lists so the remove methods take
        /// exactly these off the shared chart; without them, old items would stay drawn after each
        /// rebuild.
        /// </summary>
        private readonly List<BitmapMarker> bitmapMarker = new List<BitmapMarker>();
        private readonly List<LineCurve> lineCurve = new List<LineCurve>();
        private SymbolManager symbolManager = SymbolManager.Instance;

        public MLDUILogic(MLDData d, CoordinateSystem coord, Chart c)
        {
            data = d;
            coordinateSystem = coord;
            chart = c;
        }

        public Chart CurrentChart
        {
            get
            {
                return chart;
            }
            // Only swaps the reference; unlike the coordinate system setter, this triggers no
            // redraw.
            set
            {
                chart = value;
            }
        }

        public void ClearAll()
        {
            RemoveAllMarkes();
            RemoveAllLineCurves();
            chart.UpdateUi();
        }

        public CoordinateSystem CurrentCoordinateSystem
        {
            get
            {
                return coordinateSystem;
            }
            set
            {
                coordinateSystem = value;
                // Marker positions and line endpoints depend on the coordinate system, so
                // everything is rebuilt against the new one.
                OnDataChanged();
            }
        }

        internal void OnDataChanged()
        {
            RemoveAllMarkes();
            // Each condition gets its own x slot: S0 at 1, SPi at 6 and NPi at 11. A threshold of
            // double.MinValue means no value, so no marker is added.
            if (data.S0Threshold > double.MinValue)
            {
                LoadMarker(1d, data.S0Threshold, data);
            }
            if (data.SPiThreshold > double.MinValue)
            {
                LoadMarker(6d, data.SPiThreshold, data);
            }
            if (data.NPiThreshold > double.MinValue)
            {
                LoadMarker(11d, data.NPiThreshold, data);
            }
            // Old curves are removed before new ones are loaded, so repeated calls do not stack
            // duplicate lines.
            RemoveAllLineCurves();
            LoadLines();
            chart.UpdateUi();
        }

        public void RemoveAllLineCurves()
        {
            foreach (var c in lineCurve)
            {
                chart.RemoveCurve(c);
            }
            lineCurve.Clear();
        }

        public void RemoveAllMarkes()
        {
            foreach (var c in bitmapMarker)
            {
                chart.RemoveMarker(c);
            }
            bitmapMarker.Clear();
        }

        private void LoadMarker(double x, double y, TestData data)
        {
            // The symbol is looked up from a new MLDData rather than the stored data, so every
            // marker gets the same symbol whatever the values are.
            IASymbol symbol = symbolManager.GetSymbol(new ThresholdInformation(new MLDData(true)));
            BitmapMarker m;
            m = chart.NewBitmapMarker(symbol.GetBitmap(SymbolManager.StandardSymbolPrintSize), false, false, ContentAlignment.MiddleCenter);
            m.Position = new XYPoint(x, y);
            m.Bitmap = new Bitmap(symbol.GetBitmap(SymbolManager.StandardSymbolPrintSize));
            m.CoordinateSystem = coordinateSystem;
            // White pixels in the symbol bitmap are drawn transparent, so the chart grid shows
            // through around the symbol.
            m.TransParentColor = Color.White;
            bitmapMarker.Add(m);
            chart.AddMarker(m);
        }

        private void LoadLines()
        {
            IASymbol symbol = symbolManager.GetSymbol(new ThresholdInformation(new MLDData(true)));
            var lineArray = new LineCalculationArray(); // Create the line array
            BuildLineArray(lineArray); // Build the line array

            FeedLineArrayToChart(lineArray, symbol); // Feed the line array to the chart
        }

        internal TestData Data
        {
            get
            {
                return data;
            }
        }

        private void FeedLineArrayToChart(IEnumerable<Line> lineArray, IASymbol symbol)
        {
            foreach (Line line in lineArray)
            {
                // BuildLineArray stores endpoints in screen pixels, so FromScreen maps them back
                // into chart values before they go into the curve.
                XYPoint from = coordinateSystem.FromScreen(line.MoveTo.GetCPoint());
                XYPoint to = coordinateSystem.FromScreen(line.LineTo.GetCPoint());
                LineCurve lc = chart.NewCurve<LineCurve>();
                var lst = new List<XYPoint>();
                lst.Add(from);
                lst.Add(to);
                // Read-only data is drawn in gray instead of the symbol's colour.
                lc.Color = data.ReadOnly ? Color.Gray : symbol.LineColor;
                lc.LineStyle = GetChartLineType(symbol.LineType);
                lc.LineWidth = (float)symbol.LineThickness;
                lc.CoordinateSystem = coordinateSystem;
                lc.DataList = lst;
                lineCurve.Add(lc);
                chart.AddCurve(lc);
            }
        }

        private static LineStyle GetChartLineType(LineTypes lineTypes)
        {
            switch (lineTypes)
            {
                case LineTypes.None:
                    return LineStyle.None;
                case LineTypes.Solid:
                    return LineStyle.Continuous;
                case LineTypes.Dotted:
                    return LineStyle.Dotted;
                // Any line type not mapped above draws no line.
                default:
                    return LineStyle.None;
            }
        }

        /// <summary>
        /// Build the line array from the data values
        /// </summary>
        /// <param name="lineArray">out: the array</param>
        private void BuildLineArray(LineCalculationArray lineArray)
        {
            var first = true;
            var line = new Line();
            SpeechPoint lastPoint = null;
            var lowerPointList = new List<SpeechPoint>();
            // SPi is the middle point, so without it no lines are built at all, even when S0 and
            // NPi are present.
            if (data.SPiThreshold == double.MinValue)
            {
                return;
            }
            if (data.S0Threshold != double.MinValue)
            {
                // The cast truncates the threshold; for example, 12.8 becomes 12, while the marker
                // for the same value sits at 12.8.
                lowerPointList.Add(new SpeechPoint(1d, double.MinValue, (int)data.S0Threshold, int.MinValue, ThresholdStatus.Heard));
            }
            if (data.SPiThreshold != double.MinValue)
            {
                lowerPointList.Add(new SpeechPoint(6d, double.MinValue, (int)data.SPiThreshold, int.MinValue, ThresholdStatus.Heard));
            }
            if (data.NPiThreshold != double.MinValue)
            {
                lowerPointList.Add(new SpeechPoint(11d, double.MinValue, (int)data.NPiThreshold, int.MinValue, ThresholdStatus.Heard));
            }
            foreach (SpeechPoint lowerData in lowerPointList)
            {
                double frq = lowerData.Intensity;

                // Invalid, so skip
                if (frq > coordinateSystem.XAxis.Max)
                {
                    // Points are added in ascending x order (1, 6, 11), so once one lies past the
                    // axis maximum the rest do too; break ends the loop early.
                    break;
                }
                if (frq < coordinateSystem.XAxis.Min)
                {
                    continue;
                }
                Point p = coordinateSystem.ToScreen(new XYPoint(frq, lowerData.Score));
                var pt = new PointEx(p, frq);
                // Only the first in-range point opens a line. A point skipped for being below the
                // axis minimum leaves first set to true.
                if (first)
                {
                    line.MoveTo = pt;
                    line.MoveTo.Frequency = frq;
                    first = false;
                }
                else if (IsLineAllowed(lowerData, lastPoint))
                {
                    // IsLineAllowed is reached only after an earlier point has set lastPoint, so
                    // its null check does not fire from here.
                    line.LineTo = pt;
                    line.LineTo.Frequency = frq;
                }
                else
                {
                    // When joining is not allowed, this point starts a fresh line instead of
                    // ending the previous one.
                    line.MoveTo = pt;
                    line.MoveTo.Frequency = frq;
                }
                lastPoint = lowerData;
                // The clone is needed because line is reset and reused on the next pass; adding
                // the same object each time would leave every entry sharing its later changes.
                lineArray.Add((Line)line.Clone());
                line.Reset();
            }
            lineArray.CreateToFromPoints();
            curvePoints.Clear();
            for (var i = 0; i < lineArray.Count; i++)
            {
                var curvePointsItem = new ListCurvePoints();
                curvePointsItem.CurvePoints[0].X = lineArray[i].MoveTo.Frequency;
                curvePointsItem.CurvePoints[1].X = lineArray[i].LineTo.Frequency;
                curvePoints.Add(curvePointsItem);
            }
            lineArray.Convert(10);
        }

        /// <summary>
        /// A segment is drawn only when neither the current nor the previous point has a NoReaction
        /// status; both masked branches apply the same rule. Points built here are always Heard,
        /// so within this class it returns true.
        /// </summary>
        private static bool IsLineAllowed(SpeechPoint currentPt, SpeechPoint lastPt)
        {
            if (lastPt == null)
            {
                throw new System.Exception("lastPt is null");
            }
            ThresholdStatus last = lastPt.Status;
            if (currentPt.HasMaskedThreshold)
            {
                if (currentPt.Status != ThresholdStatus.NoReaction && last != ThresholdStatus.NoReaction)
                {
                    return true;
                }
            }
            else
            {
                if (currentPt.Status != ThresholdStatus.NoReaction && last != ThresholdStatus.NoReaction)
                {
                    return true;
                }
            }
            return false;
        }

        private class ListCurvePoints
        {
            /// <summary>
            /// Index 0 holds the MoveTo x value and index 1 the LineTo x value of one line.
            /// </summary>
            public readonly XYPoint[] CurvePoints = new XYPoint[2];
        }
    }
}
