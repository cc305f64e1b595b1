/*
 * Draws the live response chart for one test line of the selected ear. It shows a bar at the DP
 * frequency and level, a black line through the incoming points, a gray noise-floor band, four
 * gray tolerance bands and two green bands for the current L1 and L2. New data arrives through
 * TestDataReady, either from the Data setter or from the base class. TestDataReady takes the x
 * range from F2 and DpFrequency scaled by scopeFactor, redraws the axes, then adds or refreshes
 * the noise floor, tolerances and current levels in that order. AddCurve must run before
 * UpdateCurrentCurve because it creates the bar and line curves. Test-logic noise events update L1
 * and L2 between data updates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.UI.DPTestUI.Properties;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;

namespace ZALNERO.DPOAE.UI.DPTestUI
{
    public class TestUIResponse : TestUI
    {
        /// <summary>
        /// Latest line taken from DataSet[0]. It stays null until the first accepted data arrives,
        /// and it anchors the Ctrl+digit scope changes. AddCurve and UpdateCurrentCurve read it
        /// without a null check.
        /// </summary>
        private ZALNERO.DPOAE.Data.DPTestData.DPTestLine dpLine;
        private BarCurve dpBar;
        /// <summary>
        /// Two green bands, index 0 for L1 and index 1 for L2. UpdateCurrentLevels creates them
        /// lazily, and Clear resets them to null.
        /// </summary>
        private FilledCurve[] currentLevels;
        /// <summary>
        /// Four gray bands: 0 and 1 sit above and below the F1 level, and 2 and 3 above and below
        /// the DP level at F2. A null array tells TestDataReady to add the bands instead of
        /// updating them.
        /// </summary>
        private FilledCurve[] tolerances;
        /// <summary>
        /// Created once in the constructor and kept across Clear, so only its data and colours
        /// change afterwards.
        /// </summary>
        private readonly FilledCurve noiseFloor;
        /// <summary>
        /// Sets the x range as DpFrequency/scopeFactor up to F2*scopeFactor. For example, F2=2000
        /// and DpFrequency=1300 at 1.2 give 1083 to 2400.
        /// </summary>
        private float scopeFactor;
        private TestSettings settings;
        /// <summary>
        /// Held in tenths, because UpdateCurrentLevels divides by 10. A value of 650 draws a band
        /// from 64.5 to 65.5.
        /// </summary>
        private int currentL1;
        private int currentL2;
        /// <summary>
        /// Set at the end of each TestDataReady. OnNoiseLevelChanged compares against it to
        /// throttle repaints.
        /// </summary>
        private DateTime lastUpdatedTime;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override TestData Data
        {
            get { return data; }
            set
            {
                data = value;
                // Only forwards data that has content for this control's ear side. Other data is
                // stored without being drawn.
                if (data != null && data.HasData(EarSide))
                {
                    TestDataReady(data);
                }
            }
        }

        /// <summary>
        /// Defaults are 1000–3000 on x and -30–90 on y, with five zoom levels. The noise floor
        /// shares the control's CoordinateSystem, so later axis changes move it too.
        /// </summary>
        public TestUIResponse()
        {
            chartMinimumX = 1000;
            chartMaximumX = 3000;
            chartMinimumY = -30;
            chartMaximumY = 90;
            zoomLevels = 5;
            scopeFactor = 1.2f;

            noiseFloor = Chart.NewCurve<FilledCurve>();
            noiseFloor.CoordinateSystem = CoordinateSystem;

            InitializeAxis();
            dpLine = null;
        }

        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            // Ctrl+1, 2 or 3 picks a scope factor of 1.2, 2 or 3. Any other key leaves handled
            // false and changes nothing.
            if (e.Control)
            {
                bool handled = true;
                switch (e.KeyValue)
                {
                    case (int)Keys.D1:
                        scopeFactor = 1.2f;
                        break;
                    case (int)Keys.D2:
                        scopeFactor = 2f;
                        break;
                    case (int)Keys.D3:
                        scopeFactor = 3f;
                        break;
                    default:
                        handled = false;
                        break;
                }
                if (handled)
                {
                    // With no line yet, the new factor is only stored. It first takes effect on
                    // the next TestDataReady.
                    if (dpLine == null)
                        return;
                    // Resets to unzoomed so the full new range is shown instead of a zoom window.
                    zoomLevel = 1;
                    chartMaximumX = (int)(dpLine.F2 * scopeFactor);
                    chartMinimumX = (int)(dpLine.DpFrequency / scopeFactor);
                    UpdateXAxis(chartMinimumX, chartMaximumX);
                }
            }
        }

        protected override void TestDataReady(TestData testData)
        {
            // Ignores data for the other ear, data with no first entry, and probe-check data.
            if (testData.DataSet[0] == null || testData.EarSide != EarSide)
                return;

            if (testData is ProbeCheckData)
                return;

            settings = testData.Settings;
            // The previous F2 is kept so that an active zoom window can be rescaled to the new
            // line.
            var prevF2 = dpLine != null ? dpLine.F2 : 0;

            dpLine = (ZALNERO.DPOAE.Data.DPTestData.DPTestLine)testData.DataSet[0];

            chartMaximumX = (int)(dpLine.F2 * scopeFactor);
            chartMinimumX = (int)(dpLine.DpFrequency / scopeFactor);

            // When zoomed, the current window is scaled by the F2 ratio rather than reset. For
            // example, a 1800–2200 window with F2 going from 2000 to 4000 becomes 3600–4400.
            if (zoomLevel > 1 && prevF2 != 0)
            {
                // make zooming continuous
                int newMax = (int)(CoordinateSystem.XAxis.Max * (dpLine.F2 / prevF2));
                int newMin = (int)(CoordinateSystem.XAxis.Min * (dpLine.F2 / prevF2));
                UpdateXAxis(newMin, newMax);
            }
            else
            {
                UpdateXAxis(chartMinimumX, chartMaximumX);
            }

            base.UpdateBackground();

            // An empty Curves list is taken to mean the noise floor has not been added yet. Any
            // existing curve sends this call down the update path.
            if (Curves.Count != 0)
            {
                UpdateNoiseFloor(dpLine);
            }
            else
            {
                AddNoiseFloor(dpLine);
            }

            // AddTolerances leaves the array non-null even for unsupported test types, so every
            // later call goes through UpdateTolerances.
            if (tolerances != null)
            {
                UpdateTolerances(dpLine, testData.TestType);
            }
            else
            {
                AddTolerances(dpLine, testData.TestType);
            }

            // In simulation, levels are the line's L1 and L2 in tenths plus a random offset from
            // -5 to 4, since Next excludes its upper bound. An L1 of 65 gives 645–654.
            if (DpSettingsDefaultValues.IsSimulated)
            {
                var rand = new Random();
                currentL1 = (int)dpLine.L1 * 10 + rand.Next(-5, 5);
                currentL2 = (int)dpLine.L2 * 10 + rand.Next(-5, 5);
            }
            // Runs after the tolerances because it copies their x extents.
            UpdateCurrentLevels();

            lastUpdatedTime = DateTime.Now;
            base.TestDataReady(testData);
        }

        public override void UpdateCurrentCurve(List<XYPoint> points)
        {
            // Relies on AddCurve having created dpBar. The bar is reset to a single point at the
            // current DP frequency and level.
            dpBar.DataList.Clear();
            dpBar.DataList.Add(new XYPoint(dpLine.DpFrequency, dpLine.DpLevel));
            Curve.DataList = points;
            base.UpdateCurrentCurve(points);
        }

        /// <summary>
        /// Each band fills between DataList and DataList2. The outline is transparent and the fill
        /// is gray at alpha 100.
        /// </summary>
        public void AddTolerances(DPTestLine line, TestType testType)
        {
            int tolerance, levelFTol, levelDPTol;

            tolerances = new FilledCurve[4] {
                                                Chart.NewCurve<FilledCurve>(),
                                                Chart.NewCurve<FilledCurve>(),
                                                Chart.NewCurve<FilledCurve>(),
                                                Chart.NewCurve<FilledCurve>()
                                            };
            tolerances[0].CoordinateSystem = tolerances[1].CoordinateSystem = tolerances[2].CoordinateSystem = tolerances[3].CoordinateSystem = CoordinateSystem;
            tolerances[0].Color = tolerances[1].Color = tolerances[2].Color = tolerances[3].Color = Color.Transparent;
            tolerances[0].Color2 = tolerances[1].Color2 = tolerances[2].Color2 = tolerances[3].Color2 = Color.FromArgb(100, Color.Gray);

            // For other test types the four curves are created but never put on the chart.
            switch (testType)
            {
                default:
                    return;
                case TestType.DPGram:
                    tolerance = settings.CommonSettings.Tolerance;
                    levelFTol = settings.CommonSettings.Level.Value;
                    levelDPTol = settings.CommonSettings.Level.Value - settings.CommonSettings.LevelRelation;
                    break;
                case TestType.DPIO:
                    tolerance = settings.CommonSettings.Tolerance;
                    // DPIO picks the stimulus level whose Guid matches the line. DPGram uses the
                    // single configured Level.
                    var level = settings.CommonSettings.Levels.Find(l => l.Guid == line.LevelGuid);
                    levelFTol = level.Value;
                    levelDPTol = level.Value - settings.CommonSettings.LevelRelation;
                    break;
            }

            // Each band spans from ±tolerance out to ±(tolerance+20). With tolerance 3 and level
            // 65, the bands run 68–88 and 42–62.
            int width = tolerance + 20;

            // The F1 band covers ±3% of F1. The F2 band is centred on F2 with the same half-width,
            // F1*0.03. With F1=1000 and F2=1200, that gives 970–1030 and 1170–1230.
            double toleranceL1XLo = line.F1 * 0.97, toleranceL1XHi = line.F1 * 1.03;
            double toleranceL2XLo = line.F2 + line.F1 * 0.03, toleranceL2XHi = line.F2 - line.F1 * 0.03;

            //f1 tolerance
            tolerances[0].DataList2 = new[] { new XYPoint(toleranceL1XLo, levelFTol + tolerance), new XYPoint(toleranceL1XHi, levelFTol + tolerance) };
            tolerances[0].DataList = new[] { new XYPoint(toleranceL1XLo, levelFTol + width), new XYPoint(toleranceL1XHi, levelFTol + width) };

            tolerances[1].DataList2 = new[] { new XYPoint(toleranceL1XLo, levelFTol - tolerance), new XYPoint(toleranceL1XHi, levelFTol - tolerance) };
            tolerances[1].DataList = new[] { new XYPoint(toleranceL1XLo, levelFTol - width), new XYPoint(toleranceL1XHi, levelFTol - width) };

            //f2 tolerance
            tolerances[2].DataList2 = new[] { new XYPoint(toleranceL2XHi, levelDPTol + tolerance), new XYPoint(toleranceL2XLo, levelDPTol + tolerance) };
            tolerances[2].DataList = new[] { new XYPoint(toleranceL2XHi, levelDPTol + width), new XYPoint(toleranceL2XLo, levelDPTol + width) };

            tolerances[3].DataList2 = new[] { new XYPoint(toleranceL2XHi, levelDPTol - tolerance), new XYPoint(toleranceL2XLo, levelDPTol - tolerance) };
            tolerances[3].DataList = new[] { new XYPoint(toleranceL2XHi, levelDPTol - width), new XYPoint(toleranceL2XLo, levelDPTol - width) };

            // Each band goes onto the chart and into the Curves list kept by the base class.
            Chart.AddCurve(tolerances[0]);
            Curves.Add(tolerances[0]);
            Chart.AddCurve(tolerances[1]);
            Curves.Add(tolerances[1]);
            Chart.AddCurve(tolerances[2]);
            Curves.Add(tolerances[2]);
            Chart.AddCurve(tolerances[3]);
            Curves.Add(tolerances[3]);
        }

        /// <summary>
        /// Uses the same geometry as AddTolerances but rewrites the existing four curves in place,
        /// so the array must already hold four entries. Unsupported test types leave the bands
        /// unchanged.
        /// </summary>
        public void UpdateTolerances(DPTestLine line, TestType testType)
        {
            int tolerance, levelFTol, levelDPTol;
            switch (testType)
            {
                default:
                    return;
                case TestType.DPGram:
                    tolerance = settings.CommonSettings.Tolerance;
                    levelFTol = settings.CommonSettings.Level.Value;
                    levelDPTol = settings.CommonSettings.Level.Value - settings.CommonSettings.LevelRelation;
                    break;
                case TestType.DPIO:
                    tolerance = settings.CommonSettings.Tolerance;
                    var level = settings.CommonSettings.Levels.Find(l => l.Guid == line.LevelGuid);
                    levelFTol = level.Value;
                    levelDPTol = level.Value - settings.CommonSettings.LevelRelation;
                    break;
            }

            int width = tolerance + 20;
            double toleranceL1XLo = line.F1 * 0.97, toleranceL1XHi = line.F1 * 1.03;
            double toleranceL2XLo = line.F2 + line.F1 * 0.03, toleranceL2XHi = line.F2 - line.F1 * 0.03;

            //f1 tolerance
            tolerances[0].DataList2 = new[] { new XYPoint(toleranceL1XLo, levelFTol + tolerance), new XYPoint(toleranceL1XHi, levelFTol + tolerance) };
            tolerances[0].DataList = new[] { new XYPoint(toleranceL1XLo, levelFTol + width), new XYPoint(toleranceL1XHi, levelFTol + width) };

            tolerances[1].DataList2 = new[] { new XYPoint(toleranceL1XLo, levelFTol - tolerance), new XYPoint(toleranceL1XHi, levelFTol - tolerance) };
            tolerances[1].DataList = new[] { new XYPoint(toleranceL1XLo, levelFTol - width), new XYPoint(toleranceL1XHi, levelFTol - width) };

            //f2 tolerance
            tolerances[2].DataList2 = new[] { new XYPoint(toleranceL2XHi, levelDPTol + tolerance), new XYPoint(toleranceL2XLo, levelDPTol + tolerance) };
            tolerances[2].DataList = new[] { new XYPoint(toleranceL2XHi, levelDPTol + width), new XYPoint(toleranceL2XLo, levelDPTol + width) };

            tolerances[3].DataList2 = new[] { new XYPoint(toleranceL2XHi, levelDPTol - tolerance), new XYPoint(toleranceL2XLo, levelDPTol - tolerance) };
            tolerances[3].DataList = new[] { new XYPoint(toleranceL2XHi, levelDPTol - width), new XYPoint(toleranceL2XLo, levelDPTol - width) };
        }

        /// <summary>
        /// Fills from the y-axis minimum up to the line's noise level across the current x extent.
        /// Because the extents are read at call time, TestDataReady calls this after updating the x
        /// axis. It starts hidden, matching zoom level 1.
        /// </summary>
        protected void AddNoiseFloor(DPTestLine line)
        {
            var noise = line.Noise;
            var yMin = noiseFloor.CoordinateSystem.YAxis.Min;
            var xMax = noiseFloor.CoordinateSystem.XAxis.Max;
            var xMin = noiseFloor.CoordinateSystem.XAxis.Min;
            var upperBound = new XYPoint[] { new XYPoint(xMin, noise), new XYPoint(xMax, noise) };
            var lowerBound = new XYPoint[] { new XYPoint(xMin, yMin), new XYPoint(xMax, yMin) };

            noiseFloor.Color2 = Color.FromArgb(100, Color.Gray);
            noiseFloor.Color = Color.FromArgb(30, Color.Gray);
            noiseFloor.Hidden = true;
            noiseFloor.DataList2 = upperBound;
            noiseFloor.DataList = lowerBound;
            Chart.AddCurve(noiseFloor);
            Curves.Add(noiseFloor);
        }

        /// <summary>
        /// Recomputes the band for the current axes and noise, then reapplies the zoom-based
        /// visibility and alpha.
        /// </summary>
        protected void UpdateNoiseFloor(DPTestLine line)
        {
            var noise = line.Noise;
            var yMin = noiseFloor.CoordinateSystem.YAxis.Min;
            var xMax = noiseFloor.CoordinateSystem.XAxis.Max;
            var xMin = noiseFloor.CoordinateSystem.XAxis.Min;
            var upperBound = new XYPoint[] { new XYPoint(xMin, noise), new XYPoint(xMax, noise) };
            var lowerBound = new XYPoint[] { new XYPoint(xMin, yMin), new XYPoint(xMax, yMin) };

            noiseFloor.DataList2 = upperBound;
            noiseFloor.DataList = lowerBound;
            SetNoiseFloorTransparency();
        }

        /// <summary>
        /// Adds the DP bar (width 3, ear colour) and the black measurement line. It needs dpLine to
        /// be set already.
        /// </summary>
        public override void AddCurve(List<XYPoint> points)
        {
            dpBar = Chart.NewCurve<BarCurve>();
            dpBar.Color = GetCurveColor(EarSide);
            dpBar.CoordinateSystem = CoordinateSystem;
            dpBar.DataList = new List<XYPoint> { new XYPoint(dpLine.DpFrequency, dpLine.DpLevel) };
            dpBar.BarWidth = 3;
            Chart.AddCurve(dpBar);
            Curves.Add(dpBar);

            Curve = Chart.NewCurve<LineCurve>();
            Curve.Color = Color.Black;
            Curve.CoordinateSystem = CoordinateSystem;
            Curve.DataList = points;
            Chart.AddCurve(Curve);
            Curves.Add(Curve);

            base.AddCurve(points);
        }

        private void UpdateCurrentLevels()
        {
            // The green bands hide whenever no test is attached or the test is not running.
            var hideLevels = Test == null || !Test.IsRunning();

            if (currentLevels == null || currentLevels.Length == 0)
            {
                currentLevels = new[] { Chart.NewCurve<FilledCurve>(), Chart.NewCurve<FilledCurve>() };
                currentLevels[0].CoordinateSystem = currentLevels[1].CoordinateSystem = CoordinateSystem;
                currentLevels[0].Color = currentLevels[0].Color2 = Color.Green;
                currentLevels[1].Color = currentLevels[1].Color2 = Color.Green;
                Chart.AddCurve(currentLevels[0]);
                Curves.Add(currentLevels[0]);
                Chart.AddCurve(currentLevels[1]);
                Curves.Add(currentLevels[1]);
            }
            currentLevels[0].HideLine = hideLevels;
            currentLevels[1].HideLine = hideLevels;

            // Returns until the tolerance bands have points. The green bands reuse their x extents
            // so the bands overlay the gray ones.
            if (tolerances == null || tolerances.Length < 2 || tolerances[0].DataList == null || tolerances[0].DataList.Count == 0)
                return;

            double toleranceL1StartX = tolerances[0].DataList[0].X;
            double toleranceL1EndX = tolerances[0].DataList[1].X;
            double toleranceL2StartX = tolerances[2].DataList[0].X;
            double toleranceL2EndX = tolerances[2].DataList[1].X;
            currentLevels[0].DataList = new[] { new XYPoint(toleranceL1StartX, currentL1 / 10.0f - 0.5f), new XYPoint(toleranceL1EndX, currentL1 / 10.0f - 0.5f) };
            currentLevels[0].DataList2 = new[] { new XYPoint(toleranceL1StartX, currentL1 / 10.0f + 0.5f), new XYPoint(toleranceL1EndX, currentL1 / 10.0f + 0.5f) };

            currentLevels[1].DataList = new[] { new XYPoint(toleranceL2StartX, currentL2 / 10.0f - 0.5f), new XYPoint(toleranceL2EndX, currentL2 / 10.0f - 0.5f) };
            currentLevels[1].DataList2 = new[] { new XYPoint(toleranceL2StartX, currentL2 / 10.0f + 0.5f), new XYPoint(toleranceL2EndX, currentL2 / 10.0f + 0.5f) };
        }

        public override void SetTest(IDpTest testLogic)
        {
            // Only DPGram and DPIO tests reach the base class. The noise event subscription and
            // the axis reset to defaults happen for any test.
            if (testLogic.TestType == TestType.DPGram || testLogic.TestType == TestType.DPIO)
                base.SetTest(testLogic);

            testLogic.NoiseLevelChanged += OnNoiseLevelChanged;

            zoomLevel = 1;
            chartMinimumX = 1000;
            chartMaximumX = 3000;
            chartMinimumY = -30;
            chartMaximumY = 90;
            InitializeAxis();
        }

        /// <summary>
        /// Only stores the levels. It repaints only when more than 800 ms have passed since the
        /// last TestDataReady, and since it never updates that time, every later event repaints
        /// until new data arrives.
        /// </summary>
        protected virtual void OnNoiseLevelChanged(int level, int l1, int l2)
        {
            currentL1 = l1;
            currentL2 = l2;
            if (DateTime.Now.Subtract(lastUpdatedTime).TotalMilliseconds > 800)
            {
                Chart.UpdateUi();
            }
        }

        /// <summary>
        /// Nulling these fields makes the next data take the add paths. The noise floor object
        /// itself is kept.
        /// </summary>
        public override void Clear()
        {
            dpBar = null;
            Curve = null;
            base.Clear();
            tolerances = null;
            currentLevels = null;
        }

        public override void ZoomRestore()
        {
            base.ZoomRestore();
            InitializeAxis();
            Chart.UpdateUi();
        }

        /// <summary>
        /// The step is about a third of the range, rounded down to a multiple of 100, with a
        /// minimum of 100. For 1083–2400 the step is 400, giving labels 1.1, 1.5, 1.9 and 2.3 kHz.
        /// </summary>
        protected override void UpdateXAxis(int min, int max)
        {
            int range = max - min;
            int step = range/3;
            step -= step%100;
            if (step < 100)
                step = 100;

            // A range nearly as wide as the default span falls back to InitializeAxis. Because
            // TestDataReady sets that span first, only zoomed or narrower windows reach the custom
            // labels.
            if (range > chartMaximumX - chartMinimumX - 50)
            {
                InitializeAxis();
            }
            else
            {
                // Clear the old labels and marks.
                CoordinateSystem.XAxis.ClearLabels();
                CoordinateSystem.XAxis.ClearGridLines();
                CoordinateSystem.XAxis.LabelFormat = "0";

                // Sets the units for the axis.
                CoordinateSystem.XAxis.SetUnits(Resources.kHz, 1);
                CoordinateSystem.XAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;

                // Set axis' extents
                CoordinateSystem.XAxis.Min = min;
                CoordinateSystem.XAxis.Max = max;
                CoordinateSystem.XAxis.Logarithmic = false;
                UpdateBackground();

                // Labels and grid lines.
                List<double> xGridItems = new List<double>(3);
                for (int item = min; item <= max; item += step)
                {
                    // Each label and grid line sits at the frequency rounded to 0.1 kHz, not at
                    // the raw step value.
                    int freq = (int)(Math.Round(item / 1000f, 1) * 1000);
                    xGridItems.Add(freq);
                    CoordinateSystem.XAxis.AddCustomLabel(freq, Math.Round(item / 1000f, 1).ToString());
                }
                CoordinateSystem.XAxis.AddGridLines(LineStyle.None, xGridItems.ToArray());
            }

            // Repaints in both branches.
            Chart.UpdateUi();
        }

        /// <summary>
        /// The step is a twelfth of the range, rounded down to a multiple of 10, with a minimum of
        /// 10. A range of 0–60 gets step 10 and labels from 0 to 60. The full -30–90 range (120
        /// &gt; 115) goes back to InitializeAxis.
        /// </summary>
        protected override void UpdateYAxis(int min, int max)
        {
            int range = max - min;
            int step = range/12;
            step -= step%10;
            if (step < 10)
                step = 10;

            if (range > chartMaximumY - chartMinimumY - 5)
            {
                InitializeAxis();
            }
            else
            {
                // Clear the old labels and marks.
                CoordinateSystem.YAxis.ClearLabels();
                CoordinateSystem.YAxis.ClearGridLines();
                CoordinateSystem.YAxis.LabelFormat = "0";

                // Sets the units for the axis.
                CoordinateSystem.YAxis.SetUnits(Resources.dBSPL, 1);
                CoordinateSystem.YAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;

                // Set axis' extents
                CoordinateSystem.YAxis.Min = min;
                CoordinateSystem.YAxis.Max = max;
                CoordinateSystem.YAxis.Logarithmic = false;
                UpdateBackground();

                // Labels and grid lines.
                List<double> yGridItems = new List<double>(12);
                for (int item = min; item <= max; item += step)
                {
                    int lvl = (int)(Math.Round(item / 10f, 1) * 10);
                    yGridItems.Add(lvl);
                    CoordinateSystem.YAxis.AddCustomLabel(lvl, lvl.ToString());
                }
                CoordinateSystem.YAxis.AddGridLines(LineStyle.None, yGridItems.ToArray());
            }

            // Refreshes the noise floor's visibility and alpha after every y change.
            SetNoiseFloorTransparency();
            Chart.UpdateUi();
        }

        /// <summary>
        /// Sets both axes from the stored chart limits. For 1000–3000, the step is 600 and the
        /// labels read 1, 1.6, 2.2 and 2.8 kHz. The loop stops before the maximum, so the maximum
        /// gets no label.
        /// </summary>
        private void InitializeAxis()
        {
            int range = chartMaximumX - chartMinimumX;
            int step = range/3;
            step -= step%100;
            if (step < 100)
                step = 100;

            // Clear the old labels and marks.
            CoordinateSystem.XAxis.ClearLabels();
            CoordinateSystem.XAxis.ClearGridLines();
            CoordinateSystem.XAxis.LabelFormat = "0";

            // Sets the units for the axis.
            CoordinateSystem.XAxis.SetUnits(Resources.kHz, 1);
            CoordinateSystem.XAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;

            // Set axis' extents
            CoordinateSystem.XAxis.Max = chartMaximumX;
            CoordinateSystem.XAxis.Min = chartMinimumX;
            for (int item = chartMinimumX; item < chartMaximumX; item += step)
            {
                CoordinateSystem.XAxis.AddCustomLabel(item, Math.Round(item / 1000f, 2).ToString());
            }

            DPChart.SetAxisParameters(CoordinateSystem.YAxis, chartMinimumY, chartMaximumY, 12, Resources.dBSPL, 12);

            UpdateBackground();
        }

        private void SetNoiseFloorTransparency()
        {
            // The band is hidden when unzoomed, and its alpha grows with zoomLevel/zoomLevels.
            // Level 3 of 5 gives a fill alpha of 60 and an outline alpha of 18, and level 5 gives
            // the 100 and 30 set by AddNoiseFloor.
            noiseFloor.Hidden = (zoomLevel == 1);
            noiseFloor.Color2 = Color.FromArgb((int)(zoomLevel * 1.0f / zoomLevels * 100), Color.Gray);
            noiseFloor.Color = Color.FromArgb((int)(zoomLevel * 1.0f / zoomLevels * 30), Color.Gray);
        }
    }
}
