/*
 * Prints an audiogram page element built from the tone data in each session's
 * HughsonWestlakeDataSet. The chart has a logarithmic kHz x axis and a dB HL y axis, and it can
 * add a speech banana, overlays, right and left masking tables, and PTA and CPT-AMA index text.
 * The sessions constructor and the PrintSettings and PrintType setters fill TestDataListX and the
 * index fields through PopulateTestData, then rebuild the axes with InitializeCoordinates and
 * refresh the tables with UpdateMaskingTables. Print later calls InitializeGraph and then one of
 * two render paths. The chart, coordinateSystem, curve fields and TestDataListX are shared, so
 * InitializeCoordinates must run before InitializeGraph and before any rendering, because both
 * read the coordinate system it creates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using ZALNERO.AUD.AUDCommon;
using ZALNERO.AUD.AUDData;
using ZALNERO.AUD.AUDUIControls;
using ZALNERO.AUD.AUDUIControls.Components;
using ZALNERO.AUD.SettingsData;
using ZALNERO.AUD.TestUI;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using Resource = ZALNERO.AUD.AUDCommon.Resource;
using Label = ZenveNo.UI.Label;
using AudUIControls = ZALNERO.AUD.AUDUIControls;
using Enums = ZALNERO.AUD.AUDCommon.Enums;
using AUDTestType = ZALNERO.AUD.AUDCommon.Enums.AUDTestType;
using CursorMode = ZALNERO.AUD.AUDCommon.Enums.CursorMode;
using Masking = ZALNERO.AUD.AUDCommon.Enums.Masking;
using FrequencyViewState = ZALNERO.AUD.AUDCommon.Enums.FrequencyViewState;
using System.Diagnostics;
using ZenveNo.DatabaseInterface;

#pragma warning disable 1591

namespace ZALNERO.AUD.AUDTestUIPrint
{
    public class PrintUIHWAudiogram : PrintElementBase, IPrintable, IDisposable
    {
        /// <summary>
        /// Names of the four page element types registered in the constructor; the PrintType setter
        /// switches on three of them to run an action.
        /// </summary>
        private const string border = "Border";
        private const string defaultType = "default";
        private const string printElementName = "HWAudiogram";
        private const string rotateText = "Rotate";
        private const string selectTypes = "SelectType";

        /// <summary>
        /// Replaced on every InitializeCoordinates call, and the previous instance is detached
        /// first so overlays do not pile up on the chart.
        /// </summary>
        private AudUIControls.ToneOverlays overlays;
        private AUDChart chart;
        /// <summary>
        /// Rebuilt from TestDataListX by PopulateTestUI on every real print, after ClearAll is
        /// called on the old entries.
        /// </summary>
        internal List<ToneUILogic> toneUILogicList = new List<ToneUILogic>();
        internal List<WeberUILogic> weberUILogicList = new List<WeberUILogic>();
        /// <summary>
        /// Each InitializeCoordinates call swaps in a fresh coordinate system from the chart, and
        /// the white fill, banana and tone curves are bound to it.
        /// </summary>
        private CoordinateSystem coordinateSystem;
        /// <summary>
        /// White filled area spanning the whole plot, recreated by InitializeGraph on each print
        /// and added with -5 as its first AddCurve argument.
        /// </summary>
        private FilledCurve curveShading;
        /// <summary>
        /// Set by GetFrequencies in InitializeCoordinates; holds the x axis label and grid
        /// positions, while minFrequency and maxFrequency take its ends.
        /// </summary>
        protected double[] frequenciesDisplay;
        protected double[] frequenciesValidForTest;
        protected double maxFrequency;
        protected double minFrequency;
        private ToneMaskingTable toneMaskingTableRight;
        private ToneMaskingTable toneMaskingTableLeft;
        private Label toneMaskingTableRightHeaderLabel;
        private Label toneMaskingTableLeftHeaderLabel;
        /// <summary>
        /// double.MinValue marks "no value"; PopulatePTA and PopulateCPTAMA then print a dash
        /// instead of a number.
        /// </summary>
        protected double numLeftPTA = double.MinValue;
        protected double numRightPTA = double.MinValue;
        protected double numLeftCPTAMA = double.MinValue;
        protected double numRightCPTAMA = double.MinValue;

        /// <summary>
        /// Builds the controls, registers the element types and defaults to pure tone tests; no
        /// session data is loaded here.
        /// </summary>
        public PrintUIHWAudiogram()
        {
            InitializeComponent();
            PrintName = printElementName;
            PrintDisplayName = Properties.Resources.HW + " " + Properties.Resources.Audiogram;

            // Only the first type is built with true as its third argument; the other three are
            // the menu actions that the PrintType setter handles.
            SetPrintTypes = new PageElementTypeCollection(new[]
                                                           {
                                                               new PageElementType(defaultType, PrintDisplayName, true),
                                                               new PageElementType(selectTypes, Properties.Resources.SelectType, false),
                                                               new PageElementType(border, Properties.Resources.ToggleBorder, false),
                                                               new PageElementType(rotateText, Properties.Resources.Rotate, false),
                                                           });
            // Assigns through base, so the override setter below is not run for this initial
            // value.
            base.PrintType = GetPrintTypes[0];
            ElementSettings.TestTypes = AUDTestType.Pure;

            // Runs once with whatever sessions the base holds at this point; the sessions
            // constructor calls it again after loading its data.
            UpdateMaskingTables();
        }

        /// <summary>
        /// Loads the given sessions, builds the axes, then copies the index display flags from the
        /// protocol to the chart when both are present.
        /// </summary>
        public PrintUIHWAudiogram(IEnumerable<ISession> currentSessions)
            : this()
        {
            PopulateSessions(currentSessions);
            InitializeCoordinates();

            if (audProtocol != null && chart != null)
            {
                chart.ShowCPTAMA = audProtocol.ToneSettings.ShowCPTAMAindexOnAudiogram;
                chart.ShowFletcher = audProtocol.ToneSettings.ShowFletcherIndexOnAudiogram;
            }

            // Runs again now that sessions are loaded, so the tables can take their tone data from
            // the first session.
            UpdateMaskingTables();
        }

        /// <summary>
        /// Creates the chart and both masking tables with fixed print settings, using chained
        /// assignments to give both tables the same values. The header labels are created here;
        /// UpdatePositionsAndSizes sets their text and position and RenderHeaderLabels draws them.
        /// </summary>
        private void InitializeComponent()
        {
            this.chart = new AUDChart();
            this.toneMaskingTableRight = new ToneMaskingTable();
            this.toneMaskingTableLeft = new ToneMaskingTable();
            this.SuspendLayout();
            // 
            // chart
            // 
            this.chart.BackColor = Color.White;
            this.chart.ColorHearingLossIndexes = Color.Black;
            this.chart.CursorMode = CursorMode.Undefined;
            this.chart.CurveKHz = null;
            this.chart.CurveShading = null;
            this.chart.CurvesInFront = false;
            this.chart.CurveTopRight = null;
            this.chart.CurveZerodB = null;
            this.chart.Dock = DockStyle.None;
            this.chart.Location = new Point(3, 3);
            this.chart.LockMarkerToMouse = null;
            this.chart.Name = "chart";
            this.chart.ShowCoordinateSystems = true;
            this.chart.ShowCPTAMA = false;
            this.chart.ShowFletcher = false;
            this.chart.Size = new Size(489, 323);
            this.chart.TabIndex = 0;
            this.chart.TitleTextFont = new Font("Microsoft Sans Serif", 11F, ((FontStyle)((FontStyle.Bold))));
            this.chart.TitleText = Resource.textPrint_ChartTitle;
            this.chart.TitleTextColor = Color.Black;
            this.chart.AutoSize = true;

            this.toneMaskingTableRight.Anchor = this.toneMaskingTableLeft.Anchor = AnchorStyles.None;
            this.toneMaskingTableRight.Dock = this.toneMaskingTableLeft.Dock = DockStyle.Bottom;
            this.toneMaskingTableRight.AutoSizeMode = this.toneMaskingTableLeft.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.toneMaskingTableRight.Location = new Point(70, 332);
            this.toneMaskingTableLeft.Location = new Point(70, 332);
            this.toneMaskingTableRight.Name = "toneMaskingTableRight";
            this.toneMaskingTableLeft.Name = "toneMaskingTableLeft";
            this.toneMaskingTableRight.Size = new Size(354, 119);
            this.toneMaskingTableLeft.Size = new Size(354, 119);
            this.toneMaskingTableRight.TabIndex = this.toneMaskingTableLeft.TabIndex = 1;
            this.toneMaskingTableRight.SetupForPrint = this.toneMaskingTableLeft.SetupForPrint = true;
            // 
            // PrintUIHWAudiogram
            // 
            this.Name = "PrintUIHWAudiogram";
            this.Size = new Size(495, 454);
            this.toneMaskingTableRightHeaderLabel = new Label { Name = "toneMaskingTableRightHeaderLabel" };
            this.toneMaskingTableLeftHeaderLabel = new Label { Name = "toneMaskingTableLeftHeaderLabel" };
            this.toneMaskingTableRightHeaderLabel.AutoSize = this.toneMaskingTableLeftHeaderLabel.AutoSize = true;
            this.toneMaskingTableRightHeaderLabel.Font = this.toneMaskingTableLeftHeaderLabel.Font = new Font("Microsoft Sans Serif", 11F, ((FontStyle)((FontStyle.Regular))));
            this.toneMaskingTableRightHeaderLabel.ForeColor = this.toneMaskingTableLeftHeaderLabel.ForeColor = Color.Black;
            this.toneMaskingTableRightHeaderLabel.TextAlign = this.toneMaskingTableLeftHeaderLabel.TextAlign = ContentAlignment.BottomCenter;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Speech banana fill; InitializeCoordinates removes the old one and creates a new one when
        /// the banana applies.
        /// </summary>
        protected FilledCurve CurveBananaShading { get; set; }

        public override string PrintSettings
        {
            get
            {
                return base.PrintSettings;
            }

            set
            {
                // Only a changed value is stored and reloaded through GetData; the rebuild of test
                // data, axes and tables below runs on every assignment, even for the same string.
                if (value != base.PrintSettings)
                {
                    base.PrintSettings = value;
                    GetData();
                }

                PopulateTestData(SessionDataList);
                InitializeCoordinates();
                UpdateMaskingTables();
            }
        }

        /// <summary>
        /// The element type this element is set to
        /// </summary>
        public override PageElementType PrintType
        {
            get
            {
                return base.PrintType;
            }

            // The chosen type works as a command: the setter runs its action and never stores the
            // value, so base.PrintType keeps its earlier value. A null value or an unlisted name
            // does nothing.
            set
            {
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case selectTypes:
                            // After the selector is shown, test data, axes and tables are rebuilt
                            // so that any change of test type or ear side takes effect.
                            DisplayTypeSelector(true);
                            PopulateTestData(SessionDataList);
                            InitializeCoordinates();
                            UpdateMaskingTables();
                            break;

                        case border:
                            ElementSettings.Border = !ElementSettings.Border;
                            SetData();
                            break;

                        case rotateText:
                            // Rotation moves in 90-degree steps and wraps, for example 270 + 90 =
                            // 360, which is reset to 0.
                            ElementSettings.Rotation = ElementSettings.Rotation + 90;
                            if (ElementSettings.Rotation >= 360)
                            {
                                ElementSettings.Rotation = 0;
                            }

                            SetData();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Entry point for the print framework. A call from another thread is forwarded through
        /// Invoke to the control's thread and returns once that nested call is done. Rendering
        /// happens only on the control's thread.
        /// </summary>
        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new PrintDelegate(this.Print), new object[] { content, controlRef, designMode });
                return;
            }

            content.SmoothingMode = SmoothingMode.AntiAlias;

            // PrintBounds is truncated to whole pixels, and Shapes.Rotate takes the rectangle by
            // ref so it can be adjusted for the current rotation.
            Rectangle bounds = Rectangle.Truncate(controlRef.PrintBounds);

            Shapes.Rotate(content, ref bounds, ElementSettings.Rotation);

            // Recreates the white backing and the title before either render path, so both use the
            // current coordinate system and header settings.
            InitializeGraph();

            if (designMode)
            {
                PrintForDesigMode(content, bounds);
            }
            else
            {
                this.Print(content, bounds);
            }

            // The border is drawn after the content, so it lies on top of the chart edges.
            if (ElementSettings.Border)
            {
                PrintElementBase.DrawBorder(content, bounds);
            }
        }

        /// <summary>
        /// Get the list of frequencies for this element
        /// </summary>
        /// <returns>bool</returns>
        public bool GetFrequencies(Enums.Frequencies listType, Protocol setup, ref double[] frequencylist, ref double maxFrequencyParam, ref double minFrequencyParam)
        {
            // A null protocol falls back to a default Protocol, so the tone settings below always
            // come from some protocol.
            Protocol protocol = setup ?? new Protocol();

            bool highFrequencySupport = Convert.ToBoolean(ElementSettings.TestTypes & AUDTestType.EHF);
            bool extHighFrequencySupport = Convert.ToBoolean(ElementSettings.TestTypes & AUDTestType.HighFrequency);
            bool hideNotTestedFrequencies = protocol.ToneSettings.HideUnselectedFrequencies;

            List<int> standardFrequencies;
            if (protocol.ToneSettings.MeasurementTypes == ZenveNo.AudiogramSuiteAndModuleInterface.SubMeasurementTypes.UCL)
            {
                standardFrequencies = protocol.ToneSettings.ToneAudiometriUCL;
            }
            else
            {
                standardFrequencies = protocol.ToneSettings.ToneAudiometriHLMCL;
            }

            List<double> frequencies = new List<double>();
            if (hideNotTestedFrequencies || listType == Enums.Frequencies.ValidTestFrequencies)
            {
                // The EHF case keeps values of 8000 and up, the HighFrequency case keeps all of
                // them, and otherwise values are added until the first one above 8000, where the
                // loop stops. That last case assumes the list is ascending, since any lower values
                // after a value above 8000 are skipped.
                foreach (int frequency in standardFrequencies)
                {
                    if (highFrequencySupport)
                    {
                        if (frequency >= 8000)
                        {
                            frequencies.Add(frequency);
                        }
                    }
                    else if (extHighFrequencySupport)
                    {
                        frequencies.Add(frequency);
                    }
                    else
                    {
                        if (frequency > 8000)
                        {
                            break;
                        }

                        frequencies.Add(frequency);
                    }
                }

                // 1000 (or 12500 for EHF) is always added before sorting. List.Add keeps
                // duplicates, so a list that already holds it ends up with it twice.
                if (!highFrequencySupport)
                {
                    frequencies.Add(1000);
                }
                else
                {
                    frequencies.Add(12500);
                }

                frequencies.Sort();
            }
            else
            {
                // Fixed lists: EHF gives 8000 to 20000 Hz; otherwise 125 to 8000 Hz, extended to
                // 20000 Hz when the HighFrequency flag is set.
                if (highFrequencySupport)
                {
                    frequencies.Add(8000);
                    frequencies.Add(9000);
                    frequencies.Add(10000);
                    frequencies.Add(11200);
                    frequencies.Add(12500);
                    frequencies.Add(14000);
                    frequencies.Add(16000);
                    frequencies.Add(18000);
                    frequencies.Add(20000);
                }
                else
                {
                    frequencies.Add(125);
                    frequencies.Add(250);
                    frequencies.Add(500);
                    frequencies.Add(750);
                    frequencies.Add(1000);
                    frequencies.Add(1500);
                    frequencies.Add(2000);
                    frequencies.Add(3000);
                    frequencies.Add(4000);
                    frequencies.Add(6000);
                    frequencies.Add(8000);
                    if (extHighFrequencySupport)
                    {
                        frequencies.Add(9000);
                        frequencies.Add(10000);
                        frequencies.Add(11200);
                        frequencies.Add(12500);
                        frequencies.Add(14000);
                        frequencies.Add(16000);
                        frequencies.Add(18000);
                        frequencies.Add(20000);
                    }
                }
            }

            // On an empty list the ref arguments are left unchanged and false is returned. After
            // sorting, the first and last items are the range ends; for example, the EHF fixed
            // list gives 8000 and 20000.
            if (frequencies.Count > 0)
            {
                minFrequencyParam = frequencies[0];
                maxFrequencyParam = frequencies[frequencies.Count - 1];
                frequencylist = frequencies.ToArray();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Maps a frequency in Hz to its kHz axis label after truncating it to int, for example
        /// 1500 gives "1.5" and 125 gives ".125". Any frequency not listed gets an empty label.
        /// </summary>
        protected static string GetFrequencyLabel(double frequency)
        {
            switch ((int)frequency)
            {
                case 125:
                    return ".125";
                case 250:
                    return ".25";
                case 500:
                    return ".5";
                case 750:
                    return ".75";
                case 1000:
                    return "1";
                case 1500:
                    return "1.5";
                case 2000:
                    return "2";
                case 3000:
                    return "3";
                case 4000:
                    return "4";
                case 6000:
                    return "6";
                case 8000:
                    return "8";
                case 9000:
                    return "9 ";
                case 10000:
                    return "10";
                case 11200:
                    return "11.2";
                case 12500:
                    return "12.5";
                case 14000:
                    return "14";
                case 16000:
                    return "16";
                case 18000:
                    return "18";
                case 20000:
                    return "20";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Rebuilds the tone drawing logic from TestDataListX, one entry per tone test, passing its
        /// color flag, the protocol's BSA symbol setting and the print DPI. Test data of any other
        /// type is skipped.
        /// </summary>
        private void PopulateTestUI(int dpi)
        {
            ToneUILogic toneUILogic;
            foreach (ToneUILogic oldToneUILogic in toneUILogicList)
                oldToneUILogic.ClearAll();
            toneUILogicList.Clear();
            foreach (KeyValuePair<TestData, bool> kvp in TestDataListX)
            {
                TestData testData = kvp.Key;
                bool useColor = kvp.Value;
                if (testData.TestType == ZenveNo.AudiogramSuiteAndModuleInterface.TestType.Tone)
                {
                    toneUILogic = ToneUILogicCreator.Create(
                        (ToneData)testData,
                        coordinateSystem,
                        chart,
                        useColor,
                        (audProtocol ?? new Protocol()).CommonSettings.UseBSASymbols,
                        dpi,
                        ElementSettings.OffSetBC);

                    toneUILogicList.Add(toneUILogic);
                }
            }
        }

        /// <summary>
        /// Tells each drawing logic that its data changed; Print calls this after resizing and
        /// layout.
        /// </summary>
        private void UpdateCurves()
        {
            foreach (ToneUILogic toneUILogic in toneUILogicList)
            {
                toneUILogic.OnDataChanged();
            }

            foreach (WeberUILogic weberUILogic in weberUILogicList)
            {
                weberUILogic.OnDataChanged();
            }
        }

        /// <summary>
        /// Initializes the coordinates.
        /// </summary>
        protected void InitializeCoordinates()
        {
            Protocol protocol = audProtocol ?? new Protocol();
            coordinateSystem = chart.NewCoordinateSystem();
            GetFrequencies(Enums.Frequencies.DisplayedFrequencies, protocol, ref frequenciesDisplay, ref maxFrequency, ref minFrequency);

            //Setup the x axis
            coordinateSystem.XAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            // The axis is padded beyond the outermost displayed frequencies by GetMinMax, for
            // example 125 to 8000 Hz becomes 110 to 9090.
            int xAxisMin = (int)minFrequency;
            int xAxisMax = (int)maxFrequency;
            GetMinMax(ref xAxisMin, ref xAxisMax);
            coordinateSystem.XAxis.Min = xAxisMin;
            coordinateSystem.XAxis.Max = xAxisMax;
            coordinateSystem.XAxis.SetUnits(Resource.textKHz, 1.0);
            coordinateSystem.XAxis.Logarithmic = true;
            coordinateSystem.XAxis.LabelFormat = "0";
            for (int i = 0; i < frequenciesDisplay.GetLength(0); i++)
            {
                coordinateSystem.XAxis.AddCustomLabel(frequenciesDisplay[i], GetFrequencyLabel(frequenciesDisplay[i]), 4);
            }

            coordinateSystem.XAxis.AddGridLines(LineStyle.None, Color.DarkGray, frequenciesDisplay);
            coordinateSystem.XAxis.OrderIndex = -1;

            //Setup the Y axis
            coordinateSystem.YAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            // Y runs from 124 to -12, or to -22 for EHF, so the -10 or -20 label and grid line fit
            // inside the axis.
            coordinateSystem.YAxis.Min = 124;
            coordinateSystem.YAxis.Max = Convert.ToBoolean(ElementSettings.TestTypes & AUDTestType.EHF) ? -22 : -12;
            coordinateSystem.YAxis.SetUnits(Resource.textdB_HL, 1.0);
            coordinateSystem.YAxis.Logarithmic = false;
            coordinateSystem.YAxis.LabelFormat = "0";
            if (Convert.ToBoolean(ElementSettings.TestTypes & AUDTestType.EHF))
            {
                coordinateSystem.YAxis.AddCustomLabel(-20, "-20", 4);
            }

            coordinateSystem.YAxis
                .AddCustomLabel(-10, "-10", 4);
            coordinateSystem.YAxis
                .AddCustomLabel(0, "0", 4);
            coordinateSystem.YAxis
                .AddCustomLabel(10, "10", 4);
            coordinateSystem.YAxis
                .AddCustomLabel(20, "20", 4);
            coordinateSystem.YAxis
                .AddCustomLabel(30, "30", 4);
            coordinateSystem.YAxis
                .AddCustomLabel(40, "40", 4);
            coordinateSystem.YAxis
                .AddCustomLabel(50, "50", 4);
            coordinateSystem.YAxis
                .AddCustomLabel(60, "60", 4);
            coordinateSystem.YAxis
                .AddCustomLabel(70, "70", 4);
            coordinateSystem.YAxis
                .AddCustomLabel(80, "80", 4);
            coordinateSystem.YAxis
                .AddCustomLabel(90, "90", 4);
            coordinateSystem.YAxis
                .AddCustomLabel(100, "100", 4);
            coordinateSystem.YAxis
                .AddCustomLabel(110, "110", 4);
            coordinateSystem.YAxis
                .AddCustomLabel(120, "120", 4);

            if (Convert.ToBoolean(ElementSettings.TestTypes & AUDTestType.EHF))
            {
                coordinateSystem.YAxis
                    .AddGridLines(LineStyle.None, Color.DarkGray, -20, -10, 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100, 110, 120);
            }
            else
            {
                coordinateSystem.YAxis
                    .AddGridLines(LineStyle.None, Color.DarkGray, -10, 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100, 110, 120);
            }
            if (!Convert.ToBoolean(ElementSettings.TestTypes & AUDTestType.EHF))
            {
                // The axes aspect ratio is locked only for non-EHF charts; the EHF chart keeps
                // whatever ratio its size gives.
                coordinateSystem.LockAxesAspectRatio(0.30103, 20);
            }

            // grid lock line overlay
            if (overlays != null)
            {
                overlays.DetachAll();
            }

            overlays = new AudUIControls.ToneOverlays(
                chart,
                protocol.ToneSettings,
                coordinateSystem
            );
            // The classification overlay setting is applied only for non-EHF charts; the phoneme
            // and sound example settings apply to both.
            if (!Convert.ToBoolean(ElementSettings.TestTypes & AUDTestType.EHF))
            {
                overlays.ShowClassificationOverlay = ElementSettings.ShowClassificationAreas;
            }

            overlays.SetPhonemesFontSizeForPrint(ElementSettings.PhonemesFontSize);
            overlays.ShowPhonemesOverlay = ElementSettings.ShowPhonemes;
            overlays.ShowSoundOverlay = ElementSettings.ShowSoundExamples;

            if (CurveBananaShading != null)
            {
                chart.RemoveCurve(CurveBananaShading);
                CurveBananaShading = null;
            }

            // The banana is drawn only for non-EHF charts and only when GetSpeechBananaTop returns
            // points, which it does only when ShowSpeechBanana is on.
            if (!Convert.ToBoolean(ElementSettings.TestTypes & AUDTestType.EHF) && this.GetSpeechBananaTop() != null)
            {
                InterpolationSpeechBanana interpolationTop = new InterpolationSpeechBanana(this.GetSpeechBananaTop());
                InterpolationSpeechBanana interpolationBottom = new InterpolationSpeechBanana(this.GetSpeechBananaBottom());

                // Display banana shading
                CurveBananaShading = chart.NewCurve<FilledCurve>();
                CurveBananaShading.CoordinateSystem = coordinateSystem;
                CurveBananaShading.DataList = interpolationTop.Curve;
                CurveBananaShading.DataList2 = interpolationBottom.Curve;
                // Fill tint follows the element's ear side at alpha 80: light red for right, light
                // blue for left, and light gray for any other value such as Both.
                if (this.ElementSettings.EarSide == EarSide.Right)
                {
                    CurveBananaShading.Color = System.Drawing.Color.FromArgb(80, Colors.LightRed);
                    CurveBananaShading.Color2 = System.Drawing.Color.FromArgb(80, Colors.LightRed);
                }
                else if (this.ElementSettings.EarSide == EarSide.Left)
                {
                    CurveBananaShading.Color = System.Drawing.Color.FromArgb(80, Colors.LightBlue);
                    CurveBananaShading.Color2 = System.Drawing.Color.FromArgb(80, Colors.LightBlue);
                }
                else
                {
                    CurveBananaShading.Color = System.Drawing.Color.FromArgb(80, Color.LightGray);
                    CurveBananaShading.Color2 = System.Drawing.Color.FromArgb(80, Color.LightGray);
                }
                
                // Added with -3 as its first argument, while the white backing from
                // InitializeGraph uses -5.
                chart.AddCurve(-3, CurveBananaShading);
            }
        }

        /// <summary>
        /// Adds two points at the y minimum and two at the y maximum, each pair spanning the whole
        /// x range, so the two lists bound an area that covers the plot. The axis bounds must be
        /// set first by InitializeCoordinates.
        /// </summary>
        private void SetCurveShadingValues()
        {
            curveShading.DataList.Add(new XYPoint(coordinateSystem.XAxis.Min, coordinateSystem.YAxis.Min));
            curveShading.DataList.Add(new XYPoint(coordinateSystem.XAxis.Max, coordinateSystem.YAxis.Min));
            curveShading.DataList2.Add(new XYPoint(coordinateSystem.XAxis.Min, coordinateSystem.YAxis.Max));
            curveShading.DataList2.Add(new XYPoint(coordinateSystem.XAxis.Max, coordinateSystem.YAxis.Max));
        }

        /// <summary>
        /// Replaces the white backing curve and sets the title. An empty Header gives an ear-based
        /// title plus the HW suffix, for example Right and Left for Both. A null Header is not
        /// equal to string.Empty, so it goes to the else branch and is assigned as the title.
        /// </summary>
        protected void InitializeGraph()
        {
            if (curveShading != null)
            {
                chart.RemoveCurve(curveShading);
                curveShading = null;
            }

            curveShading = chart.NewCurve<FilledCurve>();
            curveShading.CoordinateSystem = coordinateSystem;
            SetCurveShadingValues();
            curveShading.Color2 = Color.White;
            curveShading.Color = Color.White;
            chart.AddCurve(-5, curveShading);

            if (ElementSettings.Header == string.Empty)
            {
                if (ElementSettings.EarSide == EarSide.Left)
                {
                    chart.TitleText = Properties.Resources.LeftFF2;
                }
                else if (ElementSettings.EarSide == EarSide.Right)
                {
                    chart.TitleText = Properties.Resources.RightFF1;
                }
                else if (ElementSettings.EarSide == EarSide.Both)
                {
                    chart.TitleText = Properties.Resources.RightFF1 + " - " + Properties.Resources.LeftFF2;
                }
                else
                {
                    chart.TitleText = "";
                }

                chart.TitleText += " " + Properties.Resources.HW;
            }
            else
            {
                chart.TitleText = ElementSettings.Header;
            }

            // Refreshes the tables on each print so that their visibility and flags follow the
            // current element settings.
            UpdateMaskingTables();
        }

        /// <summary>
        /// Gets the speech banana top.
        /// </summary>
        /// <returns>A collection of XYPoint</returns>
        private IList<XYPoint> GetSpeechBananaTop()
        {
            Protocol protocol = audProtocol ?? new Protocol();
            if (!ElementSettings.ShowSpeechBanana)
            {
                return null;
            }

            if ((protocol.ToneSettings.SpeechBananaData != null) && (protocol.ToneSettings.SpeechBananaData.GetSpeechBananaValuesTop != null))
            {
                return protocol.ToneSettings.SpeechBananaData.GetSpeechBananaValuesTop;
            }

            return SpeechBananaSetup.GetSpeechBananaValuesTopDefault();
        }

        /// <summary>
        /// Gets the speech banana bottom.
        /// </summary>
        /// <returns>A collection of XYPoint</returns>
        private IList<XYPoint> GetSpeechBananaBottom()
        {
            Protocol protocol = audProtocol ?? new Protocol();
            if (!ElementSettings.ShowSpeechBanana)
            {
                return null;
            }

            if ((protocol.ToneSettings.SpeechBananaData != null) && (protocol.ToneSettings.SpeechBananaData.GetSpeechBananaValuesBottom != null))
            {
                return protocol.ToneSettings.SpeechBananaData.GetSpeechBananaValuesBottom;
            }

            return SpeechBananaSetup.GetSpeechBananaValuesBottomDefault();
        }

        /// <summary>
        /// Widens the x range so the outermost frequencies sit inside the plot. For non-EHF: 125 *
        /// 0.88 = 110 and (int)(8000 * 1.13636...) = 9090. For EHF: 8000 * 0.975 = 7800 and
        /// (int)(20000 * 1.02564...) = 20512.
        /// </summary>
        private void GetMinMax(ref int min, ref int max)
        {
            int oldMin = min;
            int oldMax = max;
            if (Convert.ToBoolean(ElementSettings.TestTypes & AUDTestType.EHF))
            {
                min = (int)(oldMin * 0.975);
                max = (int)(oldMax * 1.0256410256410258);
            }
            else
            {
                min = (int)(oldMin * 0.88);
                max = (int)(oldMax * 1.1363636363636365);
            }
        }

        /// <summary>
        /// Draws the top and right edges of the first coordinate system's plot as 1-pixel black
        /// lines, mapped to screen points through ToScreen. Both print paths call it last, so the
        /// lines lie over everything drawn before.
        /// </summary>
        private void RepairGraphBorders(Graphics content)
        {
            if (content == null || chart == null || chart.CoordinateSystems[0] == null)
            {
                return;
            }

            var chartCoordinateSystem = chart.CoordinateSystems[0];
            var topLeftCorner = chartCoordinateSystem.ToScreen(new XYPoint(chartCoordinateSystem.XAxis.Min, chartCoordinateSystem.YAxis.Max));
            var topRightCorner = chartCoordinateSystem.ToScreen(new XYPoint(chartCoordinateSystem.XAxis.Max, chartCoordinateSystem.YAxis.Max));
            var bottomRightCorner = chartCoordinateSystem.ToScreen(new XYPoint(chartCoordinateSystem.XAxis.Max, chartCoordinateSystem.YAxis.Min));
            var pen = new Pen(Color.Black, 1);
            content.DrawLine(pen, topLeftCorner, topRightCorner);
            content.DrawLine(pen, topRightCorner, bottomRightCorner);

        }

        /// <summary>
        /// Writes the CPT-AMA percentages just above the plot. The right ear value is aligned at
        /// the left end and the left ear value at the right end. It returns early when the x axis
        /// starts below 100 Hz; a normal axis starting at 110 passes.
        /// </summary>
        private void PopulateCPTAMA(Graphics content)
        {
            CoordinateSystem chartCoordinateSystem = chart.CoordinateSystems[0];
            if (chartCoordinateSystem.XAxis.Min < 100)
            {
                return;
            }

            // A value left at double.MinValue by GetCPTAMAIndex or PopulateTestData prints as
            // "CPT-AMA:- %"; other values are rounded to whole percent.
            string strRightValue = this.numRightCPTAMA != double.MinValue ? string.Format("CPT-AMA:{0:N0} %", Math.Round(this.numRightCPTAMA)) : "CPT-AMA:- %";
            string strLeftValue = this.numLeftCPTAMA != double.MinValue ? string.Format("CPT-AMA:{0:N0} %", Math.Round(this.numLeftCPTAMA)) : "CPT-AMA:- %";
            Font font = new Font("Tahoma", 12, GraphicsUnit.Pixel);

            StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
            stringFormat.Trimming = StringTrimming.EllipsisCharacter;
            stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            // XOR flips NoClip relative to the generic typographic format instead of setting it
            // outright.
            stringFormat.FormatFlags = stringFormat.FormatFlags ^ StringFormatFlags.NoClip;
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;

            // Both anchors sit one dB inside YAxis.Max, at the left and right ends of the x axis.
            Point p1 = chartCoordinateSystem.ToScreen(new XYPoint(chartCoordinateSystem.XAxis.Min, chartCoordinateSystem.YAxis.Max - 1));
            Point p2 = chartCoordinateSystem.ToScreen(new XYPoint(chartCoordinateSystem.XAxis.Max, chartCoordinateSystem.YAxis.Max - 1));

            SizeF sizeLeftDB = content.MeasureString(strLeftValue, font);
            // When the Fletcher index is shown (or there is no protocol) the text rises two line
            // heights so it stacks above the PTA line, which PopulatePTA draws one line height up.
            if (audProtocol != null && !audProtocol.ToneSettings.ShowFletcherIndexOnAudiogram)
            {
                p1.Offset(0, -(int)(font.GetHeight()) + 2);
            }
            else
            {
                p1.Offset(0, -(int)(font.GetHeight() * 2) + 2);
            }

            SizeF sizeRightDB = content.MeasureString(strRightValue, font);
            if (audProtocol != null && !audProtocol.ToneSettings.ShowFletcherIndexOnAudiogram)
            {
                // The right anchor is moved left by the width of the left ear text, so that text
                // ends at the plot's right edge. Both anchors get the same vertical offset, which
                // is why p2.Y serves for both rows.
                p2.Offset(-(int)sizeLeftDB.Width, -(int)font.GetHeight() + 2);
            }
            else
            {
                p2.Offset(-(int)sizeLeftDB.Width, -(int)(font.GetHeight() * 2) + 2);
            }

            // With Both both ears are drawn: left in blue at the right side of the chart,
            // right in red at the left side.
            if (this.ElementSettings.EarSide == EarSide.Both)
            {
                stringFormat.Alignment = StringAlignment.Near;
                content.DrawString(strLeftValue, font, Brushes.Blue, new Rectangle(p2.X, p2.Y, (int)sizeLeftDB.Width, 20), stringFormat);
                stringFormat.Alignment = StringAlignment.Far;
                content.DrawString(strRightValue, font, Brushes.Red, new Rectangle(p1.X, p2.Y, (int)sizeRightDB.Width, 20), stringFormat);
            }
            else if (this.ElementSettings.EarSide == EarSide.Left)
            {
                stringFormat.Alignment = StringAlignment.Near;
                content.DrawString(strLeftValue, font, Brushes.Blue, new Rectangle(p2.X, p2.Y, (int)sizeLeftDB.Width, 20), stringFormat);
            }
            else if (this.ElementSettings.EarSide == EarSide.Right)
            {
                stringFormat.Alignment = StringAlignment.Far;
                content.DrawString(strRightValue, font, Brushes.Red, new Rectangle(p1.X, p2.Y, (int)sizeRightDB.Width, 20), stringFormat);
            }
        }

        /// <summary>
        /// Writes the PTA values one line height above the plot, using the same layout as
        /// PopulateCPTAMA. Unlike that method, its offset does not depend on the Fletcher setting.
        /// </summary>
        private void PopulatePTA(Graphics content)
        {
            CoordinateSystem chartCoordinateSystem = chart.CoordinateSystems[0];
            if (chartCoordinateSystem.XAxis.Min < 100)
            {
                return;
            }

            string strRightValue = this.numRightPTA != double.MinValue ? string.Format("PTA:{0:N0} dB", Math.Round(this.numRightPTA)) : "PTA:- dB";
            string strLeftValue = this.numLeftPTA != double.MinValue ? string.Format("PTA:{0:N0} dB", Math.Round(this.numLeftPTA)) : "PTA:- dB";
            Font font = new Font("Tahoma", 12, GraphicsUnit.Pixel);

            StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
            stringFormat.Trimming = StringTrimming.EllipsisCharacter;
            stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            stringFormat.FormatFlags = stringFormat.FormatFlags ^ StringFormatFlags.NoClip;
            stringFormat.LineAlignment = StringAlignment.Center;

            Point p1 = chartCoordinateSystem.ToScreen(new XYPoint(chartCoordinateSystem.XAxis.Min, chartCoordinateSystem.YAxis.Max - 1));
            Point p2 = chartCoordinateSystem.ToScreen(new XYPoint(chartCoordinateSystem.XAxis.Max, chartCoordinateSystem.YAxis.Max - 1));

            // The width of the right ear string sizes the box at the left end. The left ear
            // string's width moves the right anchor left so that text ends at the plot edge.
            SizeF sizeLeftDB = content.MeasureString(strRightValue, font);
            p1.Offset(0, -(int)font.GetHeight());

            SizeF sizeRightDB = content.MeasureString(strLeftValue, font);
            p2.Offset(-(int)sizeRightDB.Width, -(int)font.GetHeight());

            if (this.ElementSettings.EarSide == EarSide.Both)
            {
                stringFormat.Alignment = StringAlignment.Near;
                content.DrawString(strLeftValue, font, Brushes.Blue, new Rectangle(p2.X, p2.Y, (int)sizeRightDB.Width, 20), stringFormat);
                stringFormat.Alignment = StringAlignment.Far;
                content.DrawString(strRightValue, font, Brushes.Red, new Rectangle(p1.X, p2.Y, (int)sizeLeftDB.Width, 20), stringFormat);
            }
            else if (this.ElementSettings.EarSide == EarSide.Left)
            {
                stringFormat.Alignment = StringAlignment.Near;
                content.DrawString(strLeftValue, font, Brushes.Blue, new Rectangle(p2.X, p2.Y, (int)sizeRightDB.Width, 20), stringFormat);
            }
            else if (this.ElementSettings.EarSide == EarSide.Right)
            {
                stringFormat.Alignment = StringAlignment.Far;
                content.DrawString(strRightValue, font, Brushes.Red, new Rectangle(p1.X, p2.Y, (int)sizeLeftDB.Width, 20), stringFormat);
            }
        }

        /// <summary>
        /// Returns double.MinValue when a protocol is set and hides the Fletcher index. Otherwise
        /// it first writes the session's own protocol Fletcher frequencies into its tone data set,
        /// then asks that set for the PTA of the given ear, so the call changes the session data.
        /// </summary>
        public double GetPTAFletcherIndex(Session data, EarSide earSide)
        {
            if (audProtocol != null && !audProtocol.ToneSettings.ShowFletcherIndexOnAudiogram)
            {
                return double.MinValue;
            }
            else
            {
                data.TestDataSet.ToneDataSet.SetFletcherFrequencies = data.Protocol.ToneSettings.FletcherFrequencies;
                return data.TestDataSet.ToneDataSet.GetPTAValue(earSide);
            }
        }

        /// <summary>
        /// Computes the CPT value when there is no protocol or the protocol shows the index;
        /// otherwise it returns double.MinValue, which prints as a dash.
        /// </summary>
        public double GetCPTAMAIndex(Session data, EarSide earSide)
        {
            if (audProtocol == null || audProtocol.ToneSettings.ShowCPTAMAindexOnAudiogram)
            {
                return data.TestDataSet.ToneDataSet.GetCPTValue(earSide);
            }
            else
            {
                return double.MinValue;
            }
        }

        private void UpdateMaskingTables()
        {
            // Each table and its header label become visible only when masking tables are on and
            // the ear side matches, with Both showing both.
            this.toneMaskingTableRight.Visible = this.toneMaskingTableRightHeaderLabel.Visible = this.ElementSettings.ShowMaskingTable && (this.ElementSettings.EarSide == EarSide.Right || this.ElementSettings.EarSide == EarSide.Both);
            this.toneMaskingTableLeft.Visible = this.toneMaskingTableLeftHeaderLabel.Visible = this.ElementSettings.ShowMaskingTable && (this.ElementSettings.EarSide == EarSide.Left || this.ElementSettings.EarSide == EarSide.Both);
            // Builds the masking flags from the four element settings by OR, so the tables show
            // only the masking types that are turned on; with none on, the result is 0.
            this.toneMaskingTableLeft.ShownMasking = this.toneMaskingTableRight.ShownMasking = (Masking)((this.ElementSettings.ShowACMaskingTable ? Masking.AC : 0) |
                    (this.ElementSettings.ShowBCMaskingTable ? Masking.BC : 0) |
                    (this.ElementSettings.ShowFFMaskingTable ? Masking.FF : 0) |
                    (this.ElementSettings.ShowIPMaskingTable ? Masking.IP : 0));
            bool showHighFrequency = Convert.ToBoolean(this.ElementSettings.TestTypes & AUDTestType.HighFrequency);
            bool showExtHighFrequency = Convert.ToBoolean(this.ElementSettings.TestTypes & AUDTestType.EHF);
            // The HighFrequency flag is checked first, so it wins when both frequency flags are
            // set; EHF alone selects the zoomed high frequency view.
            if (showHighFrequency)
            {
                toneMaskingTableRight.FrequencyViewState = toneMaskingTableLeft.FrequencyViewState = FrequencyViewState.HighFrequency;
            }
            else if (showExtHighFrequency)
            {
                toneMaskingTableRight.FrequencyViewState = toneMaskingTableLeft.FrequencyViewState = FrequencyViewState.HighFrequencyZoom;
            }
            else
            {
                toneMaskingTableRight.FrequencyViewState = toneMaskingTableLeft.FrequencyViewState = FrequencyViewState.Normal;
            }
            toneMaskingTableLeft.EarSide = EarSide.Left;
            toneMaskingTableRight.EarSide = EarSide.Right;

            // Both tables share the first session's tone data; with no sessions, the data set they
            // already hold is kept.
            if (this.SessionDataList.Count > 0)
            {
                this.toneMaskingTableRight.ToneDataSet = this.toneMaskingTableLeft.ToneDataSet = this.SessionDataList[0].TestDataSet.ToneDataSet;
            }
        }

        /// <summary>
        /// Lays out the chart and the visible tables from top to bottom. The chart height is what
        /// remains after a 20-pixel allowance and each visible table with its header, and it is
        /// capped at the element width. For example, a 495 x 454 element with no tables gives a 495
        /// x 434 chart.
        /// </summary>
        private void UpdatePositionsAndSizes()
        {
            this.toneMaskingTableRightHeaderLabel.Width = this.toneMaskingTableLeftHeaderLabel.Width = this.Width;
            int xPos = this.Location.X + this.Width / 2;
            int chartLeft = xPos - this.chart.Width / 2;
            int height = this.Height - 20;
            if (this.toneMaskingTableRight.Visible)
            {
                height -= this.toneMaskingTableRight.Height + this.toneMaskingTableRightHeaderLabel.Height;
            }
            if (this.toneMaskingTableLeft.Visible)
            {
                height -= this.toneMaskingTableLeft.Height + this.toneMaskingTableLeftHeaderLabel.Height;
            }

            this.chart.Size = new Size(this.Width, Math.Min(this.Width, height));
            this.toneMaskingTableRight.Width = this.Width;
            this.toneMaskingTableLeft.Width = this.Width;
            this.chart.Location = new Point(chartLeft, 10);
            // Tables start directly below the chart. The right table comes first, and the left
            // table follows it when both are shown for Both.
            int yPos = chart.Location.Y + chart.Height;

            if (this.toneMaskingTableRight.Visible)
            {
                this.toneMaskingTableRightHeaderLabel.Location = new Point(0, yPos);
                yPos += this.toneMaskingTableRightHeaderLabel.Height;
                this.toneMaskingTableRight.Location = new Point(xPos - this.toneMaskingTableRight.Width / 2, yPos);
                yPos = this.toneMaskingTableRight.Location.Y + this.toneMaskingTableRight.Height;
                this.toneMaskingTableRightHeaderLabel.Text = Properties.Resources.textMaskingTableHeaderRight;
            }
            if (this.toneMaskingTableLeft.Visible)
            {
                this.toneMaskingTableLeftHeaderLabel.Location = new Point(0, yPos);
                yPos += this.toneMaskingTableLeftHeaderLabel.Height;
                this.toneMaskingTableLeft.Location = new Point(xPos - this.toneMaskingTableLeft.Width / 2, yPos);
                this.toneMaskingTableLeftHeaderLabel.Text = Properties.Resources.textMaskingTableHeaderLeft;
            }
        }

        /// <summary>
        /// Draws each visible header label's text itself at the label position, shifted by the
        /// element location and the print rectangle origin.
        /// </summary>
        private void RenderHeaderLabels(Graphics content, Rectangle rect)
        {
            List<Label> headerLabels = new List<Label>() { this.toneMaskingTableRightHeaderLabel, this.toneMaskingTableLeftHeaderLabel };
            foreach (Label headerLabel in headerLabels)
            {
                if (headerLabel.Visible)
                {
                    Point location = headerLabel.Location;
                    location.Offset(this.Location);
                    location.Offset(rect.Location);
                    Shapes.DrawText(content, new Rectangle(location, headerLabel.Size), headerLabel.Text, headerLabel.Font, headerLabel.TextAlign, headerLabel.ForeColor, HotkeyPrefix.None, true);
                }
            }
        }

        /// <summary>
        /// Real print path. It rebuilds the tone drawing at the output DPI, sizes and lays out the
        /// element to the print rectangle, refreshes the curves, then renders the chart, tables,
        /// index text, headers and edges in that order.
        /// </summary>
        protected void Print(Graphics content, Rectangle rect)
        {
            PopulateTestUI((int)content.DpiX);
            this.Size = new Size(rect.Width, rect.Height);
            this.UpdatePositionsAndSizes();

            this.UpdateCurves();

            Rectangle chartRect = new Rectangle(rect.X, rect.Y, chart.ClientRectangle.Width, chart.ClientRectangle.Height);
            this.chart.RenderForPrint(content, chartRect);
            this.chart.RenderForPrint(content, chartRect);

            // Positions from the chart, shifted by rect.X, are passed to both tables through
            // updateLablePositions before the tables render.
            Dictionary<int, int> newLabelPositions = chart.GetNewPositions(rect.X);
            toneMaskingTableLeft.updateLablePositions(newLabelPositions);
            toneMaskingTableRight.updateLablePositions(newLabelPositions);

            if (this.toneMaskingTableRight.Visible)
            {
                this.toneMaskingTableRight.Render(content, rect);
            }
            if (this.toneMaskingTableLeft.Visible)
            {
                this.toneMaskingTableLeft.Render(content, rect);
            }

            if (this.audProtocol != null && this.audProtocol.ToneSettings.ShowFletcherIndexOnAudiogram)
            {
                this.PopulatePTA(content);
            }

            if (this.audProtocol != null && this.audProtocol.ToneSettings.ShowCPTAMAindexOnAudiogram)
            {
                this.PopulateCPTAMA(content);
            }

            this.RenderHeaderLabels(content, rect);
            RepairGraphBorders(content);
        }

        /// <summary>
        /// Design-mode path. It does not rebuild or refresh the tone curves. It lays out with the
        /// current size before adopting the new size, and renders the chart into its own client
        /// rectangle, with label positions taken without a rect offset.
        /// </summary>
        private void PrintForDesigMode(Graphics content, Rectangle rect)
        {
            this.UpdatePositionsAndSizes();
            this.Size = new Size(rect.Width, rect.Height);

            this.chart.RenderForPrint(content, chart.ClientRectangle);

            Dictionary<int, int> newLabelPositions = chart.GetNewPositions();
            toneMaskingTableLeft.updateLablePositions(newLabelPositions);
            toneMaskingTableRight.updateLablePositions(newLabelPositions);
            if (this.toneMaskingTableRight.Visible)
            {
                this.toneMaskingTableRight.Render(content, rect);
            }
            if (this.toneMaskingTableLeft.Visible)
            {
                this.toneMaskingTableLeft.Render(content, rect);
            }

            if (this.audProtocol != null && this.audProtocol.ToneSettings.ShowFletcherIndexOnAudiogram)
            {
                this.PopulatePTA(content);
            }

            if (this.audProtocol != null && this.audProtocol.ToneSettings.ShowCPTAMAindexOnAudiogram)
            {
                this.PopulateCPTAMA(content);
            }

            this.RenderHeaderLabels(content, rect);
            RepairGraphBorders(content);
        }

        /// <summary>
        /// Populates the test data.
        /// </summary>
        /// <param name="session"> </param>
        protected void PopulateTestData(IEnumerable<Session> session)
        {
            if (session == null)
            {
                return;
            }

            TestDataListX.Clear();

            // Get most recent session
            Session mostRecent = GetMostRecent(session);

            //Change color of all sessions
            Trace.WriteLine("Sessions to print:");
            foreach (Session s in session)
            {
                bool inColor = mostRecent == s;
                if (!inColor)
                {
                    PopulateTestData(s, inColor);
                }
            }

            //Add the most recent session after all the other sessions
            this.PopulateTestData(mostRecent, true);
            // When no most recent session is found, all four indices stay at double.MinValue and
            // print as dashes.
            this.numRightPTA = mostRecent != null ? GetPTAFletcherIndex(mostRecent, EarSide.Right) : double.MinValue;
            this.numLeftPTA = mostRecent != null ? this.GetPTAFletcherIndex(mostRecent, EarSide.Left) : double.MinValue;
            this.numRightCPTAMA = mostRecent != null ? this.GetCPTAMAIndex(mostRecent, EarSide.Right) : double.MinValue;
            this.numLeftCPTAMA = mostRecent != null ? this.GetCPTAMAIndex(mostRecent, EarSide.Left) : double.MinValue;
        }

        /// <summary>
        /// Adds the session's tone data that match the element's ear side. A Both element takes
        /// everything, and tone data marked Both is taken for any ear. A null session adds nothing.
        /// </summary>
        private void PopulateTestData(Session s, bool inColor)
        {
            if (s == null)
            {
                return;
            }

            foreach (ToneData toneData in s.TestDataSet.HughsonWestlakeDataSet)
            {
                //Add the test data and set whether or not the chart should use color
                if (ElementSettings.EarSide == EarSide.Both)
                {
                    TestDataListX.Add(toneData, inColor);
                }
                else if (ElementSettings.EarSide == toneData.Earside || toneData.Earside == EarSide.Both)
                {
                    TestDataListX.Add(toneData, inColor);
                }
            }
        }
    }
}
