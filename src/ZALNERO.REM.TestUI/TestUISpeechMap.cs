/*
 * Shows a SpeechMap test's measured and reference data as two line curves and keeps their display
 * mode, colours and labels in step. The measured curve stays on the chart that owns the base
 * curve, and the reference curve goes on chartRight. UpdateCurve smooths both data sets into the
 * smoothedData lists. ShowAsHL switches the curves between those lists and copies made by
 * ConvertSPLtoHL, which subtracts a per-frequency offset array. Two PercentileAnalysisOverlay
 * instances, a reference view on chartRight and a measurement view on the measured chart, get the
 * same HL settings. Until ShowAsHL supplies the offset array, every HL conversion gives an empty
 * list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ZenveNo.IaGraph;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.REM.TestData;
using ZALNERO.REM.SettingsData;
using ZenveNo.HitRemCommon;
using TestData = ZALNERO.REM.TestData.TestData;
using ZenveNo.HitRemCommon.PercentileAnalysis;
using ZenveNo.HitRemCommon.PercentileAnalysis.UI;

namespace ZALNERO.REM.TestUI
{
    /// <summary>
    /// Einstellungen für eine Kurve für den SpeechMap Test inkl. Graphen-Zeichnen
    /// </summary>
    class TestUISpeechMap : TestUI
    {
        /// <summary>
        /// Kurve zur Darstellung der Average-Min und Max-Kurve von Measured-Values
        /// </summary>
        protected ZenveNo.IaGraph.Curve averageMinMaxCurve;

        /// <summary>
        /// Kurve zur Darstellung der Average-Min und Max-Kurve der Reference-Values
        /// </summary>
        protected ZenveNo.IaGraph.Curve averageMinMaxRefCurve;

        /* Farben */
        Color colorAvgCurve0;
        /// <summary>
        /// Set only together with colorAvgCurve0, by InitializeAvgCustomColors, which fills all
        /// seven from the same gray-layer or ear-side choice.
        /// </summary>
        Color colorAvgCurve1;
        Color colorAvgCurve2;
        Color colorAvgCurve3;
        Color colorAvgCurve4;
        Color colorAvgCurve5;
        Color colorAvgCurve6;

        /* Graphen */
        private Chart chartRight;
        /// <summary>
        /// The chart that owns the measured curve, taken from curve.Parent in the constructor;
        /// BuildShadingFillCurve creates and adds its filled curves here, with no null check.
        /// </summary>
        private Chart chartLeft;
        /// <summary>
        /// Coordinate system passed to the constructor; the reference curve and the filled curves
        /// built for chartRight use it.
        /// </summary>
        private CoordinateSystem coordinate;

        /// <summary>
        /// boolsche Variable, die angibt, ob die Curve als HL bzw. SPL dargestellt werden soll.
        /// </summary>
        private bool showAsHL = false;

        /// <summary>
        /// Für die Umrechnung von SPL zu HL
        /// </summary>
        private double[] conversionSPLtoHL;

        /// <summary>
        /// Smoothed measured points, filled by SmoothData through a ref argument, so the list
        /// object may be replaced; in SPL mode the measured curve displays the list it was last
        /// given.
        /// </summary>
        List<XYPoint> smoothedDataMeas = new List<XYPoint>();
        List<XYPoint> smoothedDataRef = new List<XYPoint>();
        /// <summary>
        /// The average max and min lists become the upper and lower edges of averageMinMaxCurve;
        /// ShowAsHL(true) puts converted copies into DataList2 and DataList.
        /// </summary>
        List<XYPoint> smoothedDataAverageMax = new List<XYPoint>();
        List<XYPoint> smoothedDataAverageMin = new List<XYPoint>();
        List<XYPoint> smoothedDataAverageRefMax = new List<XYPoint>();
        List<XYPoint> smoothedDataAverageRefMin = new List<XYPoint>();

        /// <summary>
        /// A LineCurve created in the constructor, so it is never null afterwards; ClearCurve and
        /// the highlight and marker setters use it without a check.
        /// </summary>
        protected ZenveNo.IaGraph.Curve referenceCurve;
        /// <summary>
        /// Both overlays are built from the same PercentileAnalysisData and differ only in view
        /// type and in the chart and manager they attach to.
        /// </summary>
        private readonly PercentileAnalysisOverlay percentileAnalysisOverlayReference;
        private readonly PercentileAnalysisOverlay percentileAnalysisOverlayAided;

        /// <summary>
        /// Wird themporär zum Einfärben im Testmodul (Ref. Curve von Fitting) verwendet!
        /// </summary>
        private bool showSPL = true;

        /// <summary>
        /// Wird temporär zum Einfärben im Testmodul (Ref. Curve von Fitting) verwendet!
        /// </summary>
        private bool showGain = true;

        /// <summary>
        /// True, wenn die SPL-Werte für den Text verwendet werden sollen.
        /// </summary>
        private bool printSPL = true;

        /// <summary>
        /// True, wenn die Gain-Werte für den Text verwendet werden sollen.
        /// </summary>
        private bool printGain = true;

        /// <summary>
        /// die Anzahl der gezeichneten (maximal) Perzentile-Curves
        /// interaktiv: wird gerade hervorgehoben, dann 2 sonst 1
        /// druck: die Anzahl der Perzentile
        /// </summary>
        private int numberOfValidPercentiles = -1;

        /// <summary>
        /// Seven slots each, filled with new empty lists at the end of both constructors;
        /// UpdateCurve does not touch them.
        /// </summary>
        List<XYPoint>[] smoothedDataAverageMaxLists = new List<XYPoint>[7];
        List<XYPoint>[] smoothedDataAverageRefMaxLists = new List<XYPoint>[7];

        /// <summary>
        /// Die Linienbreite für eine als Fläche gezeichnete Kurve
        /// </summary>
        private float curveWidthWhenShaded = 2f;

        #region Constructor
        /// <summary>
        /// Create Test-specific control elements such as a graph and a curve and store all values in the proper place
        /// </summary>
        public TestUISpeechMap(ZALNERO.REM.TestData.TestData testdata, Curve Curve, Chart chartRight, CoordinateSystem coord, FilledCurveExtendedManager filledCurveExtendedManager1, FilledCurveExtendedManager filledCurveExtendedManager2)
            : base(testdata, Curve)
        {
            // The casts to SpeechMapTest here and below throw InvalidCastException for any other
            // TestData type.
            percentileAnalysisOverlayReference = new PercentileAnalysisOverlay(((SpeechMapTest)testdata).PercentileAnalysisData, PercentileAnalysisOverlay.ViewType.Reference);
            percentileAnalysisOverlayReference.SetupForPrint = true;
            percentileAnalysisOverlayReference.Attach(chartRight, coord, filledCurveExtendedManager1);
            // showAsHL is still false here, so both overlays start in SPL mode until ShowAsHL is
            // called.
            percentileAnalysisOverlayReference.ShowAsHL = showAsHL;

            // Uses the base-class field curve, which is read here only after the base constructor
            // has run, for the measured view's chart and coordinate system.
            percentileAnalysisOverlayAided = new PercentileAnalysisOverlay(((SpeechMapTest)testdata).PercentileAnalysisData, PercentileAnalysisOverlay.ViewType.Measurement);

            percentileAnalysisOverlayAided.SetupForPrint = true;
            percentileAnalysisOverlayAided.Attach(curve.Parent, curve.CoordinateSystem, filledCurveExtendedManager2);
            percentileAnalysisOverlayAided.ShowAsHL = showAsHL;

            this.chartRight = chartRight;
            this.chartLeft = curve.Parent;
            // The measured curve displays the smoothed list itself, so SmoothData output appears
            // without a copy while in SPL mode.
            curve.DataList = smoothedDataMeas;

            this.coordinate = coord;
            // With no right chart the reference curve is created from the measured chart but never
            // passed to AddCurve, so the code after this point can treat it like the normal case.
            if (chartRight != null)
            {
                referenceCurve = chartRight.NewCurve<LineCurve>();
                referenceCurve.CoordinateSystem = coordinate;
                referenceCurve.DataList = this.smoothedDataRef;
                chartRight.AddCurve(referenceCurve);
            }
            else
                referenceCurve = curve.Parent.NewCurve<LineCurve>();

            // The initial smoothing runs only when measured or reference data exists; the handle
            // string is set as marker text only in the measured-data case.
            if (testData.MeasurementData.Count > 0)
            {
                ((LineCurve)curve).CurveTextMarker.Text = testData.GetCurveHandleString();
                UpdateCurve();
            }
            else if (((SpeechMapTest)testData).ReferenceData.Count > 0)
                UpdateCurve();

            // Overlay tests are drawn gray; otherwise the stored integer is read as an ARGB value.
            // The reference curve always copies the measured curve's colour.
            if (testData.ColorAsOverlay)
                curve.Color = Color.Gray;
            else
                curve.Color = Color.FromArgb(testData.CurveColor);
            referenceCurve.Color = curve.Color;

            ((LineCurve)curve).CurveTextMarker.Font = new Font("Tahoma", 8f, FontStyle.Regular, GraphicsUnit.Pixel);
            ((LineCurve)curve).TextMarkerVisible = false;

            ((LineCurve)referenceCurve).CurveTextMarker.Font = new Font("Tahoma", 8f, FontStyle.Regular, GraphicsUnit.Pixel);
            ((LineCurve)referenceCurve).TextMarkerVisible = false;

            // The setter sets the marker texts, shows the markers only if the measured list has
            // points, and calls UpdateCurve again.
            CurveTextMarkerVisible = true;

            // These loops run after CurveTextMarkerVisible, which is safe because UpdateCurve
            // never reads these arrays.
            for (int i = 0; i < smoothedDataAverageMaxLists.Length; i++)
            {
                smoothedDataAverageMaxLists[i] = new List<XYPoint>();
            }
            for (int i = 0; i < smoothedDataAverageRefMaxLists.Length; i++)
            {
                smoothedDataAverageRefMaxLists[i] = new List<XYPoint>();
            }
        }
        #endregion

        #region PrintConstructor
        /// <summary>
        /// Erstellt neue TestUISpeechMap-Klasse für die Verwendung im Druckpreview
        /// </summary>
        /// <param name="testdata"></param>
        /// <param name="Curve"></param>
        /// <param name="chartRight"></param>
        /// <param name="coord"></param>
        /// <param name="printnumber"></param>
        public TestUISpeechMap(ZALNERO.REM.TestData.TestData testdata, Curve Curve, Chart chartRight, CoordinateSystem coord, int printnumber, FilledCurveExtendedManager filledCurveExtendedManager1, FilledCurveExtendedManager filledCurveExtendedManager2)
            : this(testdata, Curve, chartRight, coord, filledCurveExtendedManager1, filledCurveExtendedManager2)
        {
            // printNumber is set before the marker setup is repeated, so the
            // CurveTextMarkerVisible call below takes its printNumber branch and labels both
            // curves with the number.
            printNumber = printnumber;
            UpdateCurve();

            ((LineCurve)curve).CurveTextMarker.Font = new Font("Tahoma", 8f, FontStyle.Regular, GraphicsUnit.Pixel);
            ((LineCurve)curve).TextMarkerVisible = false;

            ((LineCurve)referenceCurve).CurveTextMarker.Font = new Font("Tahoma", 8f, FontStyle.Regular, GraphicsUnit.Pixel);
            ((LineCurve)referenceCurve).TextMarkerVisible = false;

            // The chained constructor already did this font, marker and list setup; running it
            // again after printNumber is known replaces the handle-string labels.
            CurveTextMarkerVisible = true;

            // Each slot is replaced again with a new empty list, dropping the lists the chained
            // constructor created.
            for (int i = 0; i < smoothedDataAverageMaxLists.Length; i++)
            {
                smoothedDataAverageMaxLists[i] = new List<XYPoint>();
            }
            for (int i = 0; i < smoothedDataAverageRefMaxLists.Length; i++)
            {
                smoothedDataAverageRefMaxLists[i] = new List<XYPoint>();
            }
        }
        #endregion

        #region ShowAsHL
        /// <summary>
        /// Rechnet die Kurven auf HL um
        /// </summary>
        /// <param name="enable"></param>
        public void ShowAsHL(bool enable, double[] conversionSPLtoHL)
        {
            // Stored first because ConvertSPLtoHL, the later UpdateCurve call and the BuildShading
            // methods all read this field.
            this.conversionSPLtoHL = conversionSPLtoHL;

            // Converted copies are made only on the change from SPL to HL. If HL is already on,
            // this block is skipped, but the UpdateCurve call at the end still reconverts the
            // measured and reference curves.
            if (showAsHL != enable && enable)
            {
                if (curve != null)
                    curve.DataList = ConvertSPLtoHL(this.smoothedDataMeas);
                if (referenceCurve != null)
                    referenceCurve.DataList = ConvertSPLtoHL(this.smoothedDataRef);
                if (averageMinMaxCurve != null)
                    averageMinMaxCurve.DataList = ConvertSPLtoHL(this.smoothedDataAverageMin);
                // The average curve's upper edge gets its own converted copy, separate from its
                // DataList.
                if (averageMinMaxCurve != null)
                    ((FilledCurve)averageMinMaxCurve).DataList2 = ConvertSPLtoHL(this.smoothedDataAverageMax);
            }
            else if (!enable)
            {
                // Turning HL off gives the curves back the smoothed lists themselves, not copies.
                if (curve != null)
                    curve.DataList = this.smoothedDataMeas;
                if (referenceCurve != null)
                    referenceCurve.DataList = this.smoothedDataRef;
                if (averageMinMaxCurve != null)
                    averageMinMaxCurve.DataList = this.smoothedDataAverageMin;
            }

            // The mode is set before UpdateCurve, so that call builds fresh HL copies from the
            // newly smoothed data when enable is true.
            this.showAsHL = enable;
            percentileAnalysisOverlayReference.ConversionSPLtoHL = conversionSPLtoHL;
            percentileAnalysisOverlayReference.ShowAsHL = enable;

            percentileAnalysisOverlayAided.ConversionSPLtoHL = conversionSPLtoHL;
            percentileAnalysisOverlayAided.ShowAsHL = enable;
            // For example, ShowAsHL(true, offsets) converts the curves, then UpdateCurve
            // re-smooths and converts again with the same offsets.
            UpdateCurve();
        }
        #endregion

        #region TextMarkersVisible
        /// <summary>
        /// Kann benutzt werden, um die Visibility der Text-Markers für den Gain/SPL-Curve anzupassen.
        /// </summary>
        /// <param name="spl"></param>
        /// <param name="gain"></param>
        public void TextMarkersVisible(bool spl, bool gain)
        {
            // Only the two flags are stored; no curve or marker is changed here.
            showSPL = spl;
            showGain = gain;
        }
        #endregion

        #region ReferenceCurve Property
        public Curve ReferenceCurve
        {
            get { return referenceCurve; }
        }
        #endregion

        #region ClearCurve
        /// <summary>
        /// Clears list contents in place; in SPL mode that empties smoothedDataMeas and
        /// smoothedDataRef, in HL mode only the converted copies.
        /// </summary>
        public override void ClearCurve()
        {
            curve.DataList.Clear();
            referenceCurve.DataList.Clear();
            // The average curves are only created by the BuildShading methods and may still be
            // null, so they are checked before both of their lists are cleared.
            if (averageMinMaxCurve != null)
            {
                ((FilledCurve)averageMinMaxCurve).DataList2.Clear();
                averageMinMaxCurve.DataList.Clear();
            }
            if (averageMinMaxRefCurve != null)
            {
                ((FilledCurve)averageMinMaxRefCurve).DataList2.Clear();
                averageMinMaxRefCurve.DataList.Clear();
            }

            // Overlays are cleared through their own ClearCurve after the curve lists.
            percentileAnalysisOverlayReference.ClearCurve();
            percentileAnalysisOverlayAided.ClearCurve();
        }
        #endregion

        /// <summary>
        /// Empty override: no curves are removed from either chart.
        /// </summary>
        public override void RemoveCurves()
        {
        }

        #region UpdateCurve
        /// <summary>
        /// Aktualisiert den Curve in TestUI.
        /// </summary>
        public override void UpdateCurve()
        {
            // lock(this) keeps concurrent UpdateCurve calls on the same instance from smoothing
            // and reassigning lists at the same time.
            lock (this)
            {
                // The empty catch drops any exception, for example an index error in
                // ConvertSPLtoHL, and leaves the curves in whatever state they had reached.
                try
                {
                    if (testData.ColorAsOverlay)
                        curve.Color = Color.Gray;
                    else
                        curve.Color = Color.FromArgb(testData.CurveColor);

                    // SmoothingIndex selects the smoothing applied to the measured data, and the
                    // same index is used for the reference data.
                    SmoothData(testData.SmoothingIndex, testData.MeasurementData, ref smoothedDataMeas);
                    // Without reference data smoothedDataRef keeps its earlier content, and the
                    // reference curve is not notified below.
                    if (((SpeechMapTest)testData).ReferenceData.Count > 0)
                        SmoothData(testData.SmoothingIndex, ((SpeechMapTest)testData).ReferenceData, ref smoothedDataRef);
                    // In HL mode both curves get new converted lists on every update; in SPL mode
                    // DataList is not reassigned here.
                    if (showAsHL)
                    {
                        curve.DataList = ConvertSPLtoHL(this.smoothedDataMeas);
                        referenceCurve.DataList = ConvertSPLtoHL(this.smoothedDataRef);
                    }

                    // Both curves follow the single HideCurve flag, so they are always hidden or
                    // shown together.
                    curve.Hidden = testData.HideCurve;
                    referenceCurve.Hidden = testData.HideCurve;
                    referenceCurve.Color = this.curve.Color;

                    // DataChanged tells the graph that the points changed after the lists were
                    // refilled or replaced.
                    curve.DataChanged();
                    if (((SpeechMapTest)testData).ReferenceData.Count > 0)
                        referenceCurve.DataChanged();
                }
                catch { }
            }
        }
        #endregion

        #region InitializeAvgCustomColors
        /// <summary>
        /// Initialisiert die individuellen Farben für die Linien zwischen average min and max-Curves im Testmodul
        /// </summary>
        /// <param name="asGrayLayer">true, wenn im Grey-Layer grau eingefärbt werden soll.</param>
        /// <param name="earSide"></param>
        private void InitializeAvgCustomColors(bool asGrayLayer, EarSide earSide)
        {
            // The gray layer uses blue for the first colour, red for the last and alternating
            // grays between them, then returns before the ear-side colours.
            if (asGrayLayer)
            {
                colorAvgCurve0 = Color.Blue;
                colorAvgCurve1 = Color.DarkGray;
                colorAvgCurve2 = Color.Gray;
                colorAvgCurve3 = Color.DarkGray;
                colorAvgCurve4 = Color.Gray;
                colorAvgCurve5 = Color.DarkGray;
                colorAvgCurve6 = Color.Red;
				return;
            }

            // Alpha 100 of 255 makes each colour partly transparent; the right ear gets named
            // colours, and any other EarSide value gets the RGB triples.
            colorAvgCurve0 = earSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right ? Color.FromArgb(100, Color.DarkOrange) : Color.FromArgb(100, Color.FromArgb(114, 0, 114));
            colorAvgCurve1 = earSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right ? Color.FromArgb(100, Color.Brown) : Color.FromArgb(100, Color.FromArgb(55, 62, 114));
            colorAvgCurve2 = earSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right ? Color.FromArgb(100, Color.LightSalmon) : Color.FromArgb(100, Color.FromArgb(112, 0, 200));
            colorAvgCurve3 = earSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right ? Color.FromArgb(100, Color.DarkRed) : Color.FromArgb(100, Color.FromArgb(114, 59, 114));
            colorAvgCurve4 = earSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right ? Color.FromArgb(100, Color.Red) : Color.FromArgb(100, Color.FromArgb(114, 93, 114));
            colorAvgCurve5 = earSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right ? Color.FromArgb(100, Color.LightPink) : Color.FromArgb(100, Color.FromArgb(255, 135, 255));
            colorAvgCurve6 = earSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right ? Color.FromArgb(100, Color.Black) : Color.FromArgb(100, Color.DarkKhaki);
        }
        #endregion

        #region BuildShadingFillRefCurve
        /// <summary>
        /// Creates the shared filled curve on chartRight only once: it does nothing if chartRight
        /// is null or the curve passed by ref already exists, so later calls do not update its data
        /// or colour.
        /// </summary>
        private void BuildShadingFillRefCurve(ref Curve theCurve, Color color, IList<XYPoint> dataList1, IList<XYPoint> dataList2)
        {
            if (chartRight != null)
            {
                if (theCurve == null)
                {
                    theCurve = chartRight.NewCurve<FilledCurve>();
                    theCurve.CoordinateSystem = coordinate;
                    theCurve.DataList = dataList1;

                    // In HL mode only the lower edge is converted, and dataList1 must actually be
                    // a List<XYPoint> or the cast throws; DataList2 keeps dataList2 as given.
                    if (showAsHL)
                        theCurve.DataList = ConvertSPLtoHL((List<XYPoint>)theCurve.DataList);

                    ((FilledCurve)theCurve).DataList2 = dataList2;
                    theCurve.Color = color;
                    ((FilledCurve)theCurve).Color2 = color;
                    ((FilledCurve)theCurve).HideLine = false;
                    // Added with AddCurve(1, ...), unlike the one-argument AddCurve used for the
                    // reference line.
                    chartRight.AddCurve(1, theCurve);
                }
            }
        }
        #endregion

        #region BuildShadingFillCurve
        /// <summary>
        /// Counterpart of BuildShadingFillRefCurve for the measured chart, using chartLeft and the
        /// measured curve's coordinate system instead of chartRight and coordinate.
        /// </summary>
        private void BuildShadingFillCurve(ref Curve theCurve, Color color, IList<XYPoint> dataList1, IList<XYPoint> dataList2)
        {
            if (theCurve == null)
            {
                theCurve = chartLeft.NewCurve<FilledCurve>();
                theCurve.CoordinateSystem = curve.CoordinateSystem;
                theCurve.DataList = dataList1;

                if (showAsHL)
                    ((FilledCurve)theCurve).DataList = ConvertSPLtoHL((List<XYPoint>)((FilledCurve)theCurve).DataList);

                ((FilledCurve)theCurve).DataList2 = dataList2;
                theCurve.Color = color;
                ((FilledCurve)theCurve).Color2 = color;
                ((FilledCurve)theCurve).HideLine = false;
                chartLeft.AddCurve(1, theCurve);
            }
        }
        #endregion

        #region NumbersOfValidCurves
        /// <summary>
        /// The array argument is ignored; the count comes from the SpeechMap settings, and the cast
        /// throws if Settings is any other type.
        /// </summary>
        private int NumbersOfValidCurves(IList<XYPoint>[] iList)
        {
            return ((TestSetupSpeechMap)testData.Settings).PercentileAnalysisSettings.Percentiles.Count;
        }
        #endregion

        /// <summary>
        /// Empty override: highlighting an additional curve changes nothing.
        /// </summary>
        public override void HighlightAdditionalCurve(ZenveNo.IaGraph.Curve curve, bool highlight)
        {
        }

        #region HighlightCurve Property
        /// <summary>
        /// Führt die Parameteränderung aus, die zur Hervorhebung der Kurve im Graph führt. Schreibt NICHT in TestData
        /// </summary>
        public override bool HighlightCurve
        {
            set
            {
                // Highlighting sets line width 3 and a framed, filled marker with 50-alpha orange;
                // Marked set here is what HighlightedCurve reads. Un-highlighting goes back to
                // width 1 and NoBox, and both curves use the measured curve's colour for text.
                if (value)
                {
                    ((LineCurve)curve).LineWidth = 3;
                    ((LineCurve)this.curve).CurveTextMarker.Marked = true;
                    ((LineCurve)this.curve).CurveTextMarker.FillColor = Color.FromArgb(50, Color.Orange);
                    ((LineCurve)this.curve).CurveTextMarker.TextBoxStyle = TextBoxStyle.Frame | TextBoxStyle.Fill;
                    ((LineCurve)this.curve).CurveTextMarker.TextColor = this.curve.Color;

                    ((LineCurve)referenceCurve).LineWidth = 3;
                    ((LineCurve)referenceCurve).CurveTextMarker.Marked = true;
                    ((LineCurve)referenceCurve).CurveTextMarker.FillColor = Color.FromArgb(50, Color.Orange);
                    ((LineCurve)referenceCurve).CurveTextMarker.TextBoxStyle = TextBoxStyle.Frame | TextBoxStyle.Fill;
                    ((LineCurve)referenceCurve).CurveTextMarker.TextColor = this.curve.Color;
                }
                else
                {
                    ((LineCurve)curve).LineWidth = 1;
                    ((LineCurve)curve).CurveTextMarker.Marked = false;
                    ((LineCurve)curve).CurveTextMarker.TextBoxStyle = TextBoxStyle.NoBox;
                    ((LineCurve)curve).CurveTextMarker.TextColor = this.curve.Color;

                    ((LineCurve)referenceCurve).LineWidth = 1;
                    ((LineCurve)referenceCurve).CurveTextMarker.Marked = false;
                    ((LineCurve)referenceCurve).CurveTextMarker.TextBoxStyle = TextBoxStyle.NoBox;
                    ((LineCurve)referenceCurve).CurveTextMarker.TextColor = this.curve.Color;
                }
            }
        }
        #endregion

        #region GetAdditionalCurves
        /// <summary>
        /// Gibt alle zu TestUI gehörigen, aber nicht im Array von vom Typ Curve sind.
        /// </summary>
        /// <returns>Array mit allen zu TestUI gehörige Curves von Typ Curve.</returns>
        public override Curve[] GetAdditionalCurves()
        {
            // Entries can be null, because the two average curves exist only after the
            // BuildShading methods have run.
            return new Curve[] { this.averageMinMaxCurve, this.referenceCurve, this.averageMinMaxRefCurve };
        }
        #endregion

        #region CurveTextMarkerVisible Property
        /// <summary>
        /// Gibt Sichtbarkeit des TextMarkers an oder schaltet diesen aus/ein
        /// </summary>
        public override bool CurveTextMarkerVisible
        {
            // Reports only the measured curve's marker; the setter below always gives the
            // reference marker the same state.
            get { return ((LineCurve)curve).TextMarkerVisible; }
            set
            {
                ((LineCurve)curve).CurveTextMarker.Text = testData.GetCurveHandleString();
                ((LineCurve)referenceCurve).CurveTextMarker.Text = testData.GetCurveHandleString();

                // A print number, when set, replaces the handle string on both markers.
                if (printNumber != int.MinValue)
                {
                    ((LineCurve)curve).CurveTextMarker.Text = printNumber.ToString();
                    ((LineCurve)referenceCurve).CurveTextMarker.Text = printNumber.ToString();
                }


                // An empty measured list forces both markers hidden even when value is true, so
                // the reference marker's visibility depends on measured data.
                if (curve.DataList.Count > 0)
                    ((LineCurve)curve).TextMarkerVisible = ((LineCurve)referenceCurve).TextMarkerVisible = value;
                else
                    ((LineCurve)curve).TextMarkerVisible = ((LineCurve)referenceCurve).TextMarkerVisible = false;

                ((LineCurve)curve).CurveTextMarker.TextBoxStyle = default(TextBoxStyle);
                ((LineCurve)referenceCurve).CurveTextMarker.TextBoxStyle = default(TextBoxStyle);
                // Every write to this property re-smooths the data through UpdateCurve.
                UpdateCurve();
            }
        }
        #endregion

        #region HighlightedCurve
        /// <summary>
        /// Gibt den aktuell hervorgehobenen Curve zurück, wenn einer hervorgehoben wurde oder null
        /// </summary>
        public override Curve HighlightedCurve
        {
            get
            {
                // Reports a highlight by the marker's Marked flag, which the HighlightCurve setter
                // sets to true.
                if (((LineCurve)curve).CurveTextMarker.Marked)
                    return curve;
                else
                    return null;
            }
        }
        #endregion

        #region MakeCurveLabelsMovable
        /// <summary>
        /// Bewegbarkeit der Curve-Labels
        /// </summary>
        /// <param name="action">Bewegbar wenn true, nicht bewegbar wenn false</param>
        public override void MakeCurveLabelsMovable(bool action)
        {
            // The base call runs first; the rest of this method handles only the reference curve's
            // label.
            base.MakeCurveLabelsMovable(action);

            SpeechMapTest speechMapTestData = (SpeechMapTest)this.TestData;

            // Returns after the base call, doing nothing more, if there is no reference curve.
            if (referenceCurve == null) return;

            // A coordinate above zero on either axis counts as a saved label position; (0,0) or
            // negative values mean none was saved.
            if (speechMapTestData.LabelReferenceCoordinates.X > 0 || speechMapTestData.LabelReferenceCoordinates.Y > 0)
            {
                // With a saved position, automatic placement is switched off while labels are
                // movable and the marker is put at the saved point.
                if (referenceCurve.GetType() == typeof(LineCurve))
                {
                    ((LineCurve)referenceCurve).CurveTextMarker.AutoMarkerPosition = !action;
                    ((LineCurve)referenceCurve).CurveTextMarker.AutoMarkerStartPosition = !action;
                    ((LineCurve)referenceCurve).CurveTextMarker.Position = new XYPoint(speechMapTestData.LabelReferenceCoordinates.X, speechMapTestData.LabelReferenceCoordinates.Y);
                    ((LineCurve)referenceCurve).CurveTextMarker.XPositionMoveable = action;
                    ((LineCurve)referenceCurve).CurveTextMarker.YPositionMoveable = action;
                    return;
                }
                else if (curve.GetType() == typeof(BarCurve))
                {
                    ((BarCurve)referenceCurve).CurveTextMarker.AutoMarkerPosition = !action;
                    ((BarCurve)referenceCurve).CurveTextMarker.AutoMarkerStartPosition = !action;
                    ((BarCurve)referenceCurve).CurveTextMarker.Position = new XYPoint(speechMapTestData.LabelReferenceCoordinates.X, speechMapTestData.LabelReferenceCoordinates.Y);
                    ((BarCurve)referenceCurve).CurveTextMarker.XPositionMoveable = action;
                    ((BarCurve)referenceCurve).CurveTextMarker.YPositionMoveable = action;
                    return;
                }
            }
            else
            {
                // With no saved position only movability is toggled, and the type test here looks
                // at the measured curve.
                if (curve.GetType() == typeof(LineCurve))
                {
                    ((LineCurve)referenceCurve).CurveTextMarker.XPositionMoveable = action;
                    ((LineCurve)referenceCurve).CurveTextMarker.YPositionMoveable = action;
                }
                else if (curve.GetType() == typeof(BarCurve))
                {
                    ((BarCurve)referenceCurve).CurveTextMarker.XPositionMoveable = action;
                    ((BarCurve)referenceCurve).CurveTextMarker.YPositionMoveable = action;
                }
            }
        }
        #endregion

        #region ConvertSPLtoHL
        /// <summary>
        /// Returns a new list and never changes the input. Only points strictly between the first
        /// and last AudFrequencyValues entries are kept, and each Y has the offset at index (int)X
        /// subtracted: X=1000.7, Y=65 gives 65 - conversionSPLtoHL[1000]. A null array gives an
        /// empty list.
        /// </summary>
        private List<XYPoint> ConvertSPLtoHL(List<XYPoint> list)
        {
            IList<XYPoint> listHL = new List<XYPoint>();


            //normale Kurven
            if (conversionSPLtoHL != null)
            {
                double firstFrequncy = VisibleSpeechConstants.AudFrequencyValues[0];
                double lastFrequency = VisibleSpeechConstants.AudFrequencyValues[VisibleSpeechConstants.AudFrequencyValues.Length - 1];
                foreach (XYPoint p in list)
                    if (p.X > firstFrequncy && p.X < lastFrequency)
                        listHL.Add(new XYPoint(p.X, p.Y - conversionSPLtoHL[(int)p.X]));
            }
            // The cast back succeeds because listHL was created as a List<XYPoint>.
            return (List<XYPoint>)listHL;
        }

        #endregion
    }
}
