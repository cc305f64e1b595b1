/*
 * Draws one speech-test curve on a shared chart: a symbol bitmap at each point, line segments
 * between points, and a speech reception threshold (SRT) text label. OnDataChanged is the entry
 * point. It removes the markers and curves this instance added before, reloads markers from
 * data.Curve, and builds line segments. It then interpolates the 50% score crossing and labels the
 * matching segment relative to a norm value set through NormSingleSRTValue or NormMultiSRTValue.
 * Dragging that label stores its position in data.LabelCoordinates and raises markerMoved. Two
 * flag files, checked on first construction into static fields, turn off the bone-conduction
 * symbol offset and the SRT redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZALNERO.AUD.AUDData;
using ZALNERO.AUD.AUDCommon;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZenveNo.SymbolEditor.Data;
using System.Drawing;
using ZenveNo.UI;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

namespace ZALNERO.AUD.TestUI
{
    /// <summary>
    /// Each instance keeps lists of the chart objects it creates, so a redraw removes only its own
    /// markers and curves from the shared chart.
    /// </summary>
    public class SpeechUILogic
    {

        /// <summary>
        /// Backing delegate for markerMoved. CurveTextMarker_MouseUp invokes it with the SpeechData
        /// after the SRT label has been dropped at a new position.
        /// </summary>
        private MyMarkerMovedDelegate markerMovedHandler;

        /// <summary>
        /// Explicit add and remove forward to markerMovedHandler, so the class can null-check the
        /// field and invoke it directly.
        /// </summary>
        public event MyMarkerMovedDelegate markerMoved
        {
            add { markerMovedHandler += value; }
            remove { markerMovedHandler -= value; }
        }

        /// <summary>
        /// Null means not yet checked. The first constructor sets it, and every instance then
        /// shares the value. True when notoffsetbc2.txt exists in the Aud folder, which keeps
        /// bone-conduction symbols centred on their points.
        /// </summary>
        static bool? bNotOffsetBC = null;
        /// <summary>
        /// True when disablesrtingraph.txt exists in the Aud folder. OnDataChanged then returns
        /// early for SRT measurements, so nothing is removed or redrawn for them.
        /// </summary>
        static bool? bDisableSRTinGraph = null;
        /// <summary>
        /// Markers added by LoadMarkers, kept so RemoveAllMarkes can take exactly these off the
        /// chart.
        /// </summary>
        readonly List<BitmapMarker> bitmapMarkers = new List<BitmapMarker>();
        /// <summary>
        /// Segments added by FeedLineArrayToChart. FindeCurve expects entry i here to belong to
        /// entry i of curvePoints.
        /// </summary>
        readonly List<LineCurve> lineCurve = new List<LineCurve>();
        /// <summary>
        /// Start and end intensity of each segment built in BuildLineArray, used by FindeCurve to
        /// find the segment that spans the SRT crossing.
        /// </summary>
        readonly List<ListCurvePoints> curvePoints = new List<ListCurvePoints>();

        readonly ZenveNo.IaGraph.Chart chart;
        readonly SpeechData data;
        CoordinateSystem coordinateSystem;
        readonly ZenveNo.UI.ToolTip tooltip = new ZenveNo.UI.ToolTip();
        bool highlighted = true;
        /// <summary>
        /// int.MinValue marks "no norm set", and OnDataChanged then hides the SRT label. The
        /// comparison is exact because int.MinValue converts to double without rounding.
        /// </summary>
        double normsingleSRTValue = int.MinValue;
        double normmultiSRTValue = int.MinValue;
        bool showSRTMarker;
        protected bool asColored;

        SymbolManager symbolManager = SymbolManager.Instance;

        /// <summary>
        /// Only stores state and reads the flag files; nothing is drawn until OnDataChanged runs or
        /// CurrentCoordinateSystem is set. Setting Highlight here loops over an empty lineCurve, so
        /// it only sets the flag.
        /// </summary>
        public SpeechUILogic(SpeechData speechData, CoordinateSystem coord, Chart c, bool showSRTMarker, bool AsColored)
        {
            data = speechData;
            coordinateSystem = coord;

            tooltip.Active = true;
            tooltip.IsBalloon = false;
            chart = c;
            asColored = AsColored;
            Highlight = true;
            this.showSRTMarker = showSRTMarker;
            if (bNotOffsetBC == null)
            {
                // Any failure while building the path or checking the file falls back to false, so
                // bone-conduction symbols keep their side offset.
                try
                {
                    string file = ZALNERO.VO.Common.PathSingleton.Instance.Path + "\\Aud\\notoffsetbc2.txt";
                
                    if(File.Exists(file))
                    {
                        bNotOffsetBC = true;
                    }
                    else
                    {
                        bNotOffsetBC = false;
                    }
                }
                catch
                {
                    bNotOffsetBC = false;
                }
            }
            if (bDisableSRTinGraph == null)
            {
                try
                {
                    string file = ZALNERO.VO.Common.PathSingleton.Instance.Path + "\\Aud\\disablesrtingraph.txt";

                    if (File.Exists(file))
                    {
                        bDisableSRTinGraph = true;
                    }
                    else
                    {
                        bDisableSRTinGraph = false;
                    }
                }
                catch
                {
                    bDisableSRTinGraph = false;
                }
            }

        }

        public bool AsColored
        {
            get { return asColored; }
        }

        public bool ShowSRTMarker
        {
            get { return showSRTMarker; }
            set { showSRTMarker = value; }
        }

        /// <summary>
        /// Write-only. The new norm has no effect until the next OnDataChanged rebuilds the label
        /// text.
        /// </summary>
        internal double NormMultiSRTValue
        {
            set { normmultiSRTValue = value; }
        }
        internal double NormSingleSRTValue
        {
            set { normsingleSRTValue = value; }
        }

        internal TestData Data
        {
            get { return data; }
        }

        /// <summary>
        /// Takes this instance's markers and segments off the chart. It does not clear curvePoints
        /// or call chart.UpdateUi.
        /// </summary>
        public void ClearAll()
        {
            RemoveAllMarkes();
            RemoveAllLineCurves();
        }

        public CoordinateSystem CurrentCoordinateSystem
        {
            get { return coordinateSystem; }
            // Every marker and segment position goes through the coordinate system, so changing it
            // forces a full redraw.
            set
            {
                coordinateSystem = value;
                OnDataChanged();
            }
        }

        /// <summary>
        /// Controls highlighting of the graph curve.
        /// This is to help the user identifying the corresponding points when used with the tabular reports
        /// </summary>
        public bool Highlight
        {
            get { return highlighted; }
            // Widths of 3 or 1 replace the symbol's LineThickness set in FeedLineArrayToChart, and
            // DataChanged makes each curve pick up the change. OnDataChanged sets this to true at
            // its end, so freshly built segments are always widened.
            set
            {
                highlighted = value;
                if (highlighted)
                {
                    foreach (LineCurve c in lineCurve)
                    {
                        c.LineWidth = 3.0f;
                        c.DataChanged();
                    }
                }
                else
                {
                    foreach (LineCurve c in lineCurve)
                    {
                        c.LineWidth = 1.0f;
                        c.DataChanged();
                    }
                }
            }
        }


        internal void OnDataChanged()
        {
            // The SRT early return comes before any removal, so an SRT curve already on the chart
            // stays as it was.
            if (bDisableSRTinGraph == true && data.Measurementtype == SpeechMeasurementTypes.SRT)
            {
                return;
            }
            if(data.Measurementtype == SpeechMeasurementTypes.Undefined)
            {
                return;
            }
            // LoadLines must run before the SRT search, because it rebuilds curvePoints and
            // lineCurve, which FindeCurve reads.
            RemoveAllMarkes();
            LoadMarkers();
            chart.UpdateUi();
            RemoveAllLineCurves();
            LoadLines();

            // calculate srt value
            double srt = double.MinValue;
            XYPoint beginPoint = new XYPoint();
            XYPoint endPoint = new XYPoint();

            if (data.Curve.Count() > 1)
            {
                for (int i = 0; i < data.Curve.Count(); i++)
                {
                    if (i + 1 == data.Curve.Count())
                    {
                        // avoid looking one step past end of data
                        break;
                    }
                    // Only the first adjacent pair of Heard points whose scores straddle 50% is
                    // used, whether the scores are rising or falling. For example, a pair of 30%
                    // at 40 dB and 70% at 50 dB gives 45 dB on a straight line. If no pair
                    // qualifies, srt stays at double.MinValue and no label is set.
                    if (data.Curve.ToList()[i].Status == ThresholdStatus.Heard && data.Curve.ToList()[i + 1].Status == ThresholdStatus.Heard)
                    {
                        if (data.Curve.ToList()[i].Score <= 50 && data.Curve.ToList()[i + 1].Score >= 50)
                        {
                            beginPoint = new XYPoint(data.Curve.ToList()[i].Intensity, data.Curve.ToList()[i].Score);
                            endPoint = new XYPoint(data.Curve.ToList()[i + 1].Intensity, data.Curve.ToList()[i + 1].Score);
                            srt = Interpolation.Linear(50, data.Curve.ToList()[i].Score,
                                data.Curve.ToList()[i + 1].Score,
                                data.Curve.ToList()[i].Intensity,
                                data.Curve.ToList()[i + 1].Intensity);
                            break;
                        }
                        else if (data.Curve.ToList()[i].Score >= 50 && data.Curve.ToList()[i + 1].Score <= 50)
                        {
                            beginPoint = new XYPoint(data.Curve.ToList()[i].Intensity, data.Curve.ToList()[i].Score);
                            endPoint = new XYPoint(data.Curve.ToList()[i + 1].Intensity, data.Curve.ToList()[i + 1].Score);
                            srt = Interpolation.Linear(50, data.Curve.ToList()[i].Score,
                                data.Curve.ToList()[i + 1].Score,
                                data.Curve.ToList()[i].Intensity,
                                data.Curve.ToList()[i + 1].Intensity);
                            break;
                        }
                    }
                }
                // A label is made only when a 50% crossing was found and the syllabic type is
                // known. Any type other than MultiSyllabic uses the single-syllabic norm.
                if (srt != double.MinValue && data.SyllabicType != Syllabic.Unknown)
                {
                    // FindeCurve matches the pair by start and end intensity. If the pair was not
                    // built as one segment (for example, a point lies outside the X-axis range),
                    // the method re-highlights and returns without a label.
                    LineCurve l = FindeCurve(beginPoint, endPoint);
                    if (l == null)
                    {
                        Highlight = true;
                        return;
                    }

                    // Visibility first follows showSRTMarker, then is forced off below when the
                    // needed norm is missing.
                    l.TextMarkerVisible = showSRTMarker;

                    if (data.SyllabicType == Syllabic.MultiSyllabic)
                    {
                        if (normmultiSRTValue == int.MinValue)
                        {
                            l.TextMarkerVisible = false;
                        }
                        else
                        {
                            // The text shows the SRT minus the norm, truncated toward zero: an SRT
                            // of 45.0 with a norm of 20 gives "25 dB"; 23.7 with a norm of 30
                            // gives -6.3, shown as "-6 dB".
                            l.CurveTextMarker.Text = Resource.textSRTLabel + (int)(srt - normmultiSRTValue) + " dB";
                        }
                    }
                    else
                    {
                        if (normsingleSRTValue == int.MinValue)
                        {
                            l.TextMarkerVisible = false;
                        }
                        else
                        {
                            l.CurveTextMarker.Text = Resource.textSRTLabel + (int)(srt - normsingleSRTValue) + " dB";
                        }
                    }
                    // Automatic placement is turned off so the Position assigned below is used as
                    // given.
                    l.CurveTextMarker.TextAlignment = ContentAlignment.MiddleCenter;
                    l.CurveTextMarker.TextBoxStyle = TextBoxStyle.NoBox;
                    l.CurveTextMarker.AutoMarkerStartPosition = false;
                    l.CurveTextMarker.AutoMarkerPosition = false;

                    // A stored label position from an earlier drag is reused. Otherwise the label
                    // goes 5 dB left of the SRT at score 55, just above the 50% line: an SRT of 45
                    // puts it at (40, 55).
                    if (data.LabelCoordinates.X != double.MinValue && data.LabelCoordinates.X != double.MinValue)
                    {
                        l.CurveTextMarker.Position = data.LabelCoordinates;
                    }
                    else
                    {
                        l.CurveTextMarker.Position = new XYPoint(srt - 5, 55);
                    }
                    // Both axes are draggable. The handlers are attached on every redraw, and
                    // RemoveAllLineCurves detaches them before the next one.
                    l.CurveTextMarker.XPositionMoveable = true;
                    l.CurveTextMarker.YPositionMoveable = true;
                    l.CurveTextMarker.MouseDown += new MarkerMouseDown(CurveTextMarker_MouseDown);
                    l.CurveTextMarker.MouseUp += new MarkerMouseUp(CurveTextMarker_MouseUp);
                    l.DataChanged();
                }
            }
            // Reapplies width 3 to every segment, including those created in this redraw.
            Highlight = true;
        }

        /// <summary>
        /// Ends a drag: the chart stops moving the marker with the mouse, the drop position is
        /// saved in data.LabelCoordinates so later redraws place the label there, and subscribers
        /// are told the data changed.
        /// </summary>
        void CurveTextMarker_MouseUp(object sender, MouseEventArgs e)
        {
            chart.UpdateUi();
            chart.LockMarkerToMouse = null;
            if (sender is CurveTextMarker)
            {
                data.LabelCoordinates = (sender as CurveTextMarker).Position;

                if (markerMovedHandler != null)
                {
                    markerMovedHandler(data);
                }
            }


        }

        /// <summary>
        /// Starts a drag by locking the marker to the mouse. The trace lines report whether the
        /// marker may move in X and in Y.
        /// </summary>
        void CurveTextMarker_MouseDown(object sender, MouseEventArgs e)
        {
            Trace.WriteLine("Moveable in X = " + (sender as CurveTextMarker).XPositionMoveable.ToString());
            Trace.WriteLine("Moveable in Y = " + (sender as CurveTextMarker).YPositionMoveable.ToString());
            chart.LockMarkerToMouse = sender as CurveTextMarker;
        }

        /// <summary>
        /// Compares X values (intensities) only, never scores, and returns the lineCurve entry at
        /// the same index as the matching range. Returns null when no range starts at point1.X and
        /// ends at point2.X.
        /// </summary>
        ZenveNo.IaGraph.LineCurve FindeCurve(ZenveNo.GeneralSuiteAndModuleInterface.XYPoint point1, ZenveNo.GeneralSuiteAndModuleInterface.XYPoint point2)
        {
            for (int i = 0; i < curvePoints.Count; i++)
            {
                if (curvePoints[i].CurvePoints[0].X == point1.X && curvePoints[i].CurvePoints[1].X == point2.X)
                {
                    return lineCurve[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Segment ends arrive in screen pixels and are turned back into data coordinates, because
        /// each LineCurve holds data points plus the coordinate system. In monochrome mode every
        /// segment is gray instead of the symbol's colour.
        /// </summary>
        void FeedLineArrayToChart(IEnumerable<Line> lineArray, IASymbol symbol)
        {
            // for..each loop is intentional
            foreach (Line line in lineArray)
            {
                ZenveNo.GeneralSuiteAndModuleInterface.XYPoint moveTo = coordinateSystem.FromScreen(line.MoveTo.GetCPoint());
                ZenveNo.GeneralSuiteAndModuleInterface.XYPoint lineTo = coordinateSystem.FromScreen(line.LineTo.GetCPoint());

                LineCurve l = chart.NewCurve<LineCurve>();
                List<ZenveNo.GeneralSuiteAndModuleInterface.XYPoint> points = new List<ZenveNo.GeneralSuiteAndModuleInterface.XYPoint>();
                points.Add(moveTo);
                points.Add(lineTo);
                l.Color = AsColored ? symbol.LineColor : Color.Gray;
                l.LineStyle = GetChartLineType(symbol.LineType);
                l.LineWidth = (float)symbol.LineThickness;
                l.CoordinateSystem = coordinateSystem;
                l.DataList = points;
                lineCurve.Add(l);
                chart.AddCurve(l);
            }
        }

        /// <summary>
        /// None and any unlisted value map to Continuous; LoadLines never passes None here, since
        /// it draws nothing in that case.
        /// </summary>
        static ZenveNo.IaGraph.LineStyle GetChartLineType(LineTypes lineTypes)
        {
            switch (lineTypes)
            {
                case LineTypes.Solid: return ZenveNo.IaGraph.LineStyle.Continuous;
                case LineTypes.Dashed: return ZenveNo.IaGraph.LineStyle.Dashed;
                case LineTypes.Dotted: return ZenveNo.IaGraph.LineStyle.Dotted;
                case LineTypes.None:
                default: return ZenveNo.IaGraph.LineStyle.Continuous;
            }
        }

        /// <summary>
        /// Walks data.Curve in order. It stops at the first point past XAxis.Max, so it expects
        /// ascending intensities, and it skips points below XAxis.Min. Each point adds one partial
        /// Line: a MoveTo when it is the first point or cannot join its predecessor, otherwise a
        /// LineTo. CreateToFromPoints is then called on these entries before their intensity ranges
        /// are recorded.
        /// </summary>
        void BuildLineArray(LineCalculationArray lineArray)
        {
            bool isFirstPoint = true;
            Line line = new Line();
            SpeechPoint prevPoint = null;

            foreach (SpeechPoint p in data.Curve)
            {
                // The X value is the speech intensity, although the variable is named freq.
                double freq = p.Intensity;
                if (freq > coordinateSystem.XAxis.Max)
                    break;
                if (freq < coordinateSystem.XAxis.Min)
                    continue;

                Point pt = coordinateSystem.ToScreen(new ZenveNo.GeneralSuiteAndModuleInterface.XYPoint(freq, (double)p.Score));
                PointEx pExt = new PointEx(pt, freq);

                if (isFirstPoint)
                {
                    line.MoveTo = pExt;
                    line.MoveTo.Frequency = freq;
                    isFirstPoint = false;
                }
                else
                {
                    // When the join is refused, the point becomes a new MoveTo and starts a fresh
                    // run, so no segment links across a NotHeard point.
                    if (IsLineAllowed(p, prevPoint))
                    {
                        line.LineTo = pExt;
                        line.LineTo.Frequency = freq;
                    }
                    else
                    {
                        line.MoveTo = pExt;
                        line.MoveTo.Frequency = freq;
                    }
                }
                prevPoint = p;
                // A clone is stored because the same Line object is reset and reused for the next
                // point.
                lineArray.Add((Line)line.Clone());
                line.Reset();
            }

            lineArray.CreateToFromPoints();
            // The ranges are read before Convert(10) changes lineArray.
            curvePoints.Clear();
            for (int i = 0; i < lineArray.Count; i++)
            {
                ListCurvePoints segmentPoints = new ListCurvePoints();
                segmentPoints.CurvePoints[0].X = lineArray[i].MoveTo.Frequency;
                segmentPoints.CurvePoints[1].X = lineArray[i].LineTo.Frequency;
                curvePoints.Add(segmentPoints);
            }

            lineArray.Convert(10);
        }

        /// <summary>
        /// A segment is drawn only when neither point is NotHeard; the masked and unmasked branches
        /// give the same result. It throws when lastPt is null, but BuildLineArray calls it only
        /// after the first accepted point has set prevPoint.
        /// </summary>
        static bool IsLineAllowed(SpeechPoint currentPt, SpeechPoint lastPt)
        {
            if (lastPt == null)
                throw new Exception("lastPt is null");

            ThresholdStatus prevStatus = lastPt.Status;

            // draw the line if:
            if (currentPt.HasMaskedThreshold)
            {
                if (currentPt.Status != ThresholdStatus.NotHeard && prevStatus != ThresholdStatus.NotHeard)
                    return true;
            }
            else
            {
                if (currentPt.Status != ThresholdStatus.NotHeard && prevStatus != ThresholdStatus.NotHeard)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Detaching with new delegate instances works because delegates compare equal when their
        /// target and method match.
        /// </summary>
        void RemoveAllLineCurves()
        {
            foreach (LineCurve c in lineCurve)
            {
                c.CurveTextMarker.MouseDown -= new MarkerMouseDown(CurveTextMarker_MouseDown);
                c.CurveTextMarker.MouseUp -= new MarkerMouseUp(CurveTextMarker_MouseUp);
                chart.RemoveCurve(c);
            }
            lineCurve.Clear();
        }

        /// <summary>
        /// Takes every marker this instance added off the chart and empties the list before
        /// LoadMarkers refills it.
        /// </summary>
        void RemoveAllMarkes()
        {
            foreach (BitmapMarker m in bitmapMarkers)
            {
                chart.RemoveMarker(m);
            }
            bitmapMarkers.Clear();
        }

        /// <summary>
        /// Uses the same X-axis range filter as BuildLineArray, so markers and segments cover the
        /// same points. For bone conduction, unless the flag file exists, the right ear aligns
        /// symbols MiddleRight and any other side aligns them MiddleLeft.
        /// </summary>
        void LoadMarkers()
        {
            foreach (SpeechPoint p in data.Curve)
            {
                double intensity = p.Intensity;
                if (intensity > coordinateSystem.XAxis.Max)
                    break;

                if (intensity < coordinateSystem.XAxis.Min)
                    continue;
                if (IsSymbolVisible(p) == false)
                    continue;
                ContentAlignment ca = ContentAlignment.MiddleCenter;

                if (data.Conduction == ConductionTypes.BC)
                {
                    if (bNotOffsetBC == false)
                    {
                        if (data.EarSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right)
                        {
                            ca = ContentAlignment.MiddleRight;
                        }
                        else
                        {
                            ca = ContentAlignment.MiddleLeft;
                        }
                    }
                }


                // This branch and the next differ only in the masked argument passed to the symbol
                // lookup, so exactly one marker is added per point.
                if (p.HasMaskedThreshold)
                {
                    IASymbol s = symbolManager.GetSymbol(new ZALNERO.AUD.AUDData.ThresholdInformation.ThresholdInformation(data, p, true));
                    // In monochrome mode the symbol is rendered in black.
                    Bitmap bmp = AsColored ? s.GetBitmap(SymbolManager.StandardSymbolPrintSize) : s.GetBitmap(SymbolManager.StandardSymbolPrintSize, Color.Black);

                    BitmapMarker m = chart.NewBitmapMarker(bmp, false,
                                                           false,
                                                           ca);
                    m.Position = new ZenveNo.GeneralSuiteAndModuleInterface.XYPoint(intensity, p.Score);
                    // The marker gets its own copy of the bitmap, and white pixels are drawn
                    // transparent.
                    m.Bitmap = new Bitmap(bmp);
                    m.CoordinateSystem = coordinateSystem;
                    m.TransParentColor = Color.White;
                    bitmapMarkers.Add(m);
                    chart.AddMarker(m);
                }

                if (p.HasMaskedThreshold == false)
                {
                    IASymbol s = symbolManager.GetSymbol(new ZALNERO.AUD.AUDData.ThresholdInformation.ThresholdInformation(data, p, false));
                    Bitmap bmp = AsColored ? s.GetBitmap(SymbolManager.StandardSymbolPrintSize) : s.GetBitmap(SymbolManager.StandardSymbolPrintSize, Color.Black);

                    BitmapMarker m = chart.NewBitmapMarker(bmp, false,
                                                           false,
                                                           ca);
                    m.Position = new ZenveNo.GeneralSuiteAndModuleInterface.XYPoint(intensity, p.Score);
                    m.Bitmap = new Bitmap(bmp);
                    m.CoordinateSystem = coordinateSystem;
                    m.TransParentColor = Color.White;
                    bitmapMarkers.Add(m);
                    chart.AddMarker(m);
                }
            }
        }

        /// <summary>
        /// Returns true for every point, so LoadMarkers skips no point here.
        /// </summary>
        bool IsSymbolVisible(SpeechPoint p)
        {
            return true;
        }

        /// <summary>
        /// The line colour, style and thickness come from the unmasked symbol of the first point. A
        /// symbol whose LineType is None means no segments are drawn.
        /// </summary>
        void LoadLines()
        {
            if (data.Curve.Count() > 0)
            {
                IASymbol symbol = symbolManager.GetSymbol(new ZALNERO.AUD.AUDData.ThresholdInformation.ThresholdInformation(data, data.Curve.First(), false));
                if (symbol.LineType != LineTypes.None)
                {
                    LineCalculationArray LCArray = new LineCalculationArray();
                    BuildLineArray(LCArray);
                    FeedLineArrayToChart(LCArray, symbol);
                }
            }
        }



        /// <summary>
        /// Snapshot of the test and point attributes, exposed as IThresholdInfo for symbol lookup;
        /// IsBSAMasked is always false.
        /// </summary>
        class ThresholdInformationSpeech : IThresholdInfo
        {
           private readonly TestType testtype = TestType.Undefined;
           private readonly EarSide earside;
           private readonly ConductionTypes conduction = ConductionTypes.None;
           private readonly SpeechMeasurementTypes speechmeasurementtype = SpeechMeasurementTypes.Undefined;
           private readonly SubMeasurementTypes measurementsubtype = SubMeasurementTypes.Undefined;
           private readonly THCondidtion conditionAided = THCondidtion.Undefined;
           private readonly ThresholdStatus notheard = ThresholdStatus.Undefined;
           private readonly bool masked;

            public ThresholdInformationSpeech(SpeechData td, SpeechPoint tp, bool bMasked)
            {
                testtype = td.TestType;
                earside = td.EarSide;
                conduction = td.Conduction;
                speechmeasurementtype = td.Measurementtype;
                // SRT is reported as WR1, so SRT points get the same symbol as WR1 points.
                if(speechmeasurementtype == SpeechMeasurementTypes.SRT)
                {
                    speechmeasurementtype = SpeechMeasurementTypes.WR1;
                }
                measurementsubtype = td.SubMeasurementType;
                conditionAided = td.THCondition;
                // Holds the point's full heard status, not only whether it was NotHeard.
                notheard = tp.Status;
                masked = bMasked;
            }
            #region IThresholdInfo Members

            public ZenveNo.AudiogramSuiteAndModuleInterface.TestType TestType
            {
                get { return testtype; }
            }

            public EarSide EarSide
            {
                get { return earside; }
            }
           
            public ZenveNo.AudiogramSuiteAndModuleInterface.ConductionTypes Conduction
            {
                get { return conduction; }
            }

            public ZenveNo.AudiogramSuiteAndModuleInterface.SpeechMeasurementTypes SpeechMeasurementType
            {
                get { return speechmeasurementtype; }
            }

            public ZenveNo.AudiogramSuiteAndModuleInterface.SubMeasurementTypes SubMeasurementType
            {
                get { return measurementsubtype; }
            }

            public ZenveNo.AudiogramSuiteAndModuleInterface.THCondidtion IsAided
            {
                get { return conditionAided; }
            }

            public ZenveNo.AudiogramSuiteAndModuleInterface.ThresholdStatus HeardStatus
            {
                get { return notheard; }
            }

            public bool IsMasked
            {
                get { return masked; }
            }

            public bool IsBSAMasked
            {
                get { return false; }
            }

            #endregion
        }

        /// <summary>
        /// One segment's start and end; FindeCurve reads only their X values, which are set in
        /// BuildLineArray.
        /// </summary>
        class ListCurvePoints
        {
            public readonly ZenveNo.GeneralSuiteAndModuleInterface.XYPoint[] CurvePoints =
                new ZenveNo.GeneralSuiteAndModuleInterface.XYPoint[2];
        }
    }
}
