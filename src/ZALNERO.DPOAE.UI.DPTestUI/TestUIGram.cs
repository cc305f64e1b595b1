/*
 * Draws a DP-gram chart: each measured line is plotted as DP level against frequency, with a
 * shaded noise floor, an optional norm band, a status icon per frequency, recorded overlays and a
 * pass/refer icon. Live lines arrive through TestDataReady and recorded ones through SetData. Both
 * go through AddLine, which keeps dpLines sorted. The first line builds the curves in AddCurve,
 * and later lines refresh them through UpdateCurrentCurve and UpdateMarker. Settings must be
 * assigned by SetTest or SetData before lines arrive, because each line's frequency is looked up
 * in them. Mouse hover starts a delayed popup, and clicks or SelectNextPoint/SelectPreviousPoint
 * change the selected line and raise SelectedLineChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.UI.DPTestUI.Properties;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZenveNo.UI;
using ZALNERO.DPOAE.Data.DPTestData;
using Graphics = System.Drawing.Graphics;
using Point = System.Drawing.Point;
using ZALNERO.DPOAE.DPCommon;

namespace ZALNERO.DPOAE.UI.DPTestUI
{
    /// <summary>
    /// Listeners receive a fresh DPTestData holding only the selected line, not the line itself.
    /// </summary>
    public delegate void SelectedLineChangedHandler(object sender, DPTestData line);

    public class TestUIGram : TestUI
    {
        #region Instance Members


        /// <summary>
        /// Target number of X-axis labels when UpdateXAxis lays out a zoomed range; it divides the
        /// range to get the label step.
        /// </summary>
        private const int labels = 8;
        private readonly PopupInfo pi;
        /// <summary>
        /// Kept sorted by AddLine, so index order is plotting order and the order
        /// SelectNextPoint/SelectPreviousPoint step through.
        /// </summary>
        protected readonly List<DPTestLine> dpLines = new List<DPTestLine>();
        /// <summary>
        /// One status marker per frequency value, reused when the same frequency is measured again
        /// so icons never stack.
        /// </summary>
        protected readonly Dictionary<int, BitmapMarker> passMarkes = new Dictionary<int, BitmapMarker>();

        private FilledCurve noiseFloor;
        private FilledCurve normCurve;
        private PointsCurve dpAboveCurve;
        private PointsCurve dpBelowCurve;
        private LineCurve minimumLevelCurve;
        protected BitmapMarker dpAboveMarker;
        protected BitmapMarker dpBelowMarker;
        /// <summary>
        /// Markers added through AddFrequency, kept here so ClearMarkers can take them off the
        /// chart.
        /// </summary>
        private readonly List<BitmapMarker> frequencyMarkers = new List<BitmapMarker>();
        protected BitmapMarker highlightMarker;
        /// <summary>
        /// Created in the constructor but added to the chart only when ShowPassRefer first has a
        /// status to show.
        /// </summary>
        protected BitmapMarker passReferMarker;
        /// <summary>
        /// Delays the hover popup so it appears only after the cursor stays on a point for one
        /// tick.
        /// </summary>
        private readonly Timer popupTimer;

        private IDPNormDataCollection normData;
        /// <summary>
        /// The band defaults to the 5th to 95th percentile until a caller picks other bounds.
        /// </summary>
        private NormDataPercentile upperNormDataPercentile = NormDataPercentile.Percentile95;
        private NormDataPercentile lowerNormDataPercentile = NormDataPercentile.Percentile5;
        private NormCategory selectedNormCategory;
        private TestSettings settings;


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DPTestLine SelectedLine { get; private set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DPTestLine HighlightedLine { get; private set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NormCategory SelectedNormCategory
        {
            get { return selectedNormCategory; }
            // Unlike the percentile setters, this redraws the norm band even when the same
            // category is assigned again.
            set
            {
                selectedNormCategory = value;
                UpdateNormCurve();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NormDataPercentile UpperNormDataPercentile
        {
            get { return upperNormDataPercentile; }
            set
            {
                // An unchanged value returns early to avoid rebuilding the norm curve and
                // redrawing the chart.
                if (value == upperNormDataPercentile)
                    return;

                upperNormDataPercentile = value;
                UpdateNormCurve();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public NormDataPercentile LowerNormDataPercentile
        {
            get { return lowerNormDataPercentile; }
            set
            {
                if (lowerNormDataPercentile == value)
                    return;

                lowerNormDataPercentile = value;
                UpdateNormCurve();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IDPNormDataCollection NormData
        {
            get { return normData; }
            set
            {
                normData = value;
                // A null collection empties the existing band but keeps the curve on the chart, so
                // a later non-null value only has to refill it.
                if (normData == null)
                {
                    if (normCurve != null)
                    {
                        normCurve.DataList.Clear();
                        normCurve.DataList2.Clear();
                        Chart.UpdateUi();
                    }
                    return;
                }

                // The norm curve is created and added once, on the first non-null collection, and
                // reused after that.
                if (normCurve == null)
                {
                    normCurve = Chart.NewCurve<FilledCurve>();
                    Chart.AddCurve(normCurve);
                }

                UpdateNormCurve();
            }
        }

        public TestSettings Settings
        {
            // Write-only: AddLine, AddPasses, AddCurve and ShowPassRefer read the stored settings,
            // so it must be set before any line arrives.
            set { settings = value; }
        }

        #endregion

        #region Events

        [Browsable(true)]
        [Category("Action")]
        public event SelectedLineChangedHandler SelectedLineChanged;

        #endregion

        #region Constructor

        public TestUIGram()
        {
            // Default view: the full frequency range from the settings defaults on X and -40 to 40
            // on Y. InitializeAxis reads these fields, so they must be set before it is called.
            hovering = false;
            chartMinimumX = DpSettingsDefaultValues.MinFrequency;
            chartMaximumX = DpSettingsDefaultValues.MaxFrequency;
            chartMinimumY = -40;
            chartMaximumY = 40;

            // set up the default axis params
            InitializeAxis();

            // create the pass/refer marker
            passReferMarker = Chart.NewBitmapMarker(StatusBitmap.Pass(),
                                                          false, false, ContentAlignment.TopRight);
            // Starts hidden at the origin. ShowPassRefer later moves it to the top-right corner
            // and picks its icon.
            passReferMarker.CoordinateSystem = CoordinateSystem;
            passReferMarker.Position = new XYPoint(0, 0);
            passReferMarker.Hidden = true;

            highlightMarker = Chart.NewBitmapMarker(Resources.Circle_orange_10x10,
                                              false, false, ContentAlignment.MiddleCenter);
            highlightMarker.CoordinateSystem = CoordinateSystem;
            highlightMarker.Position = new XYPoint(0, 0);
            highlightMarker.Hidden = true;
            // The highlight marker stays on the chart for the control's lifetime. Mouse movement
            // only moves it and toggles Hidden.
            Chart.AddMarker(highlightMarker);

            //initilize time to show popup message
            popupTimer = new Timer { Interval = 250 };
            // Each Tick runs OnPopupShow, which disables the timer first, so the popup fires at
            // most once per hover start.
            popupTimer.Tick += OnPopupShow;

            //initilize popup information
            pi = new PopupInfo();
        }

        #endregion

        #region Overrides

        protected override void OnChartMouseClick(object sender, MouseEventArgs e)
        {
            base.OnChartMouseClick(sender, e);

            // Selection is blocked while printing or while a test is running, because new lines
            // would move the selection anyway.
            if (RenderForPrint || (Test != null && Test.IsRunning()))
                return;

            if (dpLines.Count == 0) return;
            Rectangle rect;
            XYPoint selectedPoint;
            foreach (DPTestLine line in dpLines)
            {
                // Hit test: a 20 by 20 pixel box centred on the cursor, so a point counts when it
                // is within 10 pixels horizontally and vertically.
                rect = new Rectangle(e.X - 10, e.Y - 10, 20, 20);
                // The point is built from F2 and DpLevel, the same coordinates UpdateCurrentCurve
                // plots, so the hit test matches what is drawn.
                selectedPoint = new XYPoint(line.F2, line.DpLevel);
                if (!rect.Contains(CoordinateSystem.ToScreen(selectedPoint))) continue;
                dpAboveMarker.Position = selectedPoint;
                SelectedLine = line;
                OnSelectedLineChanged(this, SelectedLine);
                Chart.UpdateUi();
            }
        }


        protected override void OnChartMouseMove(object sender, MouseEventArgs e)
        {
            base.OnChartMouseMove(sender, e);

            if (dpLines.Count == 0) return;

            // determine whether the uim changed, so we don't update it unless it's useful
            int chartState = (highlightMarker.Hidden ? 1 : 0) | (hovering ? 2 : 0);

            // The highlight is hidden first and shown again only if the loop finds a point under
            // the cursor. Moving off every point therefore removes it.
            highlightMarker.Hidden = true;
            hovering = false;

            foreach (DPTestLine line in dpLines)
            {
                XYPoint selectedPoint = new XYPoint(line.F2, line.DpLevel);
                Rectangle rect = new Rectangle(e.X - 10, e.Y - 10, 20, 20);

                if (!rect.Contains(CoordinateSystem.ToScreen(selectedPoint))) continue;

                highlightMarker.Position = selectedPoint;
                highlightMarker.CoordinateSystem = CoordinateSystem;
                highlightMarker.Hidden = false;
                HighlightedLine = line;

                hovering = true;
                popupTimer.Enabled = true;
                // Only the first line in sort order within reach is highlighted.
                break;
            }
            // Leaving all points hides a popup already shown and cancels one still waiting on the
            // timer.
            if (!hovering)
                if (pi.Visible || popupTimer.Enabled)
                {
                    pi.Hide();
                    popupTimer.Enabled = false;
                }

            if (((highlightMarker.Hidden ? 1 : 0) | (hovering ? 2 : 0) & chartState) != (chartState))
                Chart.UpdateUi();
        }

        private void OnPopupShow(object sender, EventArgs e)
        {
            // Disabling the timer first makes the popup one-shot until the next hover restarts it.
            popupTimer.Enabled = false;
            // The cursor may have left the point before the tick, and an already visible popup is
            // not refilled.
            if (HighlightedLine == null || !hovering || pi.Visible) return;

            pi.L1 = Math.Round(HighlightedLine.L1, 0).ToString();
            pi.L2 = Math.Round(HighlightedLine.L2, 0).ToString();
            pi.F1 = Math.Round(HighlightedLine.F1, 0).ToString();
            pi.F2 = Math.Round(HighlightedLine.F2, 0).ToString();
            pi.Noise = Math.Round(HighlightedLine.Noise, 1).ToString();
            pi.Measured = HighlightedLine.Measured.ToString();
            pi.Rejected = HighlightedLine.Rejected.ToString();
            pi.DpFrequency = Math.Round(HighlightedLine.DpFrequency, 0).ToString();
            pi.SnLevel = Math.Round(HighlightedLine.SnLevel, 1).ToString();
            pi.DpLevel = Math.Round(HighlightedLine.DpLevel, 1).ToString();
            pi.Time = HighlightedLine.RecordTime.ToString("0.0");
            pi.FailedCriteria = HighlightedLine.FailedCriteria;
            // Shows reliability to three decimals: for example 0.98765 × 1000 = 987.65, which
            // rounds to 988 and divides back to 0.988.
            pi.ReliabilityPercentage = (Math.Round(HighlightedLine.Reliability * 1000, 0) / 1000).ToString();

            //find position of popup
            Point cursor = MousePosition;
            // Places the popup 10 px right of and 20 px below the cursor.
            cursor.Offset(10, 20);
            // When the popup would run past the bottom of the screen it is shifted up by the
            // overflow. For example, with Y 1000, height 200 and screen height 1080, it moves up
            // 120 to Y 880.
            if (cursor.Y + pi.Size.Height > Screen.FromControl(this).Bounds.Height)
                cursor.Offset(0,
                              Screen.FromControl(this).Bounds.Height - (pi.Size.Height + cursor.Y));
            // When it would run past the right edge, it flips to the left of the cursor: it moves
            // left by its width plus 20, which also cancels the 10 px right offset.
            if (cursor.X + pi.Size.Width > Screen.FromControl(this).Bounds.Width)
                cursor.Offset(-(pi.Size.Width + 20), 0);
            pi.Location = cursor;
            pi.Show();
        }

        protected virtual void OnSelectedLineChanged(object sender, DPTestLine line)
        {
            // Without subscribers no DPTestData is built.
            if (SelectedLineChanged == null) return;
            var testData = new DPTestData(
                true, settings,
                TestType.DPGram, EarSide);
            testData.Add(line);
            SelectedLineChanged(sender, testData);
        }

        protected override void TestDataReady(TestData testData)
        {
            // Ignores empty results, results for the other ear, calibration runs and rejected
            // measurements.
            if (testData.DataSet[0] == null || testData.EarSide != EarSide ||
                testData.Calibrating || testData.Rejected) return;
            // Probe-check results are not DP lines and would fail the cast below.
            if (testData is ProbeCheckData) return;

            DPTestLine line = (DPTestLine)testData.DataSet[0];
            AddLine(line);
        }

        #endregion

        #region Methods

        private void AddLine(DPTestLine dpLine)
        {

            // A line whose frequency Guid is not in the current settings is dropped without being
            // plotted.
            Frequency currFrequency = settings.CommonSettings.Frequencies.Find(f => f.Guid == dpLine.FrequencyGuid);
            if (currFrequency == null) return;

            XYPoint dpPoint = new XYPoint(currFrequency.Value, dpLine.DpLevel);

            // A line already in the list, by its own equality, replaces its old entry in place. A
            // new one is appended and the list re-sorted, so order always follows the line's own
            // comparison.
            if (dpLines.Contains(dpLine))
                dpLines[dpLines.IndexOf(dpLine)] = dpLine;
            else
            {
                dpLines.Add(dpLine);
                dpLines.Sort();
            }

            // Status icons are refreshed for every line, even on the print path, which returns
            // before the markers are made.
            AddPasses(dpLine, currFrequency);

            SelectedLine = dpLine;

            // AddCurve adds three entries to Curves, so once it has run the count exceeds one and
            // later lines only refresh the existing curves and markers.
            if (Curves.Count > 1)
            {
                UpdateCurrentCurve();
                UpdateMarker(dpPoint, dpLine.DpLevel > dpLine.Noise);
            }
            else
            {
                AddCurve(dpLine.MeasurementData);
                // A print render gets curves but no DP markers. UpdateMarker's null checks cover
                // this case on later lines.
                if (RenderForPrint) return;

                AddMarker(dpPoint);
                Chart.AddMarker(dpAboveMarker);
                Chart.AddMarker(dpBelowMarker);
            }
        }

        /// <summary>
        /// Shows the round marker at the point when the level is above the noise; otherwise the
        /// below-noise marker.
        /// </summary>
        public virtual void UpdateMarker(XYPoint dpPoint, bool isAboveNoise)
        {
            // Only one of the two DP markers is visible at a time. Which one depends on whether
            // the level is above the noise.
            if (isAboveNoise)
            {
                if (dpAboveMarker == null) return;
                dpAboveMarker.Position = dpPoint;
                dpAboveMarker.Hidden = false;
                dpBelowMarker.Hidden = true;
            }
            else
            {
                if (dpBelowMarker == null) return;
                dpBelowMarker.Position = dpPoint;
                dpAboveMarker.Hidden = true;
                dpBelowMarker.Hidden = false;
            }
        }


        public void AddOverlay(RecordedData overlaydata, Color col, int index)
        {
            // An overlay needs recorded lines for this control's ear. Otherwise nothing is drawn
            // or stored.
            if (overlaydata == null || overlaydata.Measured.TestLines.Count == 0 ||
                overlaydata.Measured.Earside != EarSide) return;

            PointsCurve curve = Chart.NewCurve<PointsCurve>();
            curve.LineColor = col;
            curve.LineStyle = LineStyle.Continuous;
            curve.LineVisible = true;
            curve.Color = col;
            curve.PointSize = 4;
            curve.LineWidth = 1;
            curve.PointType = PointType.LineCircle;
            curve.CoordinateSystem = CoordinateSystem;

            Frequency currFrequency;
            foreach (DPTestLine line in overlaydata.Measured.TestLines)
            {
                // Overlay frequencies are looked up in the overlay's own settings, not the live
                // settings, because recordings can use a different frequency list.
                currFrequency = overlaydata.Settings.Frequencies.Find(l => l.Guid == line.FrequencyGuid);
                XYPoint dpPoint = new XYPoint(currFrequency.Value, line.DpLevel);
                curve.DataList.Add(dpPoint);

            }

            // The points are sorted so the continuous line joins frequencies in order, not in
            // recording order.
            curve.DataList = settings.SortXYPointList(curve.DataList);
            Chart.AddCurve(curve);
            // A dashed line in the same colour shows that overlay's noise level at each frequency.
            LineCurve noiseCurve = Chart.NewCurve<LineCurve>();
            noiseCurve.Color = col;
            noiseCurve.LineStyle = LineStyle.Dashed;
            noiseCurve.LineWidth = 1;
            noiseCurve.CoordinateSystem = CoordinateSystem;

            Frequency currLineFrequency;
            foreach (DPTestLine line in overlaydata.Measured.TestLines)
            {
                currLineFrequency = overlaydata.Settings.Frequencies.Find(l => l.Guid == line.FrequencyGuid);
                XYPoint noisePoint = new XYPoint(currLineFrequency.Value, line.Noise);
                noiseCurve.DataList.Add(noisePoint);
            }

            noiseCurve.DataList = settings.SortXYPointList(noiseCurve.DataList);
            Chart.AddCurve(noiseCurve);

            // These five lists are parallel: entry i in each belongs to the same overlay.
            // RemoveOverlay and ClearOverlay depend on keeping them in step.
            overlayCurves.Add(curve);
            overlayNoiseCurves.Add(noiseCurve);
            overlayIndexes.Add(index);
            overlayData.Add(overlaydata);
            overlayColors.Add(col);

            // The minimum-level line is hidden while any overlay is shown. RemoveOverlay and
            // ClearOverlay restore it.
            if (minimumLevelCurve != null)
                minimumLevelCurve.Hidden = true;

            Chart.UpdateUi();
        }

        public Color RemoveOverlay(int index)
        {
            // Black is returned when no overlay carries the given index.
            Color col = Color.Black;
            for (int i = 0; i < overlayData.Count; i++)
            {
                // Overlays are matched by the caller's index, not by list position. Only the first
                // match is removed, and the loop stops right after the RemoveAt calls so they do
                // not shift a later iteration.
                if (overlayIndexes[i] != index) continue;
                overlayCurves[i].DataList.Clear();
                Chart.RemoveCurve(overlayCurves[i]);
                overlayNoiseCurves[i].DataList.Clear();
                Chart.RemoveCurve(overlayNoiseCurves[i]);
                col = overlayColors[i];
                overlayData.RemoveAt(i);
                overlayColors.RemoveAt(i);
                overlayCurves.RemoveAt(i);
                overlayNoiseCurves.RemoveAt(i);
                overlayIndexes.RemoveAt(i);
                break;
            }

            // The minimum-level line comes back only when the last overlay is gone.
            if (overlayData.Count < 1 && minimumLevelCurve != null)
                minimumLevelCurve.Hidden = false;

            Chart.UpdateUi();
            return col;
        }

        public void ClearOverlay()
        {
            foreach (PointsCurve c in overlayCurves)
            {
                c.DataList.Clear();
                Chart.RemoveCurve(c);
            }

            foreach (LineCurve l in overlayNoiseCurves)
            {
                l.DataList.Clear();
                Chart.RemoveCurve(l);
            }

            overlayCurves.Clear();
            overlayNoiseCurves.Clear();
            overlayData.Clear();
            overlayColors.Clear();
            overlayIndexes.Clear();

            if (minimumLevelCurve != null)
                minimumLevelCurve.Hidden = false;

            Chart.UpdateUi();
        }


        /// <summary>
        /// Both markers start at the same point. UpdateMarker decides which one shows. AddLine adds
        /// them to the chart after this call.
        /// </summary>
        public virtual void AddMarker(XYPoint dpPoint)
        {
            // Marker at max dpgram point
            dpAboveMarker = Chart.NewBitmapMarker(Resources.Circle_10x10, false, false, ContentAlignment.MiddleCenter);
            dpAboveMarker.Position = dpPoint;
            dpAboveMarker.CoordinateSystem = CoordinateSystem;

            // marker to show noise level
            dpBelowMarker = Chart.NewBitmapMarker(Resources.Circle_orange_10x10, false, false, ContentAlignment.MiddleCenter);
            dpBelowMarker.Position = dpPoint;
            dpBelowMarker.CoordinateSystem = CoordinateSystem;
        }

        public virtual void AddPasses(DPTestLine line, Frequency frequency)
        {
            BitmapMarker pf;
            // Markers are keyed by frequency value, so a re-measured frequency reuses its marker
            // instead of adding a second one.
            if (passMarkes.ContainsKey(frequency.Value))
                pf = passMarkes[frequency.Value];
            else
            {
                pf = Chart.NewBitmapMarker(Resources.Blank_10x10, false, false, ContentAlignment.BottomCenter);
                pf.CoordinateSystem = CoordinateSystem;
                Chart.AddMarker(pf);
                passMarkes.Add(frequency.Value, pf);
            }
            // The icon sits 2 units above the DP level on the Y axis, bottom-centred, so it does
            // not cover the DP point.
            pf.Position = new XYPoint(frequency.Value, line.DpLevel + 2);
            // Reset to blank first so a reused marker drops the previous measurement's icon when
            // no rule below applies.
            pf.Bitmap = Resources.Blank_10x10;

            if (DpSettingsDefaultValues.ShowDPCheckmarks)
            {
                // A found DP gets a green check when the settings stop on DPFound, otherwise a
                // white check. Both depend on the checkmark display setting.
                if (line.DPFound && (settings.CommonSettings.StopCondition & StopCondition.DPFound) != 0)
                    pf.Bitmap = Resources.Check_Green_15x15;
                else if (line.DPFound)
                    pf.Bitmap = Resources.Check_White_15x15;
            }

            // Once a DP is found, the stop-reason icons below are never shown. Their order gives
            // the priority: timeout first, then stable signal, then residual noise reached.
            if (line.DPFound) return;
            if (line.TimeElapsed && DpSettingsDefaultValues.ShowTimeoutIcons)
            {
                pf.Bitmap = Resources.Time_15x15;
                return;
            }
            if (line.StableSignal && DpSettingsDefaultValues.ShowNoiseStabilityIcons)
            {
                pf.Bitmap = Resources.Flatline_15x15;
                return;
            }
            if (line.ResidualNoiseReached && DpSettingsDefaultValues.ShowResidualNoiseReachedIcons)
            {
                pf.Bitmap = Resources.Bounds_15x15;
            }
        }

        /// <summary>
        /// Removes every status marker and rebuilds them from dpLines with the current display
        /// settings and stop conditions.
        /// </summary>
        public virtual void UpdateParses()
        {
            foreach (KeyValuePair<int, BitmapMarker> marker in passMarkes)
                Chart.RemoveMarker(marker.Value);
            passMarkes.Clear();

            foreach (DPTestLine line in dpLines)
            {
                Frequency currFrequency = settings.CommonSettings.Frequencies.Find(f => f.Guid == line.FrequencyGuid);
                AddPasses(line, currFrequency);
            }

            Chart.UpdateUi();
        }

        public void UpdateCurrentCurve()
        {
            // Returns until AddCurve has created the curves.
            if (noiseFloor == null || noiseFloor.DataList2 == null) return;

            //Clear previous data
            noiseFloor.DataList2.Clear();
            noiseFloor.DataList.Clear();
            dpAboveCurve.DataList.Clear();
            dpBelowCurve.DataList.Clear();

            // The ear colour is re-read on each refresh. Below-noise points get a translucent
            // light grey.
            dpAboveCurve.LineColor = dpAboveCurve.Color = GetCurveColor(EarSide);
            dpBelowCurve.Color = Color.FromArgb(200, Color.LightGray);

            foreach (DPTestLine line in dpLines)
            {
                // Here points use the line's F2, while AddLine and AddCurve place them at the
                // looked-up frequency value.
                XYPoint point = new XYPoint(line.F2, line.Noise);
                XYPoint dpPoint = new XYPoint(line.F2, line.DpLevel);
                // Every line goes on the main DP curve. Lines at or below their noise level are
                // also added to dpBelowCurve, which draws them in grey.
                dpAboveCurve.DataList.Add(dpPoint);

                //update dpbelow curve
                if (line.DpLevel <= line.Noise)
                    dpBelowCurve.DataList.Add(dpPoint);

                //update noise floor curve
                if (dpLines.Count == 1)
                {
                    //if only one point, put a vertical line below it
                    noiseFloor.DataList2.Add(new XYPoint(point.X - point.X * .03, point.Y));
                    noiseFloor.DataList2.Add(new XYPoint(point.X + point.X * .03, point.Y));
                    noiseFloor.DataList.Add(new XYPoint(point.X - point.X * .03, CoordinateSystem.YAxis.Min));
                    noiseFloor.DataList.Add(new XYPoint(point.X + point.X * .03, CoordinateSystem.YAxis.Min));
                }
                else
                {
                    // With several points, the band's top edge follows the noise levels and its
                    // bottom edge runs along the Y-axis minimum.
                    noiseFloor.DataList2.Add(point);
                    noiseFloor.DataList.Add(new XYPoint(point.X, CoordinateSystem.YAxis.Min));
                }
            }

            // The below-noise curve is on the chart only while it has points, and is added or
            // removed as lines cross the noise level.
            if (dpBelowCurve.DataList.Count == 0 && Chart.CurveExist(dpBelowCurve))
                Chart.RemoveCurve(dpBelowCurve);
            if (dpBelowCurve.DataList.Count > 0 && !Chart.CurveExist(dpBelowCurve))
                Chart.AddCurve(dpBelowCurve);


            Chart.UpdateUi();
        }

        protected virtual void UpdateNormCurve()
        {
            if (normData == null || normCurve == null)
                return;

            normCurve.DataList2.Clear();
            normCurve.DataList.Clear();

            // Both edges use the same translucent dark green, alpha 30 of 255, so data drawn under
            // the band stays visible.
            normCurve.Color2 = Color.FromArgb(30, Colors.GreenDark);
            normCurve.Color = Color.FromArgb(30, Colors.GreenDark);

            normCurve.CoordinateSystem = CoordinateSystem;

            foreach (IDPNormDataLine data in normData.GetItems(SelectedNormCategory))
            {
                // The upper edge follows the 90th, 95th or 99th percentile. Any other setting
                // leaves the band open up to the Y-axis maximum.
                switch (upperNormDataPercentile)
                {
                    case NormDataPercentile.Percentile95:
                        normCurve.DataList2.Add(new XYPoint(data.F2, data.P95));
                        break;

                    case NormDataPercentile.Percentile90:
                        normCurve.DataList2.Add(new XYPoint(data.F2, data.P90));
                        break;

                    case NormDataPercentile.Percentile99:
                        normCurve.DataList2.Add(new XYPoint(data.F2, data.P99));
                        break;

                    default:
                        normCurve.DataList2.Add(new XYPoint(data.F2, CoordinateSystem.YAxis.Max));
                        break;
                }

                // The lower edge follows the 1st, 5th or 10th percentile. Any other setting
                // extends the band down to the Y-axis minimum.
                switch (lowerNormDataPercentile)
                {
                    case NormDataPercentile.Percentile1:
                        normCurve.DataList.Add(new XYPoint(data.F2, data.P1));
                        break;

                    case NormDataPercentile.Percentile5:
                        normCurve.DataList.Add(new XYPoint(data.F2, data.P5));
                        break;

                    case NormDataPercentile.Percentile10:
                        normCurve.DataList.Add(new XYPoint(data.F2, data.P10));
                        break;

                    default:
                        normCurve.DataList.Add(new XYPoint(data.F2, CoordinateSystem.YAxis.Min));
                        break;
                }
            }
            Chart.UpdateUi();
        }

        #endregion

        public override void AddCurve(List<XYPoint> points)
        {
            // Builds the three DP curves. Each call makes new instances, so it is meant to run
            // once per data set, as AddLine arranges.
            noiseFloor = Chart.NewCurve<FilledCurve>();
            noiseFloor.Color2 = Color.FromArgb(100, Color.Gray);
            noiseFloor.Color = Color.FromArgb(30, Color.Gray);
            noiseFloor.DataList2.Clear();
            noiseFloor.DataList.Clear();
            noiseFloor.CoordinateSystem = CoordinateSystem;

            // create the line for the measured dpgram level
            dpAboveCurve = Chart.NewCurve<PointsCurve>();
            dpAboveCurve.LineColor = GetCurveColor(EarSide);
            dpAboveCurve.LineStyle = LineStyle.Continuous;
            dpAboveCurve.LineVisible = true;
            dpAboveCurve.Color = dpAboveCurve.LineColor;
            dpAboveCurve.PointSize = 4;
            dpAboveCurve.PointType = PointType.LineCircle;
            dpAboveCurve.CoordinateSystem = CoordinateSystem;

            // create the line for the measured dpgram level when dp is below noise level
            dpBelowCurve = Chart.NewCurve<PointsCurve>();
            // Only the points are drawn, on top of the main curve, larger (5 against 4) so they
            // cover its points.
            dpBelowCurve.LineVisible = false;
            dpBelowCurve.Color = dpBelowCurve.LineColor;
            dpBelowCurve.PointSize = 5;
            dpBelowCurve.PointType = PointType.LineCircle;
            dpBelowCurve.CoordinateSystem = CoordinateSystem;

            Frequency currFrequency;
            foreach (DPTestLine line in dpLines)
            {
                currFrequency = settings.CommonSettings.Frequencies.Find(f => f.Guid == line.FrequencyGuid);
                XYPoint noisePoint = new XYPoint(currFrequency.Value, line.Noise);
                XYPoint dpPoint = new XYPoint(currFrequency.Value, line.DpLevel);
                dpAboveCurve.DataList.Add(dpPoint);
                if (line.DpLevel <= line.Noise) dpBelowCurve.DataList.Add(dpPoint);

                //add points for noisefloor curve
                noiseFloor.DataList2.Add(new XYPoint(noisePoint.X - noisePoint.X * .02, noisePoint.Y));
                noiseFloor.DataList2.Add(new XYPoint(noisePoint.X + noisePoint.X * .02, noisePoint.Y));
                noiseFloor.DataList.Add(new XYPoint(noisePoint.X - noisePoint.X * .02, CoordinateSystem.YAxis.Min));
                noiseFloor.DataList.Add(new XYPoint(noisePoint.X + noisePoint.X * .02, CoordinateSystem.YAxis.Min));
            }

            // add all curves to the chart, and save a reference in the list
            Chart.AddCurve(noiseFloor);
            Curves.Add(noiseFloor);
            Chart.AddCurve(dpAboveCurve);
            Curves.Add(dpAboveCurve);
            Curves.Add(dpBelowCurve);
        }

        public override void SetData(TestRecord testRecord)
        {
            // Only DP-gram records holding data for this control's ear are loaded.
            if (testRecord == null || !testRecord.HasData(EarSide) || testRecord.Settings.TestType != TestType.DPGram)
                return;

            DPTestLine lastLine = null;

            // The axis range is reset to the default frequency limits before the recorded lines
            // are plotted.
            if (DpSettingsDefaultValues.SamplingFrequency > 0)
            {
                chartMinimumX = DpSettingsDefaultValues.MinFrequency;
                chartMaximumX = DpSettingsDefaultValues.MaxFrequency;
            }

            InitializeAxis();

            // load data into chart
            foreach (RecordedData data in testRecord.Data)
            {
                // Each recorded set for this ear replaces Settings, so its lines are looked up in
                // their own frequency list.
                if (data.Measured.Earside != EarSide) continue;

                Settings = new TestSettings(data.Settings, testRecord.TestName);
                // lastLine ends up as the final line of the last matching set.
                foreach (DPTestLine line in data.Measured.TestLines)
                    AddLine(lastLine = line);

                // The status of each loaded set is shown in turn, so the last matching set's
                // status is the one left visible.
                ShowPassRefer((TestStatus)data.Measured.TestStatus);
            }

            // Listeners are told about the last loaded line, so a detail view starts on it.
            OnSelectedLineChanged(this, lastLine); // Highlight the last DpTestLine
        }

        public override void SetTest(IDpTest testLogic)
        {
            // Tests of any other type are ignored entirely: no subscription and no minimum-level
            // curve.
            if (testLogic.TestType == TestType.DPGram)
                base.SetTest(testLogic);
            else
                return;

            // Only a test on this ear updates the pass/refer icon here. Clear unsubscribes.
            if (testLogic.EarSide == EarSide)
                testLogic.TestStatusChanged += ShowPassRefer;

            // add a line curve to the chart that represents the
            // minimum measurable level in the test
            minimumLevelCurve = Chart.NewCurve<LineCurve>();
            minimumLevelCurve.Color = Color.FromArgb(64, 64, 64);
            minimumLevelCurve.LineStyle = LineStyle.Dashed;
            minimumLevelCurve.LineWidth = 1;
            minimumLevelCurve.CoordinateSystem = CoordinateSystem;

            // The test's settings are stored before any lines arrive, because AddLine looks up
            // frequencies in them.
            Settings = Test.GetTestSettings();
            // One point per configured frequency at its minimum measurable level, drawn as a
            // dashed dark-grey line.
            foreach (Frequency frequency in settings.CommonSettings.Frequencies)
                minimumLevelCurve.DataList.Add(new XYPoint(frequency.Value, frequency.MinimumLevel));

            Chart.AddCurve(minimumLevelCurve);
            Curves.Add(minimumLevelCurve);
            Chart.UpdateUi();
        }

        public override void Clear()
        {
            if (dpLines != null) dpLines.Clear();

            if (dpAboveMarker != null)
                Chart.RemoveMarker(dpAboveMarker);

            if (dpBelowMarker != null)
                Chart.RemoveMarker(dpBelowMarker);

            if (Test != null)
                Test.TestStatusChanged -= ShowPassRefer;

            // The pass/refer marker is hidden and taken off the chart. ShowPassRefer adds it back
            // when a status arrives.
            passReferMarker.Hidden = true;
            if (Chart.MarkerExist(passReferMarker))
                Chart.RemoveMarker(passReferMarker);

            foreach (KeyValuePair<int, BitmapMarker> keyValuePair in passMarkes)
            {
                Chart.RemoveMarker(keyValuePair.Value);
            }
            passMarkes.Clear();

            base.Clear();
            ClearMarkers();

            // Re-assigning the stored collection runs the NormData setter again, which recreates
            // the norm curve if needed and refills it, or empties it when the collection is null.
            NormData = normData;

            Chart.UpdateUi();
        }

        public void ClearMarkers()
        {
            foreach (var marker in frequencyMarkers)
            {
                Chart.RemoveMarker(marker);
            }
            frequencyMarkers.Clear();
        }

        public void AddFrequency(Frequency frequency)
        {
            var marker = Chart.NewBitmapMarker(Resources.FreqMarker_10x10, false, false, ContentAlignment.MiddleCenter);
            // Frequency markers sit on the bottom edge of the plot at the Y-axis minimum.
            marker.Position = new XYPoint(frequency.Value, CoordinateSystem.YAxis.Min);
            marker.CoordinateSystem = CoordinateSystem;
            frequencyMarkers.Add(marker);
            Chart.AddMarker(marker);
            Chart.UpdateUi();
        }

        public override void ZoomRestore()
        {
            base.ZoomRestore();
            InitializeAxis();
            Chart.UpdateUi();
        }

        /// <summary>
        /// Interrupted wins over Passed, and Passed over Referred. With none of these bits set, the
        /// icon stays hidden.
        /// </summary>
        private void ShowPassRefer(TestStatus status)
        {
            // The status changes on the measurement's thread when a test ends; the pass/refer
            // marker is drawn on the UI thread only, which the form's window tells while the chart
            // has none of its own.
            Form form = FindForm();
            if (InvokeRequired || (form != null && form.InvokeRequired))
            {
                BeginInvoke(new MethodInvoker(() => ShowPassRefer(status)));
                return;
            }
            // With pass/refer disabled in the settings, the marker is left exactly as it was.
            if (!settings.CommonSettings.EnablePassRefer) return;
            if (!Chart.MarkerExist(passReferMarker))
                Chart.AddMarker(passReferMarker);

            passReferMarker.CoordinateSystem = CoordinateSystem;
            // The icon is pinned to the top-right corner of the current axes. UpdateXAxis moves it
            // again when the range changes.
            passReferMarker.Position = new XYPoint(CoordinateSystem.XAxis.Max, CoordinateSystem.YAxis.Max);

            passReferMarker.Hidden = true;
            if ((status & TestStatus.Interrupted) != 0)
            {
                passReferMarker.Bitmap = StatusBitmap.Incomplete();
                passReferMarker.Hidden = false;
            }
            else if ((status & TestStatus.Passed) != 0)
            {
                passReferMarker.Bitmap = StatusBitmap.Pass();
                passReferMarker.Hidden = false;
            }
            else if ((status & TestStatus.Referred) != 0)
            {
                passReferMarker.Bitmap = StatusBitmap.Refer();
                passReferMarker.Hidden = false;
            }

            Chart.UpdateUi();
        }

        protected override void UpdateXAxis(int min, int max)
        {
            int range = max - min;
            // The label step is the range divided by the label count, cut down to a multiple of
            // 100 and at least 100. For example, 1000 to 5000 gives 4000 / 8 = 500. A range of 700
            // gives 87, which truncates to 0 and is raised to 100.
            int granularity = range / labels;
            granularity -= granularity % 100;
            if (granularity < 100) granularity = 100;

            // A range within 50 of the full default width is treated as unzoomed and gets the
            // fixed default labels.
            if (range > chartMaximumX - chartMinimumX - 50)
                InitializeAxis();
            else
            {
                CoordinateSystem.XAxis.ClearLabels();
                CoordinateSystem.XAxis.ClearGridLines();
                CoordinateSystem.XAxis.LabelFormat = "0";
                CoordinateSystem.XAxis.SetUnits(Resources.kHz, 1);
                CoordinateSystem.XAxis.UnitTextPosition = UnitTextPlacement.InsideCoordinate;
                CoordinateSystem.XAxis.Min = min;
                CoordinateSystem.XAxis.Max = max;
                CoordinateSystem.XAxis.Logarithmic = true;

                UpdateBackground();

                //gridLines are the same as the labels
                List<double> grid = new List<double>(labels);

                // Labels are in kHz with one decimal. For example, with min 1000 and step 500,
                // labels read 1, 1.5, 2 and so on, and grid lines sit at the same rounded
                // positions.
                for (int i = min; i <= max; i += granularity)
                {
                    int rounded = (int)(Math.Round(i / 1000f, 1) * 1000);
                    grid.Add(rounded);

                    // the label positions
                    CoordinateSystem.XAxis.AddCustomLabel(rounded, Math.Round(i / 1000f, 1).ToString());
                }
                CoordinateSystem.XAxis.AddGridLines(LineStyle.Continuous, grid.ToArray());
            }
            // The pass/refer icon is moved to the new top-right corner.
            passReferMarker.Position = new XYPoint(CoordinateSystem.XAxis.Max, CoordinateSystem.YAxis.Max);
            Chart.UpdateUi();
        }

        /// <summary>
        /// The Y axis stays fixed at the range set in InitializeAxis. Zoom requests for Y are
        /// ignored.
        /// </summary>
        protected override void UpdateYAxis(int min, int max) { }

        private void InitializeAxis()
        {
            // set up the default axis params
            CoordinateSystem.XAxis.ClearLabels();
            CoordinateSystem.XAxis.ClearGridLines();
            CoordinateSystem.XAxis.LabelFormat = "0";
            CoordinateSystem.XAxis.UnitTextPosition = UnitTextPlacement.InsideCoordinate;
            CoordinateSystem.XAxis.SetUnits(Resources.kHz, 1);
            CoordinateSystem.XAxis.Min = chartMinimumX;
            CoordinateSystem.XAxis.Max = chartMaximumX;
            CoordinateSystem.XAxis.Logarithmic = true;

            UpdateBackground();

            // the label positions
            CoordinateSystem.XAxis.AddCustomLabel(1000, "1");
            // Fixed labels at the given frequencies, shown in kHz because the units are set to
            // kHz.
            CoordinateSystem.XAxis.AddCustomLabel(2000, "2");
            CoordinateSystem.XAxis.AddCustomLabel(3000, "3");
            CoordinateSystem.XAxis.AddCustomLabel(4000, "4");
            CoordinateSystem.XAxis.AddCustomLabel(6000, "6");
            CoordinateSystem.XAxis.AddCustomLabel(8000, "8");
            CoordinateSystem.XAxis.AddCustomLabel(10000, "10");
            CoordinateSystem.XAxis.SetAutoGrid(chartMinimumX, chartMaximumX, chartMaximumX / 1000, LineStyle.Continuous);

            // The Y axis is always reset to -40 to 40 in dB SPL units, regardless of the chart
            // fields.
            DPChart.SetAxisParameters(CoordinateSystem.YAxis, -40, 40, 8, Resources.dBSPL, 8);

            // Resets the zoom level, so ZoomRestore and SetData leave the chart unzoomed.
            zoomLevel = 1;
        }

        public void SelectNextPoint()
        {
            if (Test != null && Test.IsRunning()) return;
            if (dpLines.Count == 0) return;

            foreach (var line in dpLines)
            {
                // Picks the line whose index follows the selected line's. At the last line nothing
                // matches and the selection stays. If no line is selected, IndexOf gives -1, so
                // the first line is picked.
                if (dpLines.IndexOf(SelectedLine) + 1 == dpLines.IndexOf(line))
                {
                    XYPoint selectedPoint = new XYPoint(line.F2, line.DpLevel);
                    dpAboveMarker.Position = selectedPoint;
                    this.SelectedLine = line;
                    OnSelectedLineChanged(this, SelectedLine);
                    Chart.UpdateUi();
                    return;
                }
            }
        }

        public void SelectPreviousPoint()
        {
            if (Test != null && Test.IsRunning()) return;
            if (dpLines.Count == 0) return;

            foreach (var line in dpLines)
            {
                // Picks the line before the selected one. At the first line, or when no line is
                // selected (-1 - 1 = -2), nothing matches and nothing changes.
                if (dpLines.IndexOf(SelectedLine) - 1 == dpLines.IndexOf(line))
                {
                    XYPoint selectedPoint = new XYPoint(line.F2, line.DpLevel);
                    dpAboveMarker.Position = selectedPoint;
                    this.SelectedLine = line;
                    OnSelectedLineChanged(this, SelectedLine);
                    Chart.UpdateUi();
                    return;
                }
            }
        }
    }
}
