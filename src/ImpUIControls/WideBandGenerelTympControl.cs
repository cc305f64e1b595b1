using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using DisplayWizard;
using ZenveNo;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZenveNo.UI;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ZALNERO.Titan.Suite.Impedance.ManualTestInfo;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ImpUIControls.Tymp;
using ImpCommon = ZALNERO.Titan.Suite.Impedance.ImpCommon;

namespace ImpUIControls
{
    [ToolboxItem(@"ImpUIControls")]
    public class WideBandGenerelTympControl : TitanUserControl, IDockingControl, ISessionObserver,
                                              ControlTransferInterface, ISettingObserver
    {
        //### Events ###

        private ZenveNo.IaGraph.Chart chart1;
        private bool isSPTPreTymp;
        /// <summary>
        /// Ear-volume bar. It is drawn in its own coordinate system so its right-hand ml axis stays
        /// apart from the tymp curves, and SetEarVolume keeps it at a single point.
        /// </summary>
        private BarCurve volCurve;
        /// <summary>
        /// Filled band between DataList (top edge) and DataList2 (bottom edge) across the whole
        /// -600 to 450 daPa range. ResizeGraph fits it to the Y axis, and the EarSide setter tints
        /// its second colour.
        /// </summary>
        private FilledCurve backgroundCurve;
        /// <summary>
        /// Closed five-point outline around the plot area. ResizeGraph rebuilds it, and it is kept
        /// in front of the curves at z-order 1.0.
        /// </summary>
        private LineCurve frameCurve;
        /// <summary>
        /// Filled area of the normative box, drawn at z-order -50. SetupNormativeBox sets its
        /// corners from the normativeBox* fields.
        /// </summary>
        private FilledCurve normativeBackground;
        /// <summary>
        /// Outline of the normative box. It is drawn at -49, so it sits just above its own filled
        /// area.
        /// </summary>
        private LineCurve normativeFrame;
        /// <summary>
        /// Coordinate system shared by the tymp curves, the background, the frame, the normative
        /// box, the marker and the tracer. Only volCurve gets a separate one.
        /// </summary>
        private CoordinateSystem coordinateSystem;
        /// <summary>
        /// Points tracing ear canal pressure in manual mode. RemoveDefaultPoints_Worker drains it
        /// from the front, one point for each UI-thread call.
        /// </summary>
        private PointsCurve manualModeTracer;
        /// <summary>
        /// Curve option last chosen from the menu. It becomes Absorbance while an absorbance view
        /// is shown, and the frequency handlers restore it from previousViewingOption.
        /// </summary>
        private WbtViewingOption viewOption = WbtViewingOption.ShowY;
        private string graphTitle;
        /// <summary>
        /// Mode that chooses which lists of the data matrix are drawn, which Y-axis layout, units
        /// and title are used, and whether the zoom buttons show. While it is Undefined, the title
        /// and text-field units fall back to 226 Hz and AddNewData draws nothing.
        /// </summary>
        private WBTSingleTympFrequency tympFrequency = WBTSingleTympFrequency.Undefined;
        /// <summary>
        /// Frequency saved on entering an absorbance view. The Y, G, B and phase menu handlers
        /// switch back to it.
        /// </summary>
        private WBTSingleTympFrequency previousTympFreq = WBTSingleTympFrequency.Undefined;
        /// <summary>
        /// Viewing option saved on entering an absorbance view. The single-frequency menu handlers
        /// restore it.
        /// </summary>
        private WbtViewingOption previousViewingOption = WbtViewingOption.ShowY;
        /// <summary>
        /// Set by the resize handler: true in the large layout and false otherwise.
        /// UpdateCoordinateSystem uses it to pick the long or short absorbance unit text.
        /// </summary>
        private bool useLargeString = true;
        private bool showY = true;
        /// <summary>
        /// True until UpdateFirstTime has run, so the axis, curve and stored-setting setup done
        /// there happens only for the first data drawn.
        /// </summary>
        private bool firstTime = true;
        /// <summary>
        /// Receives normativeAreaVisable when the child absorbance view is entered.
        /// </summary>
        private bool showNormBoxTymp = true;
        private LineCurve yCurve;
        private LineCurve gCurve;
        private LineCurve bCurve;
        private LineCurve phCurve;
        private LineCurve absCurve;
        /// <summary>
        /// Gradient type copied from the test settings by SetTestIndex. It decides which gradient
        /// value SetText shows and which gradient unit SetTextField sets.
        /// </summary>
        private Gradient currentGradient = Gradient.Pressure;
        /// <summary>
        /// Band between the low and high absorbance norm lists. It is on the chart only in
        /// absorbance views while showWBTympNormData is true.
        /// </summary>
        private FilledCurve wbTympNormCurve;
        /// <summary>
        /// Ear whose data this control draws. AddNewData clears the curves for a matrix from
        /// another ear, and the selected-matrix lookups filter on it.
        /// </summary>
        private EarSide earSide = EarSide.Both;
        private Control parentControl;
        /// <summary>
        /// Index of the test whose data is shown. The value -1 means none, and while it is -1 the
        /// context menu is not rebuilt on opening.
        /// </summary>
        private int currentTestIndex = -1;
        private bool showVolumeGraph = true;
        private bool showGraphTitle = true;
        private TympTextFieldLarge textFieldLarge;
        private TympTextFieldSmall textFieldSmall;
        private bool userChangedTympFrequency;
        private bool userChangedVisibleCurves;
        /// <summary>
        /// Factor that ResizeGraph and UpdateCoordinateSystem apply to the Y range. The ZoomRatio
        /// setter keeps it between 0.5 and 16.
        /// </summary>
        private double zoomRatio = 1;
        /// <summary>
        /// showB, showG and showPhase decide which extra curves ShowCurves adds. showCompensated
        /// decides whether AddNewData subtracts the first sample from the curves.
        /// </summary>
        private bool showB, showG, showCompensated, showPhase, showAbsorbance;
        /// <summary>
        /// First raw sample of the last uncompensated draw, or 0 otherwise. SetupNormativeBox adds
        /// it to both volume bounds of the box.
        /// </summary>
        private double compensate;
        public event ShowCompensatedChangedDelegate ShowComenstaedChanged;
        private bool autoZoom;
        private bool isRunning;
        /// <summary>
        /// Set while the control sits in the display wizard. The context menu is then left as it is
        /// when it opens.
        /// </summary>
        private bool isInDisplayWizard;
        /// <summary>
        /// Singleton used for settings, client age and ear. Its ageCategoryChanged event is
        /// subscribed in Initialize and unsubscribed in DisposeAllUIElements.
        /// </summary>
        private LogicManager logicManager = LogicManager.Instance();
        /// <summary>
        /// Zoom step moved by the up and down buttons. ScaleGraph maps it to a zoom ratio.
        /// </summary>
        private TympZoomIndex zoomIndex = TympZoomIndex.medium;
        /// <summary>
        /// Picks which per-graph slot (1, 2 or 3) of the selected matrix receives this control's
        /// frequency, zoom and view choices. The parameterless constructor leaves it at 0.
        /// </summary>
        private int tympControlNumber;
        private double maxY;
        /// <summary>
        /// Visibility of the normative frame and of the filled area. The two setters keep the chart
        /// in step with them.
        /// </summary>
        private bool normativeBoxVisable, normativeAreaVisable;
        /// <summary>
        /// Pressure bounds of the normative box in daPa, stored by SetNormativeBox.
        /// </summary>
        private int normativeBoxMinPressure, normativeBoxMaxPressure;
        /// <summary>
        /// Volume bounds of the normative box, and in volume the last value passed to SetEarVolume.
        /// </summary>
        private double normativeBoxMinVolume, normativeBoxMaxVolume, volume;
        /// <summary>
        /// Resonance frequency of the last data drawn in resonance mode, and NaN otherwise. While
        /// NaN, that mode hides its curves and the title shows a dash.
        /// </summary>
        private double resonanceFrequency = Double.NaN;
        /// <summary>
        /// True from OnStartTest of a wide-band test until OnTestDone. OnDataReady and Activate do
        /// nothing while it is false.
        /// </summary>
        private bool runThisTest;
        /// <summary>
        /// Matrix drawn last. Its own age category, unless AllAges, decides between the adult and
        /// child absorbance views.
        /// </summary>
        private WideBandTympTestDataMatrix currentData;
        private bool showWBTympNormData;
        /// <summary>
        /// Read by both background workers as well as the UI thread.
        /// </summary>
        private bool isManualMode;
        /// <summary>
        /// True while the mouse is over the chart. Marker moves are ignored otherwise.
        /// </summary>
        private bool isSelected;
        /// <summary>
        /// Sent with each pressure request. StartRecording and StopRecording set it, and entering
        /// manual mode clears it.
        /// </summary>
        private bool isRecording;
        /// <summary>
        /// showSelectedEar follows the ear chosen in the test logic, while showLeft or showRight
        /// pin one ear. oldShowCompensated keeps the compensated choice across manual mode.
        /// </summary>
        private bool showSelectedEar = true, oldShowCompensated, showLeft, showRight;
        /// <summary>
        /// Draggable marker on the pressure axis, present only in manual mode. Each of its moves
        /// becomes a pressure request.
        /// </summary>
        private PointMarker bottomMarker;
        /// <summary>
        /// Lower limit for requested pressures. It stays 0 until MinPressure is set.
        /// </summary>
        private int minPressure;
        /// <summary>
        /// Upper limit for requested pressures. It stays 0 until MaxPressure is set.
        /// </summary>
        private int maxPressure;
        public event ZoomFactorChangedDelegate ZoomFactorChanged;
        /// <summary>
        /// Worker that drains manualModeTracer. Its handler is kept in removeDefaultPoints so the
        /// same delegate can be detached and attached again.
        /// </summary>
        private BackgroundWorker backgroundWorker;
        private DoWorkEventHandler removeDefaultPoints;
        /// <summary>
        /// Worker that sends requested pressures. Its handler is kept in manualtympSendPressure for
        /// the same detach-then-attach pattern.
        /// </summary>
        private BackgroundWorker backgroundWorker_ManualtympSendPressure;
        private DoWorkEventHandler manualtympSendPressure;
        /// <summary>
        /// Set on the UI thread by a marker move and cleared on the worker thread before each send,
        /// so a move that arrives mid-send causes one more pass.
        /// </summary>
        private bool newDesiredPressureAvailebel;
        /// <summary>
        /// Last requested pressure in whole daPa, read by the send worker.
        /// </summary>
        private int desiredPosition;

        //### Methods ###

        public WideBandGenerelTympControl()
        {
            // This form leaves parentControl null and tympControlNumber 0. The per-graph matrix
            // slots are therefore not written by UpdateTympFrequencySetting,
            // UpdateTympViewSettings or the ShowCompensated setter, while ZoomRatio writes
            // ZoomFactor3.
            Initialize();
        }

        public WideBandGenerelTympControl(Control newParentControl,
                                          int controlnumber)
        {
            // parentControl is stored here and not read anywhere else in this class.
            parentControl = newParentControl;
            tympControlNumber = controlnumber;

            Initialize();
        }

        private void Initialize()
        {
            // Designer setup comes first, because the panel, label, buttons and menu items it
            // creates are used by every later step.
            InitializeComponent();
            BackColor = Color.Transparent;
            labelTympText.ForeColor = Color.Black;
            labelTympText.Font = new Font("Tahoma", 14, FontStyle.Regular, GraphicsUnit.Point, 0);
            // testType is inherited. UpdateSelectedCurves and UpdateGraph check it before casting
            // test data to the wide-band types.
            testType = TestType.WideBandTympanometry;
            // The double buffering and user paint styles are set together, so the chart can redraw
            // on a transparent background without flicker.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // At this point the chart, curves and text fields are still null, so this call skips
            // them. It does empty the designer-filled context menu, which
            // contextMenuStrip1_Opening refills each time the menu opens. Removing the age
            // handler, which is not yet attached, has no effect.
            DisposeAllUIElements();

            // When the client's age category changes, this handler picks the adult or child
            // absorbance view again.
            logicManager.ageCategoryChanged +=
                new ZALNERO.Titan.Suite.Impedance.ImpTestLogic.AgeCategoryChanged(logicManager_ageCategoryChanged);

            chart1 = new Chart();

            // The chart creates each curve. They are placed on it later by UpdateGraph, ShowCurves
            // or the visibility setters, with an explicit z-order where stacking matters.
            volCurve = chart1.NewCurve<BarCurve>();

            yCurve = chart1.NewCurve<LineCurve>();
            // ColorChange gives all four line curves the same ear colour, so their line styles
            // (continuous, dash-dot-dot, dashed, dotted) are what tell Y, G, B and phase apart.
            yCurve.LineStyle = ZenveNo.IaGraph.LineStyle.Continuous;
            yCurve.CurveTextMarker.Text = ImpCommon.Resources.StringY;
            yCurve.CurveTextMarker.TextBoxStyle = TextBoxStyle.NoBox;

            gCurve = chart1.NewCurve<LineCurve>();
            gCurve.LineStyle = ZenveNo.IaGraph.LineStyle.DashDotDotDash;
            gCurve.CurveTextMarker.Text = ImpCommon.Resources.StringG;
            gCurve.CurveTextMarker.TextBoxStyle = TextBoxStyle.NoBox;

            bCurve = chart1.NewCurve<LineCurve>();
            bCurve.LineStyle = ZenveNo.IaGraph.LineStyle.Dashed;
            bCurve.CurveTextMarker.Text = ImpCommon.Resources.StringB;
            bCurve.CurveTextMarker.TextBoxStyle = TextBoxStyle.NoBox;

            phCurve = chart1.NewCurve<LineCurve>();
            phCurve.LineStyle = ZenveNo.IaGraph.LineStyle.Dotted;
            phCurve.CurveTextMarker.Text = ImpCommon.Resources.StringPh;
            phCurve.CurveTextMarker.TextBoxStyle = TextBoxStyle.NoBox;

            absCurve = chart1.NewCurve<LineCurve>();
            backgroundCurve = chart1.NewCurve<FilledCurve>();
            frameCurve = chart1.NewCurve<LineCurve>();

            normativeBackground = chart1.NewCurve<FilledCurve>();
            normativeFrame = chart1.NewCurve<LineCurve>();
            wbTympNormCurve = chart1.NewCurve<FilledCurve>();

            // Only the band's second colour carries the ear tint set by the EarSide setter; the
            // first stays transparent.
            backgroundCurve.Color = Color.Transparent;
            coordinateSystem = chart1.NewCoordinateSystem();

            // A second coordinate system gives the volume bar its own axis. ResizeGraph copies the
            // main Y range into it so both scale together.
            volCurve.CoordinateSystem = chart1.NewCoordinateSystem();

            yCurve.CoordinateSystem = coordinateSystem;
            gCurve.CoordinateSystem = coordinateSystem;
            bCurve.CoordinateSystem = coordinateSystem;
            phCurve.CoordinateSystem = coordinateSystem;
            absCurve.CoordinateSystem = coordinateSystem;
            backgroundCurve.CoordinateSystem = coordinateSystem;
            frameCurve.CoordinateSystem = coordinateSystem;
            normativeBackground.CoordinateSystem = coordinateSystem;
            normativeFrame.CoordinateSystem = coordinateSystem;
            // The marker uses the main coordinate system, so the X it reports in MarkerMoved is in
            // daPa.
            bottomMarker = chart1.NewPointMarker(true, false, ContentAlignment.TopCenter);
            bottomMarker.CoordinateSystem = coordinateSystem;
            wbTympNormCurve.CoordinateSystem = coordinateSystem;

            // Translucent gray (alpha 60) for both edges of the norm band.
            wbTympNormCurve.Color = Color.FromArgb(60, Color.Gray);
            wbTympNormCurve.Color2 = Color.FromArgb(60, Color.Gray);

            backgroundCurve.DataList.Clear();
            backgroundCurve.DataList2.Clear();
            // The starting band spans -600 to 450 daPa and -0.5 to 5.5 on the Y axis. ResizeGraph
            // replaces these points whenever the axis changes.
            backgroundCurve.DataList.Add(new XYPoint(-600,
                                                     5.5));
            backgroundCurve.DataList.Add(new XYPoint(450,
                                                     5.5));
            backgroundCurve.DataList2.Add(new XYPoint(-600,
                                                      -0.5));
            backgroundCurve.DataList2.Add(new XYPoint(450,
                                                      -0.5));
            chart1.AddCurve(backgroundCurve);

            //Update after mouse is moved over the graph
            chart1.MouseEnter += bottomMarker_MarkerSelected;
            // Entering and leaving the chart toggle isSelected, which gates marker moves.
            chart1.MouseLeave += bottomMarker_MarkerDeselected;
            // Marker moves are turned into pressure requests for the test logic.
            bottomMarker.MarkerMoved += bottomMarker_MarkerMoved;

            GraphTitle = "";
            chart1.Location = new Point(0,
                                        0);
            chart1.Name = "chart1";
            chart1.ShowCoordinateSystems = true;
            // Provisional size only. The resize handler sets the real size and position for the
            // chosen layout.
            chart1.Size = new Size(tympControlPanel.Width,
                                   tympControlPanel.Height - 40 - (63));
            chart1.TabIndex = 0;
            chart1.Dock = DockStyle.None;
            chart1.CurvesInFront = true;

            Axis multAxis = coordinateSystem.XAxis;
            // The pressure axis stays at -600 to 450 daPa in every view. It has labels at -600,
            // -300 and 300, and ResizeGraph drops the -300 label on narrow charts.
            multAxis.Min = -600;
            multAxis.Max = 450;
            multAxis.SetUnits("daPa",
                              1);
            multAxis.Logarithmic = false;
            multAxis.LabelFormat = "0";
            multAxis.AddCustomLabel(-600,
                                    "-600");
            multAxis.AddCustomLabel(-300,
                                    "-300");
            multAxis.AddCustomLabel(300,
                                    "300");
            multAxis.SetAutoGrid(-600,
                                 300,
                                 3,
                                 ZenveNo.IaGraph.LineStyle.Dashed);
            multAxis.OrderIndex = -1;
            multAxis.AxisPlacement = Placement.Floating;
            multAxis.FloatingAxisLocation = 0;
            multAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            multAxis.TextPlacement = Placement.Bottom;

            // The main Y axis keeps its labels on the left. The volume axis puts its labels on the
            // right in InitVolumeCurves.
            Axis yAxis = coordinateSystem.YAxis;
            yAxis.TextPlacement = Placement.Left;
            yAxis.TextPlacementSide = Placement.Left;
            yAxis.LabelFormat = "0";
            yAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;

            tympControlPanel.Controls.Add(chart1);

            iconButtonUp.Image = ZenveNo.UI.Properties.Resources.Up_green_24x24;
            iconButtonDown.Image = ZenveNo.UI.Properties.Resources.Down_green_24x24;
            iconButtonUp.Click += iconButtonUp_Click;
            iconButtonDown.Click += iconButtonDown_Click;

            // Starting unit and range. UpdateCoordinateSystem, setPropeFrequency and ResizeGraph
            // replace them once a mode is known.
            coordinateSystem.YAxis.SetUnits("ml",
                                            1);
            yAxis.AxisPlacement = Placement.Floating;
            yAxis.FloatingAxisLocation = 0;
            yAxis.Min = -0.5;
            yAxis.Max = 3.5;

            // Colored point marker on x axis
            bottomMarker.PointType = ZenveNo.IaGraph.PointType.FilledTriangleUp;
            bottomMarker.PointSize = 15;
            bottomMarker.Color = Color.Black;

            // Add curve for tracing ear canal pressure
            manualModeTracer = chart1.NewCurve<PointsCurve>();
            // The tracer uses the main coordinate system so its points line up with the pressure
            // axis. It is placed on the chart only in manual mode.
            manualModeTracer.CoordinateSystem = coordinateSystem;
            manualModeTracer.PointSize = 3;
            manualModeTracer.PointType = ZenveNo.IaGraph.PointType.FilledCircle;
            manualModeTracer.Color = Color.Black;
            // The tracer starts with one default point. The removal worker trims points from the
            // front.
            manualModeTracer.DataList.Add(new XYPoint());

            // Add normative box
            normativeBackground.Color = Color.FromArgb(128,
                                                       240,
                                                       240,
                                                       240);
            normativeBackground.Color2 = Color.FromArgb(128,
                                                        240,
                                                        240,
                                                        240);
            // The box outline is drawn dash-dot-dot in black.
            normativeFrame.LineStyle = ZenveNo.IaGraph.LineStyle.DashDotDotDash;
            normativeFrame.Color = Color.Black;
            Name = ImpConstants.TympControlName;
            zoomIndex = TympZoomIndex.medium;

            frameCurve.Color = Colors.BackgroundColorDark;
            // The frame is added at 1.0 so it is drawn over the data curves.
            chart1.AddCurve(1.0,
                            frameCurve);

            // The workers get their DoWork handlers only when they are started, in SetManualMode
            // and bottomMarker_MarkerMoved.
            backgroundWorker = new BackgroundWorker();
            removeDefaultPoints = RemoveDefaultPoints_Worker;

            backgroundWorker_ManualtympSendPressure = new BackgroundWorker();
            manualtympSendPressure = ManualtypmSendPressure_DoWork;

            // Menu checks follow the show* flags. With only showY true at this point, only the Y
            // item starts checked.
            InitializeContextMenu();
            // tympFrequency is still Undefined, so this only clears the Y labels and redraws,
            // matching no layout case.
            UpdateCoordinateSystem();
            // showWBTympNormData starts false, so this only makes sure the norm band is off the
            // chart.
            UpdateWBTympNorms();

            // tympFrequency is still Undefined here, so the default branch sets a 226 Hz title.
            // SetTestName replaces it once a frequency is chosen.
            switch (tympFrequency)
            {
                case WBTSingleTympFrequency.WBTF226:
                    labelTympText.Text = ImpUIControls.Properties.Resources.StringTymp + " " +
                                         ImpUIControls.Properties.Resources._226_Hz;
                    break;
                case WBTSingleTympFrequency.WBTF678:
                    labelTympText.Text = ImpUIControls.Properties.Resources.StringTymp + " " +
                                         ImpUIControls.Properties.Resources._678_Hz;
                    break;
                case WBTSingleTympFrequency.WBTF800:
                    labelTympText.Text = ImpUIControls.Properties.Resources.StringTymp + " " +
                                         ImpUIControls.Properties.Resources._800_Hz;
                    break;
                case WBTSingleTympFrequency.WBTF1000:
                    labelTympText.Text = ImpUIControls.Properties.Resources.StringTymp + " " +
                                         ImpUIControls.Properties.Resources._1000_Hz;
                    break;
                case WBTSingleTympFrequency.ResonanceFrequency:
                    labelTympText.Text = String.Format(ImpUIControls.Properties.Resources.stringResonanceFrequency,
                                                       '-');
                    break;
                case WBTSingleTympFrequency.WBTAdultAbsorbance:
                    labelTympText.Text = ImpUIControls.Properties.Resources.StringAdultAbsorbannce;
                    break;
                case WBTSingleTympFrequency.WBTChildAbsorbance:
                    labelTympText.Text = ImpUIControls.Properties.Resources.StringChildAbsorbance;
                    break;
                case WBTSingleTympFrequency.WBTAbsorbance:
                    if (IsOlderThan6Months())
                        labelTympText.Text = ImpUIControls.Properties.Resources.StringAdultAbsorbannce;
                    else
                        labelTympText.Text = ImpUIControls.Properties.Resources.StringChildAbsorbance;
                    break;
                default:
                    labelTympText.Text = ImpUIControls.Properties.Resources.StringTymp + " " +
                                         ImpUIControls.Properties.Resources._226_Hz;
                    break;
            }

            // Both text fields are built up front. The resize handler decides which of them, if
            // either, is placed in the panel.
            textFieldLarge = new TympTextFieldLarge();
            textFieldLarge.Dock = DockStyle.None;
            textFieldLarge.SetEarSide(earSide);

            textFieldSmall = new TympTextFieldSmall();
            textFieldSmall.Dock = DockStyle.None;
            textFieldSmall.SetEarSide(earSide);

            // ResetTympText needs both text fields, so it must follow their creation.
            ResetTympText();
            ResetGraph();
            // currentTestIndex is still -1, so this returns at once if no test data is found for
            // it.
            UpdateNormativeBox();
        }

        
        private void UpdateTextFields(TympanometryTestDataLine testDataLine)
        {
            // A call from another thread is queued on the UI thread and this call returns at once.
            // The fields change only when the queued call runs.
            if(InvokeRequired)
            {
                UpdateTextFieldsDelegate d = UpdateTextFields;
                BeginInvoke(d,
                            testDataLine);
                return;
            }

            // Volume always gets two decimals; for example, 1.2 shows as "1.20".
            textFieldLarge.SetVolume(testDataLine.EarChannelVolume.ToString("0.00"));
            textFieldSmall.SetVolume(testDataLine.EarChannelVolume.ToString("0.00"));
            // A peak pressure of 32700 is treated the same as NaN, and a dash is shown in its
            // place.
            if (!double.IsNaN(testDataLine.PeakPressure) && testDataLine.PeakPressure != 32700)
            {
                // Peak pressure uses the default number format, so a fractional value keeps its
                // decimals.
                textFieldLarge.SetPressure(testDataLine.PeakPressure.ToString());
                textFieldSmall.SetPressure(testDataLine.PeakPressure.ToString());
            }
            else
            {
                textFieldLarge.SetPressure("-");
                textFieldSmall.SetPressure("-");
            }
            string format;
            if (!double.IsNaN(testDataLine.VolumeGradient))
            {
                // Gradients under 10 get one more digit; for example, 9.876 shows as "9.88" and
                // 12.34 shows as "12.3".
                if (testDataLine.VolumeGradient < 10.0)
                    format = "0.00";
                else
                    format = "0.0";
                textFieldLarge.SetGradient(testDataLine.VolumeGradient.ToString(format));
                textFieldSmall.SetGradient(testDataLine.VolumeGradient.ToString(format));
            }
            else
            {
                textFieldLarge.SetGradient("-");
                textFieldSmall.SetGradient("-");
            }
            // A NaN compliance shows a dash in both fields.
            if (!double.IsNaN(testDataLine.PeakCompliance))
            {
                textFieldLarge.SetCompliance(testDataLine.PeakCompliance.ToString("0.00"));
                textFieldSmall.SetCompliance(testDataLine.PeakCompliance.ToString("0.00"));
            }
            else
            {
                textFieldLarge.SetCompliance("-");
                textFieldSmall.SetCompliance("-");
            }
        }

        /// <summary>
        /// Sets the menu check marks from the show* flags and tympFrequency.
        /// </summary>
        private void InitializeContextMenu()
        {
            if (showY)
            {
                showYToolStripMenuItem.Checked = true;
            }
            else
            {
                showYToolStripMenuItem.Checked = false;
            }

            if (showG)
            {
                showGToolStripMenuItem.Checked = true;
            }
            else
            {
                showGToolStripMenuItem.Checked = false;
            }

            if (showB)
            {
                showBToolStripMenuItem.Checked = true;
            }
            else
            {
                showBToolStripMenuItem.Checked = false;
            }

            if (showPhase)
            {
                showPhaseToolStripMenuItem.Checked = true;
            }
            else
            {
                showPhaseToolStripMenuItem.Checked = false;
            }
            if (showCompensated)
            {
                showCompensatedToolStripMenuItem.Checked = true;
            }
            else
            {
                showCompensatedToolStripMenuItem.Checked = false;
            }
            // All seven frequency items are unchecked first, so at most one ends up checked, and
            // none while tympFrequency is Undefined.
            _226hzToolStripMenuItem.Checked = false;
            _678hzToolStripMenuItem.Checked = false;
            _800hzToolStripMenuItem.Checked = false;
            _1000hzToolStripMenuItem.Checked = false;
            resonanceFrequencyToolStripMenuItem.Checked = false;
            adultAvrg226HzTo2000HzToolStripMenuItem.Checked = false;
            childAvrg795HzTo2000HzToolStripMenuItem.Checked = false;

            switch (tympFrequency)
            {
                case WBTSingleTympFrequency.WBTF226:
                    _226hzToolStripMenuItem.Checked = true;
                    break;
                case WBTSingleTympFrequency.WBTF678:
                    _678hzToolStripMenuItem.Checked = true;
                    break;
                case WBTSingleTympFrequency.WBTF800:
                    _800hzToolStripMenuItem.Checked = true;
                    break;
                case WBTSingleTympFrequency.WBTF1000:
                    _1000hzToolStripMenuItem.Checked = true;
                    break;
                case WBTSingleTympFrequency.ResonanceFrequency:
                    resonanceFrequencyToolStripMenuItem.Checked = true;
                    break;
                case WBTSingleTympFrequency.WBTAdultAbsorbance:
                    adultAvrg226HzTo2000HzToolStripMenuItem.Checked = true;
                    break;
                case WBTSingleTympFrequency.WBTChildAbsorbance:
                    childAvrg795HzTo2000HzToolStripMenuItem.Checked = true;
                    break;
                // WBTAbsorbance checks the adult or child item by current age, which is the same
                // item contextMenuStrip1_Opening offers.
                case WBTSingleTympFrequency.WBTAbsorbance:
                    if (IsOlderThan6Months())
                        adultAvrg226HzTo2000HzToolStripMenuItem.Checked = true;
                    else
                        childAvrg795HzTo2000HzToolStripMenuItem.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Runs on the worker thread started by SetManualMode.
        /// </summary>
        private void RemoveDefaultPoints_Worker(object sender,
                                                DoWorkEventArgs e)
        {
            // A start with the tracer already released, or with manual mode already left, ends the
            // run at once.
            if (manualModeTracer == null)
                return;
            if (!isManualMode)
                return;
            try
            {
                // The loop keeps running after manual mode ends until the tracer has been drained.
                // It sleeps for a shorter time once 40 or more points have built up, so a backlog
                // empties faster.
                while (isManualMode || manualModeTracer.DataList.Count > 0)
                {
                    // RemoveDefaultPoints posts the removal to the UI thread and returns, so the
                    // count read next may not yet include it.
                    RemoveDefaultPoints();
                    // For example, with 55 points queued, the loop polls every 5 ms until fewer
                    // than 40 remain, then every 40 ms.
                    if (manualModeTracer.DataList.Count < 40)
                        System.Threading.Thread.Sleep(40);
                    else
                        System.Threading.Thread.Sleep(5);
                }
            }
            catch (Exception err)
            {
                // The error is wrapped with a message. BackgroundWorker catches exceptions thrown
                // in DoWork and passes them to RunWorkerCompleted, so they are not raised on the
                // UI thread.
                throw new Exception("Remove default ", err);
            }
        }

        /// <summary>
        /// Runs on its own worker thread. Each pass builds a fresh request from the latest
        /// desiredPosition and isRecording and hands it to the test logic for currentTestIndex.
        /// </summary>
        private void ManualtypmSendPressure_DoWork(object sender,
                                                   DoWorkEventArgs e)
        {
            // The flag is cleared before the pressure is sent. A marker move that arrives during
            // the send sets it again, so the loop sends the newest position without starting a
            // second worker.
            while (newDesiredPressureAvailebel)
            {
                newDesiredPressureAvailebel = false;

                ManualTympTestInfo infoTymp = new ManualTympTestInfo();
                infoTymp.desiredPressure = desiredPosition;
                infoTymp.isRecording = isRecording;
                logicManager.SetManualTestInfo(currentTestIndex,
                                               infoTymp);
            }
        }

        /// <summary>
        /// UI-thread side of the tracer drain. It removes the oldest point and redraws the chart.
        /// </summary>
        private void RemoveDefaultPoints()
        {
            if(InvokeRequired)
            {
                RemoveDefaultPointsDelegate d = RemoveDefaultPoints;
                BeginInvoke(d);
                return;
            }
            
            // An empty tracer has nothing to remove and causes no redraw.
            if (manualModeTracer.DataList.Count <= 0)
                return;
            manualModeTracer.DataList.RemoveAt(0);
            // DataChanged tells the curve its points changed before the chart redraws.
            manualModeTracer.DataChanged();
            
            chart1.UpdateUi();
        }

        /// <summary>
        /// Only sets the flag. It reaches the test logic with the next pressure request.
        /// </summary>
        public void StartRecording()
        {
            isRecording = true;
        }

        public void StopRecording()
        {
            isRecording = false;
        }

        /// <summary>
        /// Fills the curves from one matrix. It runs on the caller's thread, and the callers shown
        /// hold a lock on the matrix while it runs.
        /// </summary>
        public void AddNewData(WideBandTympTestDataMatrix data)
        {
            List<double> compliances, phase;
            List<double> pressures = data.Pressures;
            // Reset so that only the resonance branch sets it. SetTestName and ShowCurves read it
            // later.
            resonanceFrequency = Double.NaN;

            //settings changed while updating
            if(tympFrequency == WBTSingleTympFrequency.WBTAdultAbsorbance && !IsOlderThan6Months())
            {
                // For example, if the adult view is chosen and the client's age category changes
                // to a neonate category, the next draw switches to the child view and its
                // absorbance list.
                tympFrequency = WBTSingleTympFrequency.WBTChildAbsorbance;
            }
            if (tympFrequency == WBTSingleTympFrequency.WBTChildAbsorbance && IsOlderThan6Months())
            {
                tympFrequency = WBTSingleTympFrequency.WBTAdultAbsorbance;
            }

            // Each case picks the compliance and phase lists for the chosen mode and shows the
            // matching summary results. The absorbance views take the 226 Hz phase list, which
            // those views do not draw.
            switch (tympFrequency)
            {
                case WBTSingleTympFrequency.WBTF226:
                    compliances = data.Compliance226Hz;
                    phase = data.Phase226Hz;
                    SetText(data.WbtValues226Hz);
                    break;
                case WBTSingleTympFrequency.WBTF678:
                    compliances = data.Compliance678Hz;
                    phase = data.Phase678Hz;
                    SetText(data.WbtValues678Hz);
                    break;
                case WBTSingleTympFrequency.WBTF800:
                    compliances = data.Compliance800Hz;
                    phase = data.Phase800Hz;
                    SetText(data.WbtValues800Hz);
                    break;
                case WBTSingleTympFrequency.WBTF1000:
                    compliances = data.Compliance1000Hz;
                    phase = data.Phase1000Hz;
                    SetText(data.WbtValues1000Hz);
                    break;
                case WBTSingleTympFrequency.ResonanceFrequency:
                    // Only this branch records a resonance frequency. While it stays NaN,
                    // ShowCurves keeps the resonance curves off the chart.
                    resonanceFrequency = data.ResonanceFrequency;
                    compliances = data.ComplianceResonanceFrequency;
                    phase = data.PhaseResonanceFrequency;
                    SetText(data.WbtValuesResonanceFrequency);
                    break;
                case WBTSingleTympFrequency.WBTAdultAbsorbance:
                    compliances = data.Absorbance226_2k;
                    phase = data.Phase226Hz;
                    SetText(data.WbtValuesAdult);
                    break;
                case WBTSingleTympFrequency.WBTChildAbsorbance:
                    compliances = data.Absorbance795_2k;
                    phase = data.Phase226Hz;
                    SetText(data.WbtValuesChild);
                    break;
                case WBTSingleTympFrequency.WBTAbsorbance:
                    if (IsOlderThan6Months())
                    {
                        compliances = data.Absorbance226_2k;
                        phase = data.Phase226Hz;
                        SetText(data.WbtValuesAdult);
                    }
                    else
                    {
                        compliances = data.Absorbance795_2k;
                        phase = data.Phase226Hz;
                        SetText(data.WbtValuesChild);
                    }
                    break;
                // Undefined, or any other unlisted mode, gets empty lists and leaves the text
                // fields unchanged, so nothing is drawn.
                default:
                    compliances = new List<double>();
                    phase = new List<double>();
                    break;
            }

            // The admittance loop also reads phase by this count, so the phase list must be at
            // least as long as the chosen compliance list.
            int samples = compliances.Count;

            // Data from the other ear is not drawn. The curves are cleared instead, so the
            // previous ear's trace does not stay on screen.
            if (data.EarSide != earSide)
            {
                absCurve.DataList.Clear();
                yCurve.DataList.Clear();
                gCurve.DataList.Clear();
                bCurve.DataList.Clear();
                phCurve.DataList.Clear();
            }
            else
            {
                // Absorbance rebuilds only absCurve. The Y, G, B and phase lists keep their
                // earlier points, but ShowCurves does not add those curves in these views.
                if (tympFrequency == WBTSingleTympFrequency.WBTAdultAbsorbance
                    || tympFrequency == WBTSingleTympFrequency.WBTChildAbsorbance
                    || tympFrequency == WBTSingleTympFrequency.WBTAbsorbance)
                {
                    absCurve.DataList.Clear();

                    // The pressures and compliances lists are indexed in step. The pressure list
                    // must hold at least as many entries as the selected compliance list.
                    for (int i = 0;
                         i < samples;
                         i++)
                    {
                        absCurve.DataList.Add(new XYPoint(pressures[i],
                                                          compliances[i]));
                    }
                }
                else
                {
                    // The volume bar is emptied too. The callers shown put it back with
                    // SetEarVolume after this returns.
                    yCurve.DataList.Clear();
                    gCurve.DataList.Clear();
                    bCurve.DataList.Clear();
                    phCurve.DataList.Clear();
                    volCurve.DataList.Clear();
                    volCurve.DataList2.Clear();
                    double b, g;
                    // When compensated, the first sample is taken as the ear canal volume and
                    // subtracted, so the curve starts at zero. When uncompensated, nothing is
                    // subtracted and the first sample is kept in 'compensate' so that the
                    // normative box can be shifted up by the same amount.
                    double earVol = data.EarVolume;
                    // An empty sample list sets both the offset and the compensation to zero, so
                    // no index into the list is attempted.
                    if (compliances.Count == 0)
                        earVol = compensate = 0;
                    else if (showCompensated)
                    {
                        // For example, samples 1.2, 1.5 and 1.9 give Y points 0, 0.3 and 0.7 here.
                        // Uncompensated, they stay 1.2, 1.5 and 1.9, and compensate becomes 1.2.
                        earVol = compliances[0];
                        compensate = 0.0;
                    }
                    else
                    {
                        earVol = 0.0;
                        compensate = compliances[0];
                    }
                    for (int i = 0;
                         i < samples;
                         i++)
                    {
                        yCurve.DataList.Add(new XYPoint(pressures[i],
                                                        compliances[i] - earVol));
                        // Phase is drawn as given, in radians, and is not shifted by earVol.
                        phCurve.DataList.Add(new XYPoint(pressures[i],
                                                         phase[i]));
                        // Susceptance and conductance are split from the admittance magnitude
                        // using the phase in radians. Example: a magnitude of 1.0 with a phase of
                        // pi/2 gives b = 1.0 and g = 0.0.
                        b = (compliances[i] - earVol) * Math.Sin(phase[i]);
                        g = (compliances[i] - earVol) * Math.Cos(phase[i]);
                        gCurve.DataList.Add(new XYPoint(pressures[i],
                                                        g));
                        bCurve.DataList.Add(new XYPoint(pressures[i],
                                                        b));
                    }
                }
            }

            // Rebuilds the normative box with the compensate value just chosen, then redraws the
            // chart.
            UpdateNormativeBox();
            if (chart1 != null)
            {
                chart1.UpdateUi();
            }
        }

        /// <summary>
        /// Shows one result's summary values in both text fields.
        /// </summary>
        private void SetText(WideBandTympTestResult res)
        {
            MethodInvoker DataDelegate = null;

            if (InvokeRequired)
            {
                // DataDelegate is always null on entry, so a new closure over res is queued each
                // time. The queued call repeats the whole method on the UI thread.
                if (DataDelegate == null)
                {
                    DataDelegate = () => SetText(res);
                }
                BeginInvoke(DataDelegate);
                return;
            }
            else
            {
                // If either text field belongs to another thread, nothing is shown.
                if (textFieldLarge.InvokeRequired || textFieldSmall.InvokeRequired)
                {
                    return;
                }
            }

            // reset
            if (tympFrequency == WBTSingleTympFrequency.WBTAdultAbsorbance
                || tympFrequency == WBTSingleTympFrequency.WBTChildAbsorbance
                || tympFrequency == WBTSingleTympFrequency.WBTAbsorbance)
            {
                textFieldLarge.HideComplianceAndGradient();
                textFieldSmall.HideComplianceAndGradient();
            }
            else
            {
                // Equals is used because NaN.Equals(NaN) is true while NaN == NaN is false, so
                // this check does catch a missing value.
                if (res.Compliance.Equals(Double.NaN))
                {
                    textFieldLarge.SetCompliance("-");
                    textFieldSmall.SetCompliance("-");
                }
                else
                {
                    // F1 keeps one decimal; for example, 0.84 shows as "0.8".
                    textFieldLarge.SetCompliance(res.Compliance.ToString("F1"));
                    textFieldSmall.SetCompliance(res.Compliance.ToString("F1"));
                }

                // Gradient.None always shows a dash. Volume and Pressure show their own value from
                // the result.
                if (currentGradient == Gradient.None)
                {
                    textFieldLarge.SetGradient("-");
                    textFieldSmall.SetGradient("-");
                }
                else if (currentGradient == Gradient.Volume)
                {
                    if (res.VolumeGradient.Equals(Double.NaN))
                    {
                        textFieldLarge.SetGradient("-");
                        textFieldSmall.SetGradient("-");
                    }
                    else
                    {
                        textFieldLarge.SetGradient(res.VolumeGradient.ToString("F1"));
                        textFieldSmall.SetGradient(res.VolumeGradient.ToString("F1"));
                    }
                }
                else if (currentGradient == Gradient.Pressure)
                {
                    if (res.PressureGradient.Equals(Double.NaN))
                    {
                        textFieldLarge.SetGradient("-");
                        textFieldSmall.SetGradient("-");
                    }
                    else
                    {
                        // The pressure gradient is shown in whole daPa; for example, 87.6 shows as
                        // "88".
                        textFieldLarge.SetGradient(res.PressureGradient.ToString("0"));
                        textFieldSmall.SetGradient(res.PressureGradient.ToString("0"));
                    }
                }
            }

            // A tymp peak pressure of 32700 is treated as no result, the same as NaN.
            if (res.TympPeakPressure.Equals(Double.NaN) || res.TympPeakPressure == 32700)
            {
                textFieldLarge.SetPressure("-");
                textFieldSmall.SetPressure("-");
            }
            else
            {
                // F0 shows whole daPa; for example, -37.8 shows as "-38".
                textFieldLarge.SetPressure(res.TympPeakPressure.ToString("F0"));
                textFieldSmall.SetPressure(res.TympPeakPressure.ToString("F0"));
            }

            if (res.Volume.Equals(Double.NaN))
            {
                textFieldLarge.SetVolume("-");
                textFieldSmall.SetVolume("-");
            }
            else
            {
                // Volume keeps one decimal, unlike the two decimals UpdateTextFields uses.
                textFieldLarge.SetVolume(res.Volume.ToString("F1"));
                textFieldSmall.SetVolume(res.Volume.ToString("F1"));
            }
        }

        /// <summary>
        /// Each zoom step doubles the ratio, from 0.5 at small to 16 at xxxlarge, and the ZoomRatio
        /// setter rescales and stores it. An index outside these cases leaves the ratio as it was.
        /// </summary>
        private void ScaleGraph()
        {
            switch (zoomIndex)
            {
                case TympZoomIndex.small:
                    ZoomRatio = 0.5;
                    break;
                case TympZoomIndex.medium:
                    ZoomRatio = 1;
                    break;
                case TympZoomIndex.large:
                    ZoomRatio = 2;
                    break;
                case TympZoomIndex.xlarge:
                    ZoomRatio = 4;
                    break;
                case TympZoomIndex.xxlarge:
                    ZoomRatio = 8;
                    break;
                case TympZoomIndex.xxxlarge:
                    ZoomRatio = 16;
                    break;
            }
        }

        /// <summary>
        /// Marks wizard mode, so the context menu is left alone when it opens, then redraws.
        /// </summary>
        public void LoadedByDisplayWizard()
        {
            isInDisplayWizard = true;
            chart1.UpdateUi();
        }

        /// <summary>
        /// Leaves wizard mode, attaches the menu again and enables the zoom buttons that the list
        /// overload of LoadedByDisplayWizard disables.
        /// </summary>
        public void UnloadedByDisplayWizard()
        {
            isInDisplayWizard = false;
            ContextMenuStrip = contextMenuStrip1;
            iconButtonDown.Enabled = true;
            iconButtonUp.Enabled = true;
        }

        /// <summary>
        /// Mirrors the three ear flags onto the ear menu items.
        /// </summary>
        private void UpdateContextMenu()
        {
            leftToolStripMenuItem.Checked = showLeft;
            rightToolStripMenuItem.Checked = showRight;
            showSelectedToolStripMenuItem.Checked = showSelectedEar;
        }

        /// <summary>
        /// earSide is set directly first. OnChangeSelectedEar then assigns it again through the
        /// EarSide property, which also tints the background, and it reloads the curves.
        /// </summary>
        internal void leftToolStripMenuItem_Click(Object sender,
                                                  EventArgs e)
        {
            earSide = EarSide.Left;
            showLeft = true;
            showRight = false;
            showSelectedEar = false;
            OnChangeSelectedEar(EarSide.Left);
            UpdateContextMenu();
        }

        internal void rightToolStripMenuItem_Click(Object sender,
                                                   EventArgs e)
        {
            earSide = EarSide.Right;
            showLeft = false;
            showRight = true;
            showSelectedEar = false;
            OnChangeSelectedEar(EarSide.Right);
            UpdateContextMenu();
        }

        /// <summary>
        /// Passing Both here, with showSelectedEar already set, makes the control show Both until
        /// the next ear change arrives.
        /// </summary>
        internal void showSelectedToolStripMenuItem_Click(Object sender,
                                                          EventArgs e)
        {
            showLeft = false;
            showRight = false;
            showSelectedEar = true;
            OnChangeSelectedEar(EarSide.Both);
            UpdateContextMenu();
        }

        /// <summary>
        /// Unlike the EarSide property, this only stores the side. It does no tint, recolour or
        /// redraw.
        /// </summary>
        public void ChangeSelectedEar(EarSide side)
        {
            earSide = side;
        }

        /// <summary>
        /// Sets the main Y axis range, units and labels for the current mode, then redraws.
        /// backgroundCurve uses coordinateSystem, so this is the axis the tymp curves use.
        /// </summary>
        private void UpdateCoordinateSystem()
        {
            Axis yAxis = backgroundCurve.CoordinateSystem.YAxis;
            yAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            yAxis.ClearLabels();

            switch (tympFrequency)
            {
                case WBTSingleTympFrequency.WBTF226:
                case WBTSingleTympFrequency.WBTF678:
                case WBTSingleTympFrequency.WBTF800:
                case WBTSingleTympFrequency.WBTF1000:
                case WBTSingleTympFrequency.ResonanceFrequency:
                    // For example, zoom 2 gives a range of -1 to 11. The menu handlers then call
                    // ResizeGraph, which replaces this range and its labels with aspect-based
                    // values.
                    yAxis.Min = -0.5 * zoomRatio;
                    yAxis.Max = 5.5 * zoomRatio;
                    string mayBeRad = "";
                    // Phase shares this axis, so the unit text gains a radian suffix while phase
                    // is shown.
                    if (showPhase)
                        mayBeRad = " & " + ImpUIControls.Properties.Resources.stringRadian;
                    // 226 Hz is labelled in ml, while the other probe frequencies and resonance
                    // use mmho, as in setPropeFrequency.
                    if (tympFrequency == WBTSingleTympFrequency.WBTF226)
                        yAxis.SetUnits(ImpUIControls.Properties.Resources.StringMl + mayBeRad, 1);
                    else
                        yAxis.SetUnits(ImpUIControls.Properties.Resources.StringMmho + mayBeRad, 1);
                    yAxis.AddLabels(0, (int) yAxis.Max, (int) yAxis.Max);
                    break;
                case WBTSingleTympFrequency.WBTAdultAbsorbance:
                case WBTSingleTympFrequency.WBTChildAbsorbance:
                case WBTSingleTympFrequency.WBTAbsorbance:
                    yAxis.TextPlacement = Placement.Left;
                    yAxis.TextPlacementSide = Placement.Floating;
                    yAxis.AxisPlacement = Placement.Floating;
                    // Absorbance runs from -0.1 to 1.1, with percentage labels every 20% from 0%
                    // to 100%.
                    yAxis.Min = -0.1;
                    yAxis.Max = 1.1;
                    if (useLargeString)
                        yAxis.SetUnits(ImpUIControls.Properties.Resources.StringAbsorbance, 1);
                    else
                        yAxis.SetUnits(ImpUIControls.Properties.Resources.StringAbsorbanceShort, 1);

                    yAxis.AddCustomLabel(0,
                                         "0%");
                    yAxis.AddCustomLabel(0.2,
                                         "20%");
                    yAxis.AddCustomLabel(0.4,
                                         "40%");
                    yAxis.AddCustomLabel(0.6,
                                         "60%");
                    yAxis.AddCustomLabel(0.8,
                                         "80%");
                    yAxis.AddCustomLabel(1,
                                         "100%");
                    break;
            }
            chart1.UpdateUi();
        }

        /// <summary>
        /// Switches the manual pressure mode on or off.
        /// </summary>
        public void SetManualMode(bool isManual)
        {
            // A repeated call with the same value changes nothing.
            if (isManual == isManualMode)
                return;

            // Set before UpdateGraph below, so the rebuilt chart already includes the marker and
            // tracer.
            isManualMode = isManual;

            if (isManual)
            {
                // Manual mode forces the uncompensated view. The previous choice is saved so it
                // can be restored when manual mode ends.
                oldShowCompensated = showCompensated;
                ShowCompensated = false;
                // An empty list rebuilds the chart with empty curves and no volume bar.
                UpdateGraph(new List<TympanometryTestDataLine>());

                // The check keeps the tracer from being added twice, since UpdateGraph may already
                // have added it.
                if (!chart1.CurveExist(manualModeTracer))
                    chart1.AddCurve(-10,
                                    manualModeTracer);

                chart1.AddMarker(bottomMarker);
                // Each new manual session starts with recording off.
                isRecording = false;

                // If a drain run from an earlier session is still busy, no second run is started.
                if (!backgroundWorker.IsBusy)
                {
                    // The handler is detached before it is attached, so repeated mode changes
                    // never register it twice and one run never executes twice.
                    backgroundWorker.DoWork -= (removeDefaultPoints);
                    backgroundWorker.DoWork += (removeDefaultPoints);
                    backgroundWorker.RunWorkerAsync();
                }
            }
            else
            {
                // Restores the compensated choice saved when manual mode began.
                ShowCompensated = oldShowCompensated;
                if (chart1.MarkerExist(bottomMarker))
                {
                    chart1.RemoveMarker(bottomMarker);
                }
                if (chart1.CurveExist(manualModeTracer))
                {
                    chart1.RemoveCurve(manualModeTracer);
                }
                // The drain worker still runs until the tracer is empty, because its loop
                // condition also checks the point count.
                chart1.UpdateUi();
            }
        }

        private void bottomMarker_MarkerMoved(XYPoint position)
        {
            // The marker only responds while the mouse is over the chart, as tracked by the
            // MouseEnter and MouseLeave handlers.
            if (!isSelected)
                return;

            // The requested pressure is clamped to the MinPressure..MaxPressure range before it is
            // sent to the test logic.
            if (position.X < MinPressure)
                position.X = MinPressure;
            if (position.X > MaxPressure)
                position.X = MaxPressure;

            // For example, with limits -400 and 200, a marker at -512.7 becomes -400 and one at
            // 150.9 is truncated to 150. With both limits left at 0, every request is 0.
            desiredPosition = ((int) position.X);
            newDesiredPressureAvailebel = true;

            // Detaching before attaching keeps exactly one registration of the handler however
            // often the marker moves.
            backgroundWorker_ManualtympSendPressure.DoWork -= manualtympSendPressure;
            backgroundWorker_ManualtympSendPressure.DoWork += manualtympSendPressure;

            // If the worker is already sending, it sees the flag set above and sends the new
            // position on its next pass.
            if (!backgroundWorker_ManualtympSendPressure.IsBusy)
                backgroundWorker_ManualtympSendPressure.RunWorkerAsync();
        }

        /// <summary>
        /// Only stores the flag. The curve appears or disappears at the next ShowCurves.
        /// </summary>
        public void ShowPhase(bool show)
        {
            showPhase = show;
        }

        public void ShowAbsorbance(bool show)
        {
            showAbsorbance = show;
        }

        public void ShowY(bool show)
        {
            showY = show;
        }

        public void ShowG(bool show)
        {
            showG = show;
        }

        public void ShowB(bool show)
        {
            showB = show;
        }

        #region ZoomFunctions

        private void iconButtonDown_Click(Object sender,
                                          EventArgs e)
        {
            // A step down always makes a step up possible again.
            iconButtonUp.Enabled = true;
            // Zoom steps through the TympZoomIndex enum values. The buttons are disabled at the
            // ends so the index stays inside the range that ScaleGraph handles.
            zoomIndex = zoomIndex - 1;
            if (zoomIndex <= 0)
            {
                iconButtonDown.Enabled = false;
            }

            ScaleGraph();
        }

        private void iconButtonUp_Click(Object sender,
                                        EventArgs e)
        {
            iconButtonDown.Enabled = true;
            // Stepping up re-enables the down button first, so the buttons can never both be
            // disabled by the buttons alone.
            zoomIndex = zoomIndex + 1;
            if (zoomIndex >= TympZoomIndex.xxxlarge)
            {
                iconButtonUp.Enabled = false;
            }

            ScaleGraph();
        }

        /// <summary>
        /// Absorbance views hide both buttons whatever is passed, since their axis is fixed and
        /// ignores zoom.
        /// </summary>
        public void SetZoomVisible(bool visible)
        {
            if (tympFrequency == WBTSingleTympFrequency.WBTAdultAbsorbance
                || tympFrequency == WBTSingleTympFrequency.WBTChildAbsorbance
                || tympFrequency == WBTSingleTympFrequency.WBTAbsorbance)
            {
                iconButtonUp.Visible = false;
                iconButtonDown.Visible = false;
            }
            else
            {
                iconButtonUp.Visible = visible;
                iconButtonDown.Visible = visible;
            }
        }

        public void SetZoomEnable(bool enableUp,
                                  bool enableDown)
        {
            iconButtonUp.Enabled = enableUp;
            iconButtonDown.Enabled = enableDown;
        }

        #endregion

        #region TympFunctions

        /// <summary>
        /// Redraws the chart, moving to the UI thread first when needed.
        /// </summary>
        private void UpdateUI()
        {
            if (InvokeRequired)
            {
                UpdateDelegate DataDelegate = UpdateUI;
                BeginInvoke(DataDelegate);
                return;
            }
            chart1.UpdateUi();
        }

        /// <summary>
        /// Sets up the volume bar's right-hand ml axis and adds the bar to the chart. For example,
        /// a chart 600 px wide gives 10 px bars, and one 300 px wide gives 7 px bars.
        /// </summary>
        private void InitVolumeCurves()
        {
            // The bar width is 1/60 of the chart width, but never less than 7 pixels.
            volCurve.BarWidth = Math.Max(chart1.Width/60,
                                         7);
            volCurve.Color = Colors.Red;
            Axis axis = volCurve.CoordinateSystem.YAxis;
            axis.TextPlacement = Placement.Right;
            axis.TextPlacementSide = Placement.Right;
            // Same range as the starting band. ResizeGraph later copies the main range over it.
            axis.Min = -0.5;
            axis.Max = 5.5;
            axis.LabelFormat = "0";
            axis.SetUnits("ml",
                          1);
            axis.AxisPlacement = Placement.Floating;
            axis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            Axis volumeXAxis = volCurve.CoordinateSystem.XAxis;
            volumeXAxis.Min = -600;
            volumeXAxis.Max = 450;
            volumeXAxis.AxisPlacement = Placement.Floating;

            int dV = 3;
            axis.AddLabels(0,
                           dV,
                           dV);
            chart1.AddCurve(volCurve);
        }

        /// <summary>
        /// The earSide parameter hides the field of the same name and is used only to pick the bar
        /// colour.
        /// </summary>
        public void SetEarVolume(double value,
                                 EarSide earSide)
        {
            volume = value;
            // A positive volume is ignored while the volume graph is hidden. A volume of zero or
            // less still clears the bar and redraws it.
            if (value > 0)
                if (!showVolumeGraph)
                    return;

            // For example, 1.3 with the volume graph hidden returns before this line and keeps the
            // old bar. A value of 0 gets here and replaces the bar with a zero bar.
            volCurve.DataList.Clear();
            // The volume bar is placed at an X of 375 daPa, to the right of the tymp data inside
            // the 450 axis maximum.
            volCurve.DataList.Add(new XYPoint(375,
                                              value));

            // Left is drawn blue; Right, Both and any other value are drawn red.
            if (earSide == EarSide.Left)
                volCurve.Color = Colors.Blue;
            else
                volCurve.Color = Colors.Red;

            // SetupNormativeBox ends with a chart redraw, which also shows the new bar.
            SetupNormativeBox();
        }

        public void UpdateGraph(List<TympanometryTestDataLine> testDataLines)
        {
            // The chart is cleared and rebuilt with an explicit z-order: the background sits
            // furthest back, the normative area and frame are next, the tracer at -10 follows, and
            // the frame is in front at 1.0.
            InitializeUsercontrol();
            chart1.ClearAll();
            volCurve.Dispose();
            volCurve.DataList.Clear();
            chart1.AddCurve(-100,
                            backgroundCurve);
            chart1.AddCurve(volCurve);
            if (normativeBoxVisable)
            {
                chart1.AddCurve(-50,
                                normativeBackground);
                chart1.AddCurve(-49,
                                normativeFrame);
            }
            chart1.AddCurve(1.0,
                            frameCurve);
            if (isManualMode)
            {
                chart1.AddMarker(bottomMarker);
                chart1.AddCurve(-10,
                                manualModeTracer);
            }
            // An empty list leaves no volume bar. Otherwise the first line decides the bar, which
            // is zero when that line is from the other ear.
            if (testDataLines.Count != 0)
            {
                if (testDataLines[0].earSide == earSide)
                {
                    SetEarVolume(testDataLines[0].EarChannelVolume,
                                 testDataLines[0].earSide);
                }
                else
                {
                    SetEarVolume(0,
                                 earSide);
                }
            }
            // Invalidate(true) repaints the chart together with any child controls.
            chart1.Invalidate(true);
        }

        /// <summary>
        /// Empties the curve data and hides the curve labels without redrawing. The volume bar and
        /// text fields stay as they are.
        /// </summary>
        public void ResetGraph()
        {
            if (InvokeRequired)
            {
                ResetGraph_Delegate DataDelegate = ResetGraph;
                BeginInvoke(DataDelegate);
            }
            else
            {
                absCurve.DataList.Clear();
                yCurve.DataList.Clear();
                gCurve.DataList.Clear();
                bCurve.DataList.Clear();
                phCurve.DataList.Clear();
                yCurve.TextMarkerVisible = false;
                gCurve.TextMarkerVisible = false;
                bCurve.TextMarkerVisible = false;
                phCurve.TextMarkerVisible = false;
            }
        }

        /// <summary>
        /// Only the Y unit changes; range and labels are set elsewhere. For example, 226 gives ml,
        /// and 678, 800, 1000 or 22000 give mmho.
        /// </summary>
        public void setPropeFrequency(int value)
        {
            if (value == 226)
            {
                coordinateSystem.YAxis.SetUnits(ImpUIControls.Properties.Resources.StringMl,
                                                1);
            }
            else
            {
                coordinateSystem.YAxis.SetUnits(ImpUIControls.Properties.Resources.StringMmho,
                                                1);
            }
        }

        public void ResizeGraph()
        {
            Size parentSize;
            parentSize = tympControlPanel.Size;
            // A panel lower than 35 px leaves the axes as they were.
            if (parentSize.Height < 35)
                return;

            // The Y range grows with the chart's aspect ratio and the zoom ratio, and is capped at
            // 88. Example: a 730x330 chart at zoom 1 gives 300/(700*2/7) = 1.5, so the axis runs
            // from about -0.14 to 1.5 and the labels fall at whole units from 0 to 1.
            double height = ((chart1.Height - 30)/((chart1.Width - 30)*(2.0/7))*zoomRatio);
            if (height > 88)
                height = 88;
            // The bottom margin is one eleventh of the top; for example, a height of 5.5 gives an
            // offset of -0.5.
            double offset = -(height/11.0);
            int vinterval = (int) (height);

            // At zoom 8 and 16 the label interval is halved or quartered, so more than one grid
            // line still appears on the taller axis.
            if (zoomRatio == 8)
                vinterval = (int) (height/2);
            if (zoomRatio == 16)
                vinterval = (int) (height/4);

            // Absorbance is a fraction from 0 to 1, so it uses a fixed axis and ignores both zoom
            // and aspect.
            if (tympFrequency == WBTSingleTympFrequency.WBTAdultAbsorbance
                || tympFrequency == WBTSingleTympFrequency.WBTChildAbsorbance
                || tympFrequency == WBTSingleTympFrequency.WBTAbsorbance)
            {
                height = 1.1;
                offset = -0.1;
                vinterval = 5;
            }

            // The labels and grid stop at the whole-number part of the axis maximum. The
            // fractional top is left without a label.
            var floor = (int) height;
            Axis xAxis = coordinateSystem.XAxis;
            xAxis.ClearLabels();
            xAxis.AddCustomLabel(-600,
                                 "-600");
            // Charts 170 px wide or less drop the -300 label and the unit text to save room.
            if (chart1.Width > 170)
            {
                xAxis.AddCustomLabel(-300,
                                     "-300");
                xAxis.SetUnits(ImpUIControls.Properties.Resources.StringDapa,
                               1);
            }
            else
            {
                xAxis.SetUnits("",
                               1);
            }
            xAxis.AddCustomLabel(300,
                                 "300");

            Axis yAxis = coordinateSystem.YAxis;
            yAxis.Max = height;
            maxY = height;
            yAxis.Min = offset;

            // The volume axis copies the main range so the bar and the curves share one scale.
            volCurve.CoordinateSystem.YAxis.Max = height;
            volCurve.CoordinateSystem.YAxis.Min = offset;

            // The background band and the frame are rebuilt to cover exactly the new axis range.
            backgroundCurve.DataList.Clear();
            backgroundCurve.DataList2.Clear();
            backgroundCurve.DataList.Add(new XYPoint(-600,
                                                     yAxis.Max));
            backgroundCurve.DataList.Add(new XYPoint(450,
                                                     yAxis.Max));
            backgroundCurve.DataList2.Add(new XYPoint(-600,
                                                      yAxis.Min));
            backgroundCurve.DataList2.Add(new XYPoint(450,
                                                      yAxis.Min));

            frameCurve.DataList.Clear();
            frameCurve.DataList.Add(new XYPoint(-600,
                                                yAxis.Max));
            frameCurve.DataList.Add(new XYPoint(450,
                                                yAxis.Max));
            frameCurve.DataList.Add(new XYPoint(450,
                                                yAxis.Min));
            frameCurve.DataList.Add(new XYPoint(-600,
                                                yAxis.Min));
            frameCurve.DataList.Add(new XYPoint(-600,
                                                yAxis.Max));

            // In absorbance views the percentage labels set by UpdateCoordinateSystem stay; only
            // the grid below is rebuilt.
            if (tympFrequency != WBTSingleTympFrequency.WBTAdultAbsorbance
                &&
                tympFrequency != WBTSingleTympFrequency.WBTChildAbsorbance
                && tympFrequency != WBTSingleTympFrequency.WBTAbsorbance)
            {
                yAxis.ClearLabels();
                yAxis.AddLabels(0,
                                floor,
                                vinterval);
            }

            yAxis.ClearGridLines();
            yAxis.SetAutoGrid(0,
                              floor,
                              vinterval,
                              ZenveNo.IaGraph.LineStyle.Continuous);
        }

        /// <summary>
        /// Wired to the chart's MouseEnter in Initialize, not to a marker event.
        /// </summary>
        private void bottomMarker_MarkerSelected(object sender,
                                                 EventArgs e)
        {
            isSelected = true;
        }

        private void bottomMarker_MarkerDeselected(object sender,
                                                   EventArgs e)
        {
            isSelected = false;
        }
        
        #endregion

        #region Properties

        /// <summary>
        /// Upper bound applied to requested manual pressures in bottomMarker_MarkerMoved.
        /// </summary>
        public int MaxPressure
        {
            get { return maxPressure; }
            set { maxPressure = value; }
        }

        /// <summary>
        /// Lower bound applied to requested manual pressures in bottomMarker_MarkerMoved.
        /// </summary>
        public int MinPressure
        {
            get { return minPressure; }
            set { minPressure = value; }
        }

        /// <summary>
        ///    Specify if the user has changed the tymp frequency manually
        /// </summary>
        public bool UserChangedTympFrequency
        {
            get { return userChangedTympFrequency; }
            set { userChangedTympFrequency = value; }
        }

        /// <summary>
        ///    Specify if the user has changed the visible curves manually
        /// </summary>
        public bool UserChangedVisibleCurves
        {
            get { return userChangedVisibleCurves; }
            set { userChangedVisibleCurves = value; }
        }

        /// <summary>
        /// The title appears only on the chart. Hiding it keeps graphTitle, so showing it again
        /// restores the text.
        /// </summary>
        public bool ShowGraphTitle
        {
            get { return showGraphTitle; }
            set
            {
                showGraphTitle = value;
                if (showGraphTitle)
                {
                    chart1.TitleText = graphTitle;
                }
                else
                {
                    chart1.TitleText = "";
                }
            }
        }

        public WBTSingleTympFrequency WideBandTympFrequency
        {
            get { return tympFrequency; }
            set
            {
                // The field is set before the handler runs, so SetTestName already uses the new
                // mode.
                tympFrequency = value;
                SetTestName();
                // Each change of frequency resets the view to compensated Y alone. This fires
                // ShowComenstaedChanged and writes the matrix slot.
                ShowCompensated = true;
                showB = false;
                showG = false;
                showPhase = false;

                switch (tympFrequency)
                {
                    case WBTSingleTympFrequency.WBTF226:
                        // Runs the handler a menu click would run, so the axis, zoom buttons,
                        // normative box and stored frequency follow. As a side effect,
                        // userChangedTympFrequency becomes true in each case except child
                        // absorbance, whose handler does not set it.
                        _226hzToolStripMenuItem_Click(new Object(),
                                                      new EventArgs());
                        setPropeFrequency(226);
                        break;
                    case WBTSingleTympFrequency.WBTF678:
                        _678hzToolStripMenuItem_Click(new Object(),
                                                      new EventArgs());
                        setPropeFrequency(678);
                        break;
                    case WBTSingleTympFrequency.WBTF800:
                        _800hzToolStripMenuItem_Click(new Object(),
                                                      new EventArgs());
                        setPropeFrequency(800);
                        break;
                    case WBTSingleTympFrequency.WBTF1000:
                        _1000hzToolStripMenuItem_Click(new Object(),
                                                       new EventArgs());
                        setPropeFrequency(1000);
                        break;
                    case WBTSingleTympFrequency.ResonanceFrequency:
                        resonanceFrequencyToolStripMenuItem_Click(new Object(),
                                                                  new EventArgs());
                        // A value other than 226 makes the Y unit mmho.
                        setPropeFrequency(22000);
                        break;
                    case WBTSingleTympFrequency.WBTAdultAbsorbance:
                        // The adult handler stores WBTAbsorbance rather than WBTAdultAbsorbance,
                        // so afterwards the view follows the age on each draw.
                        adultAvrg226HzTo2000HzToolStripMenuItem_Click(new Object(),
                                                                      new EventArgs());
                        break;
                    case WBTSingleTympFrequency.WBTChildAbsorbance:
                        childAvrg795HzTo2000HzToolStripMenuItem_Click(new Object(),
                                                                      new EventArgs());
                        break;
                    case WBTSingleTympFrequency.WBTAbsorbance:
                        if (IsOlderThan6Months())
                            adultAvrg226HzTo2000HzToolStripMenuItem_Click(new Object(),
                                                                          new EventArgs());
                        else
                            childAvrg795HzTo2000HzToolStripMenuItem_Click(new Object(),
                                                                          new EventArgs());
                        break;
                }
            }
        }

        /// <summary>
        /// Only absorbance views react. For example, in the child view with the age changed to
        /// Adult, the adult handler runs and tympFrequency becomes WBTAbsorbance.
        /// </summary>
        private void logicManager_ageCategoryChanged(AgeCategory age)
        {
            if (tympFrequency == WBTSingleTympFrequency.WBTAdultAbsorbance
                || tympFrequency == WBTSingleTympFrequency.WBTChildAbsorbance
                || tympFrequency == WBTSingleTympFrequency.WBTAbsorbance)
            {
                // Null sender and arguments are passed because the handlers do not read them.
                if (IsOlderThan6Months())
                    adultAvrg226HzTo2000HzToolStripMenuItem_Click(null,
                                                                  null);
                else
                    childAvrg795HzTo2000HzToolStripMenuItem_Click(null,
                                                                  null);
                UpdateWBTympNorms();
            }
        }

        private AgeCategory CurrentAgeCategory()
        {
            // A stored age category on the current data overrides the client's category, unless it
            // is AllAges.
            if (currentData != null &&
                currentData.AgeCategory != AgeCategory.AllAges)
                return currentData.AgeCategory;
            // Without stored data, or when the data says AllAges, the client's category from the
            // test logic decides.
            return logicManager.GetClientAgeCategory();
        }

        /// <summary>
        ///   Returns if subject is older than 6 months
        /// </summary>
        private bool IsOlderThan6Months()
        {
            AgeCategory age = CurrentAgeCategory();
            // The unknown category and AllAges are both treated as under 6 months, which selects
            // the child absorbance view.
            switch (age)
            {
                case AgeCategory.Neonate0m3m:
                case AgeCategory.Infant7m24m:
                case AgeCategory.Young3m6m:
                    return false;
                case AgeCategory.Adult:
                case AgeCategory.Child1:
                case AgeCategory.Child2:
                case AgeCategory.Youth:
                    return true;
                default:
                case AgeCategory.AllAges:
                    return false;
            }
        }

        /// <summary>
        ///    Is set by preTymp to let this control know if its a preTymp
        /// </summary>
        public bool IsSPTPreTymp
        {
            get { return isSPTPreTymp; }
            set { isSPTPreTymp = value; }
        }

        /// <summary>
        ///    Earside the control is showing data from.
        /// </summary>
        public EarSide EarSide
        {
            get { return earSide; }
            set
            {
                // Only the background tint follows the ear here. Curve colours, the title and the
                // text fields are changed by ColorChange.
                earSide = value;
                switch (earSide)
                {
                    case EarSide.Left:
                        // Alpha 30 keeps the tint faint behind the curves.
                        backgroundCurve.Color2 = Color.FromArgb(30,
                                                                Color.Blue);
                        break;
                    case EarSide.Right:
                        backgroundCurve.Color2 = Color.FromArgb(30,
                                                                Color.Red);
                        break;
                    case EarSide.Both:
                        backgroundCurve.Color2 = Color.FromArgb(30,
                                                                Color.Black);
                        break;
                }
                // The background curve is removed and added again at -100, so the new ear colour
                // takes effect while it stays behind every other curve.
                chart1.RemoveCurve(backgroundCurve);
                chart1.AddCurve(-100,
                                backgroundCurve);
                chart1.UpdateUi();
            }
        }

        /// <summary>
        /// Returns true if this control is currently showing data from a test that is running.
        /// </summary>
        public bool IsRunning
        {
            get { return isRunning; }
            set { isRunning = value; }
        }

        /// <summary>
        /// Iindex of test data this control is currently showing.
        /// </summary>
        public int CurrentTestIndex
        {
            // Stores the index only. TestIndex also loads the test through SetTestIndex.
            get { return currentTestIndex; }
            set { currentTestIndex = value; }
        }

        /// <summary>
        ///    Sets graph title to be used when clipboard copy graph and not stored in database.
        /// </summary>
        public string GraphTitle
        {
            get { return graphTitle; }
            set
            {
                graphTitle = value;
                if (ShowGraphTitle)
                {
                    chart1.TitleText = value;
                }
            }
        }

        /// <summary>
        /// Width of graph shown in this control.
        /// </summary>
        public int GraphWidth
        {
            // Client width of the chart, not of the whole control.
            get { return chart1.ClientRectangle.Width; }
        }

        /// <summary>
        /// height of graph shown in this control.
        /// </summary>
        public int GraphHeight
        {
            get { return chart1.ClientRectangle.Height; }
        }

        /// <summary>
        /// If true then the volume graph shown in this control will be visible,if false it will
        /// not be visible.
        /// </summary>
        public bool ShowVolumeGraph
        {
            get { return showVolumeGraph; }
            set
            {
                // Hiding replaces the bar with a zero bar coloured as the right ear. Showing again
                // leaves the bar empty until the next SetEarVolume.
                showVolumeGraph = value;
                if (!value)
                {
                    SetEarVolume(0, EarSide.Right);
                }
                chart1.UpdateUi();
            }
        }

        /// <summary>
        ///   Set if graph should autozoom
        /// </summary>
        public bool AutoZoom
        {
            get { return autoZoom; }
            set { autoZoom = value; }
        }

        /// <summary>
        ///    Specify the graph zoomratio, used for all tymp graphs.
        ///    The value is clamped between 0.5 and 16.
        /// </summary>
        public double ZoomRatio
        {
            get { return zoomRatio; }
            set
            {
                // The value is clamped to 0.5..16. The zoom is then stored per control number, and
                // any number other than 1 or 2 writes ZoomFactor3.
                if (zoomRatio != value)
                {
                    // The change check above runs before clamping. For example, setting 20 while
                    // already at 16 passes the check, clamps back to 16, and still resizes and
                    // fires ZoomFactorChanged; setting 0.25 gives 0.5.
                    if (value > 16)
                        value = 16;
                    if (value < 0.5)
                        value = 0.5;
                    zoomRatio = value;
                    ResizeGraph();
                    // Listeners receive the clamped value, after the axis has been resized.
                    if (ZoomFactorChanged != null)
                        ZoomFactorChanged(zoomRatio);
                    if (GetWideBandTympTestDataMatrix() != null)
                    {
                        if (tympControlNumber == 1)
                            GetWideBandTympTestDataMatrix().ZoomFactor1 = zoomRatio;
                        else if (tympControlNumber == 2)
                            GetWideBandTympTestDataMatrix().ZoomFactor2 = zoomRatio;
                        else
                            GetWideBandTympTestDataMatrix().ZoomFactor3 = zoomRatio;
                    }
                }
            }
        }

        /// <summary>
        ///    Specifies which curves to display/show in wide band tymp graphs
        /// </summary>
        public WbtViewingOption ViewingOption
        {
            get { return viewOption; }
            set
            {
                // Storing the option only reapplies the axis layout. Which curves show depends on
                // the show* flags.
                viewOption = value;
                UpdateCoordinateSystem();
            }
        }

        /// <summary>
        ///    Index of last tottal data test index list, performed test
        /// </summary>
        public int TestIndex
        {
            get { return currentTestIndex; }
            set
            {
                // Unlike CurrentTestIndex, this loads the test's settings and data through
                // SetTestIndex.
                currentTestIndex = value;
                SetTestIndex(currentTestIndex);
            }
        }

        /// <summary>
        ///    Specifies if the normative box should be visible
        /// </summary>
        public bool NormativeBoxVisable
        {
            get { return normativeBoxVisable; }
            set
            {
                // Only the frame is handled here; the fill belongs to NormativeAreaVisable.
                if (normativeBoxVisable != value)
                {
                    normativeBoxVisable = value;
                    if (normativeBoxVisable)
                    {
                        if (!chart1.CurveExist(normativeFrame))
                            chart1.AddCurve(-49,
                                            normativeFrame);
                    }
                    else
                    {
                        if (chart1.CurveExist(normativeFrame))
                            chart1.RemoveCurve(normativeFrame);
                    }
                }
                // The chart redraws even when the value did not change.
                chart1.UpdateUi();
            }
        }

        /// <summary>
        ///    Specifies if the normative area should be visible
        /// </summary>
        public bool NormativeAreaVisable
        {
            get { return normativeAreaVisable; }
            set
            {
                // No redraw happens here. UpdateNormativeBox sets this before NormativeBoxVisable,
                // so the latter's redraw shows both.
                normativeAreaVisable = value;

                normativeBackground.Color = Color.FromArgb(128,
                                                           240,
                                                           240,
                                                           240);
                normativeBackground.Color2 = Color.FromArgb(128,
                                                            240,
                                                            240,
                                                            240);

                if (normativeAreaVisable)
                {
                    if (!chart1.CurveExist(normativeBackground))
                    {
                        chart1.AddCurve(-50,
                                        normativeBackground);
                    }
                }
                else
                {
                    if (chart1.CurveExist(normativeBackground))
                    {
                        chart1.RemoveCurve(normativeBackground);
                    }
                }
            }
        }

        /// <summary>
        ///    Specifies min pressure et minimal volume and max pressure and maximal volume for normativeBox
        /// </summary>
        public void SetNormativeBox(int minPressure,
                                    int maxPressure,
                                    double minVolume,
                                    double maxVolume)
        {
            // Stores the corners, then rebuilds the box and redraws.
            normativeBoxMinPressure = minPressure;
            normativeBoxMaxPressure = maxPressure;
            normativeBoxMinVolume = minVolume;
            normativeBoxMaxVolume = maxVolume;
            SetupNormativeBox();
        }

        public void SetNormativeArea(IList<XYPoint> dataPoints)
        {
        }

        /// <summary>
        /// For example, a box from -100 to 50 daPa and 0.3 to 1.5, with compensate 1.2, is filled
        /// from 1.5 to 2.7 when uncompensated.
        /// </summary>
        private void SetupNormativeBox()
        {
            // In the uncompensated view the box is raised by 'compensate', the first raw sample,
            // so it sits over the uncompensated curve.
            if (showCompensated)
            {
                // DataList holds the top edge of the fill and DataList2 the bottom edge.
                normativeBackground.DataList.Clear();
                normativeBackground.DataList.Add(new XYPoint(normativeBoxMinPressure,
                                                             normativeBoxMaxVolume));
                normativeBackground.DataList.Add(new XYPoint(normativeBoxMaxPressure,
                                                             normativeBoxMaxVolume));
                normativeBackground.DataList2.Clear();
                normativeBackground.DataList2.Add(new XYPoint(normativeBoxMinPressure,
                                                              normativeBoxMinVolume));
                normativeBackground.DataList2.Add(new XYPoint(normativeBoxMaxPressure,
                                                              normativeBoxMinVolume));

                // Five points, with the first corner repeated to close the outline.
                normativeFrame.DataList.Clear();
                normativeFrame.DataList.Add(new XYPoint(normativeBoxMinPressure,
                                                        normativeBoxMaxVolume));
                normativeFrame.DataList.Add(new XYPoint(normativeBoxMaxPressure,
                                                        normativeBoxMaxVolume));
                normativeFrame.DataList.Add(new XYPoint(normativeBoxMaxPressure,
                                                        normativeBoxMinVolume));
                normativeFrame.DataList.Add(new XYPoint(normativeBoxMinPressure,
                                                        normativeBoxMinVolume));
                normativeFrame.DataList.Add(new XYPoint(normativeBoxMinPressure,
                                                        normativeBoxMaxVolume));
            }
            else
            {
                normativeBackground.DataList.Clear();
                normativeFrame.DataList.Clear();
                normativeBackground.DataList.Add(new XYPoint(normativeBoxMinPressure,
                                                             normativeBoxMaxVolume + compensate));
                normativeBackground.DataList.Add(new XYPoint(normativeBoxMaxPressure,
                                                             normativeBoxMaxVolume + compensate));
                normativeBackground.DataList2.Clear();
                normativeBackground.DataList2.Add(new XYPoint(normativeBoxMinPressure,
                                                              normativeBoxMinVolume + compensate));
                normativeBackground.DataList2.Add(new XYPoint(normativeBoxMaxPressure,
                                                              normativeBoxMinVolume + compensate));

                normativeFrame.DataList.Add(new XYPoint(normativeBoxMinPressure,
                                                        normativeBoxMaxVolume + compensate));
                normativeFrame.DataList.Add(new XYPoint(normativeBoxMaxPressure,
                                                        normativeBoxMaxVolume + compensate));
                normativeFrame.DataList.Add(new XYPoint(normativeBoxMaxPressure,
                                                        normativeBoxMinVolume + compensate));
                normativeFrame.DataList.Add(new XYPoint(normativeBoxMinPressure,
                                                        normativeBoxMinVolume + compensate));
                normativeFrame.DataList.Add(new XYPoint(normativeBoxMinPressure,
                                                        normativeBoxMaxVolume + compensate));
            }
            chart1.UpdateUi();
        }

        public void SettingsChanged()
        {
        }

        #endregion

        #region Observers

        public void LoadProtocol(string selectedTestName)
        {
        }

        public void OnStartTest(int testIndex,
                                int subIndex)
        {
            {
                // Only tests listed in AssociatedTests may drive this control; a start event for
                // any other test index is ignored, so the run state, ear side and colours stay as
                // they were.
                bool beTrustingIfThisIsWrongThePorgramCanNeverStopBeingMagic = false;
                foreach (int thisIsALie in AssociatedTests)
                {
                    if (thisIsALie == testIndex)
                    {
                        beTrustingIfThisIsWrongThePorgramCanNeverStopBeingMagic = true;
                        break;
                    }
                }
                if (!beTrustingIfThisIsWrongThePorgramCanNeverStopBeingMagic)
                {
                    return;
                }
            }

            // Only a wide-band test changes the index, run flag and ear below. The curve labels
            // further down are hidden for any associated test.
            TestData data = TestDataManager.Instance().GetTestData(testIndex);
            if (data.TestType == TestType.WideBandTympanometry)
            {
                currentTestIndex = testIndex;
                runThisTest = true;


                // When following the selected ear, the side comes from the test logic. A pinned
                // ear applies its own side, and with neither set the ear stays as it was.
                if (showSelectedEar)
                {
                    EarSide = LogicManager.Instance().Earside;
                }
                else
                {
                    if (showLeft)
                    {
                        EarSide = EarSide.Left;
                    }
                    else if (showRight)
                    {
                        EarSide = EarSide.Right;
                    }
                }
                // ColorChange recolours the curves and reloads the stored data for the ear.
                ColorChange();
            }
            // Curve labels stay hidden until ShowCurves next decides on them.
            yCurve.TextMarkerVisible = false;
            gCurve.TextMarkerVisible = false;
            bCurve.TextMarkerVisible = false;
            phCurve.TextMarkerVisible = false;
        }

        public void OnDataReady(int p)
        {
            if (InvokeRequired)
            {
                OnDataDelegate DataDelegate = OnDataReady;
                BeginInvoke(DataDelegate,
                            p);
                return;
            }

            // New data is ignored unless this control's test is running.
            if (!runThisTest)
                return;

            if (currentTestIndex != -1 &&
                LogicManager.Instance().GetTestSettings(currentTestIndex).Testtype == TestType.WideBandTympanometry)
            {
                TestData tempdata = TestDataManager.Instance().GetTestData(currentTestIndex);
                if (tempdata == null)
                {
                    return;
                }
                var data = (WideBandTympanometryTestData) tempdata;
                if (data == null || data.Results.Count == 0)
                {
                    return;
                }
                // Starts from the first matrix and ends on the last selected one, from either ear.
                // AddNewData then clears the curves if that matrix's ear does not match.
                WideBandTympTestDataMatrix matrix;
                matrix = data.Results[0];
                foreach (WideBandTympTestDataMatrix testMatrix in data.Results)
                {
                    if (testMatrix.IsSelected())
                    {
                        matrix = testMatrix;
                    }
                }
                // A matrix with no samples recorded yet is skipped.
                if (matrix.CurrentIndex == 0)
                {
                    return;
                }

                // The matrix is locked while it is read, so the drawn curves come from a single
                // consistent snapshot.
                lock (matrix)
                {
                    currentData = matrix;
                    AddNewData(matrix);
                    // A matrix from the other ear leaves a zero volume bar.
                    if (matrix.EarSide == earSide)
                        SetEarVolume(matrix.EarVolume,
                                     earSide);
                    else
                        SetEarVolume(0,
                                     earSide);

                    // The first data drawn also sets up the axis and curves and writes this
                    // control's choices into the matrix.
                    UpdateFirstTime(firstTime);
                }
            }
        }

        private void UpdateFirstTime(bool update)
        {
            if (update)
            {
                UpdateCoordinateSystem();
                ShowCurves();
                // Cleared here and never set again, so this setup runs once for the life of the
                // control.
                firstTime = false;
                // Setting the property again pushes the current choice into the selected data
                // matrix and sends the change event.
                ShowCompensated = showCompensated;
                WideBandTympTestDataMatrix selectedMatrix = GetWideBandTympTestDataMatrix();
                // A control number of 0 matches none of these slots.
                if (selectedMatrix != null && tympControlNumber == 1)
                    selectedMatrix.TympFreq1 = tympFrequency;
                if (selectedMatrix != null && tympControlNumber == 2)
                    selectedMatrix.TympFreq2 = tympFrequency;
                if (selectedMatrix != null && tympControlNumber == 3)
                    selectedMatrix.TympFreq3 = tympFrequency;
                UpdateTympViewSettings();
            }
        }

        public void OnTestDone(int testIndex,
                               int subIndex)
        {
            // Cleared first, so any later OnDataReady for this run is ignored while the stored
            // data is redrawn.
            runThisTest = false;
            UpdateTympGraph();
            SetTestName();
            UpdateTympFrequencySetting();
            ShowCurves();
        }

        public void OnSubTestDone(int testIndex)
        {
        }

        public void OnSubTestStart(int testIndex)
        {
        }

        public void OnTestChange(int testIndex)
        {
        }

        public void OnSettingsChanged(int testIndex,
                                      int subIndex)
        {
        }

        /// <summary>
        /// Empties the curve data without redrawing. The null checks cover curves already released
        /// by DisposeAllUIElements.
        /// </summary>
        public void InitializeUsercontrol()
        {
            if (absCurve != null)
            {
                absCurve.DataList.Clear();
            }
            if (yCurve != null)
            {
                yCurve.DataList.Clear();
            }
            if (gCurve != null)
            {
                gCurve.DataList.Clear();
            }
            if (bCurve != null)
            {
                bCurve.DataList.Clear();
            }
            if (phCurve != null)
            {
                phCurve.DataList.Clear();
            }
            if (volCurve != null)
            {
                volCurve.DataList.Clear();
                volCurve.DataList2.Clear();
            }
        }

        public void OnClose()
        {
        }

        public void OnChangeSelectedEar(
            EarSide
                side)
        {
            // The selected-ear mode takes the side passed in; otherwise a pinned right or left ear
            // wins. With none of the three flags set, the ear is left as it is.
            if (showSelectedEar)
            {
                EarSide = side;
            }
            else if (showRight)
            {
                EarSide = EarSide.Right;
            }
            else if (showLeft)
            {
                EarSide = EarSide.Left;
            }


            // Recolouring reloads the data for the new ear, and ShowCurves then rebuilds which
            // curves are on the chart.
            ColorChange();
            ShowCurves();
        }

        private void ColorChange()
        {
            var color = Color.Black;
            // Reads the EarSide property. Left is blue with the blue ear icon, Right is red with
            // the red icon, and Both is black with the icon hidden. Any other value is gray and
            // leaves the icon as it was.
            switch (EarSide)
            {
                case EarSide.Left:
                    color = Colors.Blue;
                    panelEarSymbol.BackgroundImage = ImpCommon.Resources.Ear_blue_24x24;
                    panelEarSymbol.Show();
                    break;
                case EarSide.Right:
                    color = Colors.Red;
                    panelEarSymbol.BackgroundImage = ImpCommon.Resources.Ear_red_24x24;
                    panelEarSymbol.Show();
                    break;
                case EarSide.Both:
                    color = Color.Black;
                    panelEarSymbol.Hide();
                    break;
                default:
                    color = Color.Gray;
                    break;
            }
            labelTympText.ForeColor = color;
            yCurve.Color = color;
            gCurve.Color = color;
            bCurve.Color = color;
            phCurve.Color = color;
            absCurve.Color = color;
            // UpdateTympGraph reloads the data for this ear, then SetTestName places the title and
            // icon for it.
            UpdateTympGraph();
            SetTestName();
            
            textFieldLarge.SetEarSide(EarSide);
            textFieldSmall.SetEarSide(EarSide);
            
            if (chart1 != null)
            {
                chart1.UpdateUi();
            }
        }

        public void Activate(int testIndex)
        {
            if (!runThisTest)
                return;
            // For example, with associated tests 3 and 5, Activate(5) shows test 5. Activate(7)
            // keeps the current index, or takes 3 if none has been set yet.
            if (AssociatedTests.Count != 0)
            {
                if (AssociatedTestsContains(testIndex))
                {
                    currentTestIndex = testIndex;
                }
                else if (currentTestIndex == -1)
                {
                    currentTestIndex = AssociatedTests[0];
                }
            }
            // With a pinned ear, that side is applied; otherwise the ear currently chosen in the
            // test logic is applied.
            if (!showSelectedEar)
            {
                if (showLeft)
                {
                    OnChangeSelectedEar(EarSide.Left);
                }
                if (showRight)
                {
                    OnChangeSelectedEar(EarSide.Right);
                }
            }
            else
            {
                OnChangeSelectedEar(LogicManager.Instance().Earside);
            }
        }

        public void DoPause(int testIndex,
                            int subtest,
                            int value)
        {
        }

        public void Deactivate()
        {
        }

        public void SetTestIndex(int testIndex)
        {
            // A negative index is ignored.
            if (testIndex < 0)
            {
                return;
            }
            if (LogicManager.Instance().GetTestSettings(testIndex).Testtype == TestType.WideBandTympanometry)
            {
                if (earSide == LogicManager.Instance().Earside)
                    OnChangeSelectedEar(earSide);
                // The gradient type is read before anything is drawn, so SetText and SetTextField
                // use it.
                currentGradient = ((WideBandTympanometrySettings) LogicManager.Instance().GetTestSettings(testIndex)).
                    Gradient;
                currentTestIndex = testIndex;
                // Draws the selected data, then sets the normative box, the stored frequency and
                // the visible-curve flags in that order.
                UpdateGraph();
                UpdateNormativeBox();
                UpdateTympFrequencySetting();
                UpdateSelectedCurves();
            }
        }

        /// <summary>
        /// Loads the show flags without redrawing. ShowCurves applies them later.
        /// </summary>
        public void UpdateSelectedCurves()
        {
            TestData tempData = TestDataManager.Instance().GetTestData(currentTestIndex);
            // When no data exists yet, the visible curves come from the test settings.
            if (tempData == null) // this will be true if its a new settings rule. Display selected settings.
            {
                if (testType == TestType.WideBandTympanometry)
                {
                    showY =
                        ((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(currentTestIndex)).ShowY;
                    showG =
                        ((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(currentTestIndex)).ShowG;
                    showB =
                        ((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(currentTestIndex)).ShowB;
                    showPhase =
                        ((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(currentTestIndex)).
                            ShowPhase;
                }
            } // if this data was performed earlyer, see if new settygs was performed in displaywizard and use them instead.
            else if (testType == TestType.WideBandTympanometry)
            {
                // Data that has already been recorded keeps its own view flags, unless the
                // settings were just changed.
                if (((WideBandTympanometrySettings) ((WideBandTympanometryTestData) tempData).GetTestSettings()).
                        SettingsJustChanged)
                {
                    var data = (WideBandTympanometryTestData) tempData;
                    showY =
                        ((WideBandTympanometrySettings) data.GetTestSettings()).ShowY;
                    showG =
                        ((WideBandTympanometrySettings) data.GetTestSettings()).ShowG;
                    showB =
                        ((WideBandTympanometrySettings) data.GetTestSettings()).ShowB;
                    showPhase =
                        ((WideBandTympanometrySettings) data.GetTestSettings()).
                            ShowPhase;
                }
            }
        }

        /// <summary>
        /// Draws each selected matrix for the current ear in list order, so the last selected one
        /// stays on the chart.
        /// </summary>
        private void UpdateGraph()
        {
            TestData testData = TestDataManager.Instance().GetTestData(currentTestIndex);
            if (testData == null)
            {
                return;
            }
            if (testType == TestType.WideBandTympanometry)
            {
                var temptympData = (WideBandTympanometryTestData) testData;
                foreach (WideBandTympTestDataMatrix data in temptympData.GetWideBandTestDataLine(earSide))
                {
                    if (data.IsSelected())
                    {
                        AddNewData(data);
                    }
                }
            }
        }

        public void SendMessageToControls(Object obj)
        {
        }

        public void ShowWarning(int subIndex,
                                string text,
                                int level)
        {
        }

        /// <summary>
        /// Both overloads empty the curve data and reset the text without redrawing. The index
        /// arguments are not read.
        /// </summary>
        public void ClearControl()
        {
            ClearControl(0,
                         0);
        }

        public void ClearControl(int testIndex,
                                 int subIndex)
        {
            if (absCurve != null)
            {
                absCurve.DataList.Clear();
            }
            if (yCurve != null)
            {
                yCurve.DataList.Clear();
            }
            if (gCurve != null)
            {
                gCurve.DataList.Clear();
            }
            if (bCurve != null)
            {
                bCurve.DataList.Clear();
            }
            if (phCurve != null)
            {
                phCurve.DataList.Clear();
            }
            if (volCurve != null)
            {
                volCurve.DataList.Clear();
                volCurve.DataList2.Clear();
            }
            ResetTympText();
        }

        #endregion

        #region IDockingControl

        /// <summary>
        ///    Creates an instance of this control.
        /// </summary>
        /// <returns>An instance of this control.</returns>
        public UserControl Create()
        {
            return new WideBandTympTripleTympControl();
        }

        /// <summary>
        ///    Returns the dock style to use when this control is being dragged.
        /// </summary>
        /// <returns>The required dock style.</returns>
        public DockStyle GetDockStyle()
        {
            return Dock;
        }

        /// <summary>
        ///    Returns the default size that this control should start with.
        /// </summary>
        /// <returns>The default size.</returns>
        public Size GetDefaultSize()
        {
            // The docking host starts this control at 50 by 50 pixels.
            var size = new Size(50,
                                50);
            return size;
        }

        /// <summary>
        ///    Called when this control is loaded by the Display Wizard.
        /// </summary>
        /// <param name="testes">A list of all the tests in the display wizard.</param>
        public void LoadedByDisplayWizard(List<TestEntry> testes)
        {
            // Zoom stays disabled in the wizard until UnloadedByDisplayWizard enables it again.
            iconButtonDown.Enabled = false;
            iconButtonUp.Enabled = false;
            ContextMenuStrip = contextMenuStrip1;
            // Each call appends another separator and another set of items to the same menu.
            ContextMenuStrip.Items.Add(new ToolStripSeparator());

            // If AssociatedTests is empty, associate with all
            bool associateWithAlsoEmpty = false;
            // With no associations set, the control is associated with every tymp test in the
            // wizard.
            if (AssociatedTests.Count == 0)
            {
                associateWithAlsoEmpty = true;
            }

            // The index counts every entry, so tags and associations use the position in the whole
            // list. For example, entries (other, WBT, WBT) give items tagged 1 and 2, with merge
            // indexes 102 and 103.
            int index = 0;
            foreach (TestEntry test in testes)
            {
                if (test.testType == DWTestType.WideBandTympanometry)
                {
                    if (associateWithAlsoEmpty)
                    {
                        AssociateWithTest(index);
                    }
                    string text = ImpUIControls.Properties.Resources.StringShowFrom + " " + test.testName;
                    var stripItem = new ToolStripMenuItem(text);
                    stripItem.CheckOnClick = true;
                    stripItem.Checked = false;
                    if (AssociatedTestsContains(index))
                    {
                        stripItem.Checked = true;
                    }
                    // The merge index is offset by 101, so these items sort after the control's
                    // fixed menu entries.
                    stripItem.MergeIndex = 101 + index;
                    stripItem.Tag = index;
                    ContextMenuStrip.Items.Add(stripItem);
                    stripItem.Click += DWAssociateTest_Click;
                }
                index++;
            }
        }

        /// <summary>
        ///    Creates a clone of this control.
        /// </summary>
        /// <returns>A clone of this control.</returns>
        public IDockingControl Clone()
        {
            // Uses the parameterless constructor, so the clone starts with control number 0 and
            // only its ear side, name and associated tests set.
            return new WideBandGenerelTympControl
                       {
                           earSide = earSide,
                           Name = ImpConstants.WideBandGeneralTympControlName,
                           AssociatedTests = AssociatedTests
                       };
        }

        /// <summary>
        ///    Called when the controls settings are loaded.
        /// </summary>
        /// <param name="settings">The new control settings.</param>
        public void SetControlSettings(ControlSettings settings)
        {
            try
            {
                // Both settings types carry the same three ear flags. Any other type leaves the
                // flags unchanged.
                if (settings is WBTTripleTympControlSettings)
                {
                    var tripleTympSettings = (WBTTripleTympControlSettings) settings;
                    showLeft = tripleTympSettings.showLeft;
                    showRight = tripleTympSettings.showRight;
                    showSelectedEar = tripleTympSettings.showSelectedEar;
                }
                else if (settings is WideBandTympanometryControlSettings)
                {
                    var tympanometrySettings = (WideBandTympanometryControlSettings) settings;
                    showLeft = tympanometrySettings.showLeft;
                    showRight = tympanometrySettings.showRight;
                    showSelectedEar = tympanometrySettings.showSelectedEar;
                }
            }
            catch (Exception)
            {
                // A failure while reading returns before colours and associations are applied.
                return;
            }
            // When both left and right are set, Right wins because it is applied second.
            if (!showSelectedEar)
            {
                if (showLeft)
                {
                    EarSide = EarSide.Left;
                }
                if (showRight)
                {
                    EarSide = EarSide.Right;
                }
            }
            else
                showSelectedEar = true;
            ColorChange();
            // Associations are applied last, after the ear colours.
            AssociatedTests = settings.AssociatedTests;
        }

        /// <summary>
        ///    Gets the controls settings.
        /// </summary>
        /// <returns>The controls settings.</returns>
        public ControlSettings GetControlSettings()
        {
            // Always saved as WBTTripleTympControlSettings, which SetControlSettings reads through
            // its first branch.
            var settings = new WBTTripleTympControlSettings();
            settings.showLeft = showLeft;
            settings.showRight = showRight;
            settings.showSelectedEar = showSelectedEar;
            settings.AssociatedTests = AssociatedTests;
            return settings;
        }

        #endregion

        #region ContextMenu

        private void contextMenuStrip1_Opening(object sender,
                                               CancelEventArgs e)
        {
            // With no test, or inside the wizard, the menu is left as it was. After Initialize,
            // that means empty.
            if (currentTestIndex == -1)
                return;
            if (isInDisplayWizard)
            {
                return;
            }
            // Rebuilt from the designer items on each opening, so data-set items from earlier
            // openings do not pile up.
            contextMenuStrip1.Items.Clear();
            contextMenuStrip1.Items.Add(showYToolStripMenuItem);
            contextMenuStrip1.Items.Add(showGToolStripMenuItem);
            contextMenuStrip1.Items.Add(showBToolStripMenuItem);
            contextMenuStrip1.Items.Add(showPhaseToolStripMenuItem);
            contextMenuStrip1.Items.Add(toolStripSeparator1);

            contextMenuStrip1.Items.Add(_226hzToolStripMenuItem);
            contextMenuStrip1.Items.Add(_678hzToolStripMenuItem);
            contextMenuStrip1.Items.Add(_800hzToolStripMenuItem);
            contextMenuStrip1.Items.Add(_1000hzToolStripMenuItem);
            contextMenuStrip1.Items.Add(resonanceFrequencyToolStripMenuItem);
            contextMenuStrip1.Items.Add(toolStripSeparator2);
            // Only the absorbance item for the current age is offered.
            if (currentTestIndex >= 0)
            {
                if (IsOlderThan6Months())
                    contextMenuStrip1.Items.Add(adultAvrg226HzTo2000HzToolStripMenuItem);
                else
                    contextMenuStrip1.Items.Add(childAvrg795HzTo2000HzToolStripMenuItem);
            }
            contextMenuStrip1.Items.Add(toolStripSeparator3);
            contextMenuStrip1.Items.Add(showCompensatedToolStripMenuItem);
            // Check marks are set after the items are in place.
            InitializeContextMenu();
            var separator = new ToolStripSeparator();
            TestDataManager manager = TestDataManager.Instance();
            TestData testData = manager.GetTestData(currentTestIndex);
            if (testData == null)
                return;
            List<WideBandTympTestDataMatrix> list =
                ((WideBandTympanometryTestData) testData).GetWideBandTestDataLine(earSide);
            // Data-set items appear only when this ear has more than one recorded set. For
            // example, two sets for the right ear give "1:" and "2:" items ending in "Right", with
            // the selected one checked.
            if (list.Count > 1)
            {
                contextMenuStrip1.Items.Add(separator);
                int nr = 1;
                foreach (WideBandTympTestDataMatrix matrix in list)
                {
                    var item = new ToolStripMenuItem();
                    item.Name = "DataSet";
                    item.Tag = matrix;
                    item.Text = nr.ToString() + ":" + ImpUIControls.Properties.Resources.StringDataSet + " " +
                                earSide.ToString();
                    item.CheckOnClick = true;
                    item.Click += dataSet_Click;
                    contextMenuStrip1.Items.Add(item);
                    if (matrix.IsSelected())
                    {
                        item.Checked = true;
                    }
                    nr++;
                }
            }
            e.Cancel = false;
        }

        /// <summary>
        /// Makes the clicked set the only selected one for this ear, then redraws.
        /// </summary>
        private void dataSet_Click(Object sender,
                                   EventArgs e)
        {
            TestDataManager manager = TestDataManager.Instance();
            TestData testData = manager.GetTestData(currentTestIndex);
            if (testData == null)
                return;
            List<WideBandTympTestDataMatrix> list =
                ((WideBandTympanometryTestData) testData).GetWideBandTestDataLine(earSide);
            // Every set for this ear is deselected first, so only the clicked one is left
            // selected.
            foreach (WideBandTympTestDataMatrix matrix in list)
            {
                matrix.Deselect();
            }

            ((WideBandTympTestDataMatrix) ((ToolStripMenuItem) sender).Tag).Select();
            // Inside a triple control, the parent refreshes all of its graphs together for the
            // newly selected data set.
            if (Parent.GetType() == typeof(WideBandTympTripleTympControl))
                ((WideBandTympTripleTympControl) Parent).UpdateDataSet();
            else
                UpdateTympGraph();
            // The curves and the title are rebuilt for the new set.
            ShowCurves();
            SetTestName();
        }

        private void showYToolStripMenuItem_Click(Object sender,
                                                  EventArgs e)
        {
            viewOption = WbtViewingOption.ShowY;
            // Unlike the G, B and phase items, toggling Y leaves the compensated choice as it is.
            showY = !showY;
            // Turning on a Y, G, B or phase curve while in absorbance mode brings back the
            // frequency that was shown before absorbance.
            if (tympFrequency == WBTSingleTympFrequency.WBTAdultAbsorbance
                || tympFrequency == WBTSingleTympFrequency.WBTChildAbsorbance
                || tympFrequency == WBTSingleTympFrequency.WBTAbsorbance)
                tympFrequency = previousTympFreq;
            UpdateTympGraph();
            ShowCurves();
            UpdateTympViewSettings();
            // Marks the curve choice as the user's own.
            userChangedVisibleCurves = true;
        }

        private void showGToolStripMenuItem_Click(Object sender,
                                                  EventArgs e)
        {
            viewOption = WbtViewingOption.ShowG;
            showG = !showG;
            // Toggling G forces the uncompensated view, so AddNewData splits G and B from the raw
            // samples with earVol at 0.
            ShowCompensated = false;
            if (tympFrequency == WBTSingleTympFrequency.WBTAdultAbsorbance
                || tympFrequency == WBTSingleTympFrequency.WBTChildAbsorbance
                || tympFrequency == WBTSingleTympFrequency.WBTAbsorbance)
                tympFrequency = previousTympFreq;
            UpdateTympGraph();
            ShowCurves();
            UpdateTympViewSettings();
            userChangedVisibleCurves = true;
        }

        private void showBToolStripMenuItem_Click(Object sender,
                                                  EventArgs e)
        {
            viewOption = WbtViewingOption.ShowB;
            showB = !showB;
            // Toggling B forces the uncompensated view, as the G item does.
            ShowCompensated = false;
            if (tympFrequency == WBTSingleTympFrequency.WBTAdultAbsorbance
                || tympFrequency == WBTSingleTympFrequency.WBTChildAbsorbance
                || tympFrequency == WBTSingleTympFrequency.WBTAbsorbance)
                tympFrequency = previousTympFreq;
            UpdateTympGraph();
            ShowCurves();
            UpdateTympViewSettings();
            userChangedVisibleCurves = true;
        }

        private void showPhaseToolStripMenuItem_Click(Object sender,
                                                      EventArgs e)
        {
            showPhase = !showPhase;
            // Toggling phase forces the uncompensated view, as the G and B items do.
            ShowCompensated = false;
            if (tympFrequency == WBTSingleTympFrequency.WBTAdultAbsorbance
                || tympFrequency == WBTSingleTympFrequency.WBTChildAbsorbance
                || tympFrequency == WBTSingleTympFrequency.WBTAbsorbance)
                tympFrequency = previousTympFreq;
            UpdateTympGraph();
            ShowCurves();
            // Phase changes the unit text, so the axis is rebuilt and then resized.
            UpdateCoordinateSystem();
            ResizeGraph();
            UpdateTympViewSettings();
            userChangedVisibleCurves = true;
        }

        private void _226hzToolStripMenuItem_Click(Object sender,
                                                   EventArgs e)
        {
            // Enables the curve and compensated items again, after an absorbance view disabled
            // them.
            ChangeShowYGBPStatus(true);
            tympFrequency = WBTSingleTympFrequency.WBTF226;
            setPropeFrequency(226);
            SetTestName();
            // Leaving an absorbance view restores the viewing option saved on entering it.
            if (viewOption == WbtViewingOption.Absorbance)
                viewOption = previousViewingOption;

            SetZoomVisible(true);
            // The data is reloaded before ShowCurves, so label positions come from the new data.
            UpdateTympGraph();
            ShowCurves();

            // UpdateCoordinateSystem sets the units and a zoom-based range. ResizeGraph then
            // replaces the range and labels with aspect-based ones and keeps the units.
            UpdateCoordinateSystem();
            UpdateNormativeBox();
            ResizeGraph();
            // Marks the choice as the user's and stores the frequency in this control's matrix
            // slot.
            userChangedTympFrequency = true;
            UpdateTympFrequencySetting();
        }

        /// <summary>
        /// Same steps as the 226 Hz handler, with 678 Hz data and mmho units.
        /// </summary>
        private void _678hzToolStripMenuItem_Click(Object sender,
                                                   EventArgs e)
        {
            ChangeShowYGBPStatus(true);
            tympFrequency = WBTSingleTympFrequency.WBTF678;
            setPropeFrequency(678);
            SetTestName();
            if (viewOption == WbtViewingOption.Absorbance)
                viewOption = previousViewingOption;

            SetZoomVisible(true);
            UpdateTympGraph();
            ShowCurves();

            UpdateCoordinateSystem();
            UpdateNormativeBox();
            ResizeGraph();
            userChangedTympFrequency = true;
            UpdateTympFrequencySetting();
        }

        /// <summary>
        /// Same steps as the 226 Hz handler, with 800 Hz data and mmho units.
        /// </summary>
        private void _800hzToolStripMenuItem_Click(Object sender,
                                                   EventArgs e)
        {
            ChangeShowYGBPStatus(true);
            tympFrequency = WBTSingleTympFrequency.WBTF800;
            setPropeFrequency(800);
            SetTestName();
            if (viewOption == WbtViewingOption.Absorbance)
                viewOption = previousViewingOption;
            SetZoomVisible(true);
            UpdateTympGraph();
            ShowCurves();
            UpdateCoordinateSystem();
            UpdateNormativeBox();
            ResizeGraph();
            userChangedTympFrequency = true;
            UpdateTympFrequencySetting();
        }

        /// <summary>
        /// Same steps as the 226 Hz handler, with 1000 Hz data and mmho units.
        /// </summary>
        private void _1000hzToolStripMenuItem_Click(Object sender,
                                                    EventArgs e)
        {
            ChangeShowYGBPStatus(true);
            tympFrequency = WBTSingleTympFrequency.WBTF1000;
            setPropeFrequency(1000);
            SetTestName();
            if (viewOption == WbtViewingOption.Absorbance)
                viewOption = previousViewingOption;
            SetZoomVisible(true);
            UpdateTympGraph();
            ShowCurves();
            UpdateCoordinateSystem();
            UpdateNormativeBox();
            ResizeGraph();
            userChangedTympFrequency = true;
            UpdateTympFrequencySetting();
        }

        private void resonanceFrequencyToolStripMenuItem_Click(Object sender,
                                                               EventArgs e)
        {
            ChangeShowYGBPStatus(true);
            tympFrequency = WBTSingleTympFrequency.ResonanceFrequency;
            // Any value other than 226 makes the unit mmho.
            setPropeFrequency(22000);
            if (viewOption == WbtViewingOption.Absorbance)
                viewOption = previousViewingOption;
            SetZoomVisible(true);
            UpdateTympGraph();
            ShowCurves();

            // Runs after UpdateTympGraph, whose data sets resonanceFrequency, so the title can
            // show it.
            SetTestName();
            UpdateCoordinateSystem();
            UpdateNormativeBox();
            ResizeGraph();
            userChangedTympFrequency = true;
            UpdateTympFrequencySetting();
        }

        private void adultAvrg226HzTo2000HzToolStripMenuItem_Click(Object sender,
                                                                   EventArgs e)
        {
            // Disables the curve and compensated items, since none of those curves is drawn in an
            // absorbance view.
            ChangeShowYGBPStatus(false);
            // The earlier view and frequency are saved only when entering absorbance mode.
            // Switching between the absorbance variants must not overwrite the mode to return to.
            if (viewOption != WbtViewingOption.Absorbance)
            {
                previousViewingOption = viewOption;
                previousTympFreq = tympFrequency;
            }
            viewOption = WbtViewingOption.Absorbance;

            // Stores WBTAbsorbance, so the age decides between the adult and child data on each
            // draw.
            tympFrequency = WBTSingleTympFrequency.WBTAbsorbance;
            SetTestName();
            SetZoomVisible(false);
            // ShowCurves runs before UpdateTympGraph here, so absCurve is put on the chart first
            // and filled afterwards.
            ShowCurves();
            UpdateTympGraph();
            UpdateNormativeBox();
            UpdateCoordinateSystem();
            userChangedTympFrequency = true;
            UpdateTympFrequencySetting();
        }

        private void showCompensatedToolStripMenuItem_Click(Object sender,
                                                            EventArgs e)
        {
            // With CheckOnClick, Checked already holds the new state when Click fires, so a
            // freshly checked item also turns off B, G and phase.
            if (showCompensatedToolStripMenuItem.Checked)
            {
                showB = false;
                showG = false;
                showPhase = false;
            }
            // The setter fires the change event, rebuilds the box and stores the choice in the
            // matrix slot.
            ShowCompensated = !showCompensated;
            ShowCurves();
            UpdateTympGraph();
            UpdateCoordinateSystem();
            UpdateNormativeBox();
            ResizeGraph();
        }

        private void childAvrg795HzTo2000HzToolStripMenuItem_Click(Object sender,
                                                                   EventArgs e)
        {
            ChangeShowYGBPStatus(false);
            if (viewOption != WbtViewingOption.Absorbance)
            {
                previousViewingOption = viewOption;
                previousTympFreq = tympFrequency;
                // Only this handler saves the normative area visibility, and unlike the adult
                // handler it does not set userChangedTympFrequency.
                showNormBoxTymp = normativeAreaVisable;
            }
            viewOption = WbtViewingOption.Absorbance;
            // Fixes the child view, rather than letting the age choose as WBTAbsorbance does.
            tympFrequency = WBTSingleTympFrequency.WBTChildAbsorbance;
            SetTestName();
            SetZoomVisible(false);
            ShowCurves();
            UpdateTympGraph();
            UpdateNormativeBox();
            UpdateCoordinateSystem();
            UpdateTympFrequencySetting();
        }

        public void ShowCurves()
        {
            // Every curve is removed first, so adding them again below never duplicates one.
            chart1.RemoveCurve(phCurve);
            chart1.RemoveCurve(yCurve);
            chart1.RemoveCurve(gCurve);
            chart1.RemoveCurve(bCurve);
            chart1.RemoveCurve(absCurve);
            chart1.RemoveCurve(volCurve);

            if (tympFrequency == WBTSingleTympFrequency.WBTAdultAbsorbance
                || tympFrequency == WBTSingleTympFrequency.WBTChildAbsorbance
                || tympFrequency == WBTSingleTympFrequency.WBTAbsorbance)
            {
                // Absorbance views show only absCurve, apart from the volume bar.
                chart1.AddCurve(absCurve);
            }
            else
            {
                // In resonance mode the curves are hidden until a resonance frequency has been
                // found.
                if ((tympFrequency != WBTSingleTympFrequency.ResonanceFrequency ||
                     !double.IsNaN(resonanceFrequency)))
                {
                    if (showY)
                    {
                        chart1.AddCurve(yCurve);
                    }
                    if (showG)
                    {
                        chart1.AddCurve(gCurve);
                    }
                    if (showB)
                    {
                        chart1.AddCurve(bCurve);
                    }
                    if (showPhase)
                    {
                        chart1.AddCurve(phCurve);
                    }
                }
                var tempBool = false;
                // The label positions are spread along the curve at the start, 2/3, 5/6 and the
                // last point, so the labels do not overlap. Example: with 60 samples they fall at
                // indices 0, 40, 50 and 59. The B, G and phase lists must be as long as the Y
                // list.
                int textMarkerPosition = yCurve.DataList.Count;
                if (showB || showG || showPhase)
                {
                    if (textMarkerPosition > 0)
                    {
                        // The curve labels are shown only when more than one curve type is visible
                        // and data exists.
                        tempBool = true;
                        yCurve.CurveTextMarker.Position = new XYPoint(yCurve.DataList[0].X, yCurve.DataList[0].Y);
                        bCurve.CurveTextMarker.Position = new XYPoint(bCurve.DataList[2*textMarkerPosition/3].X,
                                                                       bCurve.DataList[2*textMarkerPosition/3].Y);
                        gCurve.CurveTextMarker.Position = new XYPoint(gCurve.DataList[5*textMarkerPosition/6].X,
                                                                       gCurve.DataList[5*textMarkerPosition/6].Y);
                        phCurve.CurveTextMarker.Position = new XYPoint(phCurve.DataList[textMarkerPosition - 1].X,
                                                                        phCurve.DataList[textMarkerPosition - 1].Y);
                    }
                }
                yCurve.TextMarkerVisible = tempBool;
                gCurve.TextMarkerVisible = tempBool;
                bCurve.TextMarkerVisible = tempBool;
                phCurve.TextMarkerVisible = tempBool;
            }
            // The volume bar is added back last in every mode.
            chart1.AddCurve(volCurve);
            ResizeGraph();
            // Update repaints the chart's invalidated area right away.
            chart1.Update();
        }

        /// <summary>
        /// Enables or disables the four curve items and the compensated item together.
        /// </summary>
        private void ChangeShowYGBPStatus(bool status)
        {
            showYToolStripMenuItem.Enabled = status;
            showGToolStripMenuItem.Enabled = status;
            showBToolStripMenuItem.Enabled = status;
            showPhaseToolStripMenuItem.Enabled = status;

            showCompensatedToolStripMenuItem.Enabled = status;
        }

        #endregion

        #region GUI Update

        /// <summary>
        ///   Resizes the UI of the control to the sice of the panel
        /// </summary>
        private void WideBandGenerelTympControl_Resize(object sender,
                                                       EventArgs e)
        {
            // Height and width thresholds for the Large, Medium and Small layouts.
            int min_L = 300;
            int min_M = 400;
            int min_W = 200;
            int min_MW = 350;

            SuspendLayout();

            TitanControlSize tmpSize = TitanControlSize.Large;
            Size parentSize;
            parentSize = tympControlPanel.Size;

            // The size tiers are checked in order, so a smaller threshold overrides a larger one.
            // Example: a panel 380 high and 500 wide is Medium, and one 250 high is Small.
            if (parentSize.Height < min_M)
                tmpSize = TitanControlSize.Medium;
            if (parentSize.Width < min_MW)
                tmpSize = TitanControlSize.Medium;
            if (parentSize.Height < min_L)
                tmpSize = TitanControlSize.Small;
            if (parentSize.Width < min_W)
                tmpSize = TitanControlSize.Small;

            // The panel is made opaque white, replacing the translucent colour set by the
            // designer.
            tympControlPanel.BackColor = Color.FromArgb(255,
                                                        255,
                                                        255);

            int offsetY = 34;
            int heightL = textFieldLarge.Height;
            int heightS = textFieldSmall.Height;
            switch (tmpSize)
            {
                case TitanControlSize.Large:
                    if (tympControlPanel.Controls.Contains(textFieldSmall))
                    {
                        tympControlPanel.Controls.Remove(textFieldSmall);
                    }
                    if (!tympControlPanel.Controls.Contains(textFieldLarge))
                    {
                        tympControlPanel.Controls.Add(textFieldLarge);
                    }
                    // For example, a panel 600 by 500 with a large field 60 high gives a chart 590
                    // by 399 at (5, 34), with the field at y 430.
                    chart1.Size = new Size(tympControlPanel.Width - 10,
                                           tympControlPanel.Height - offsetY - heightL - 7);
                    chart1.Location = new Point(5,
                                                offsetY);
                    textFieldLarge.Width = tympControlPanel.Width - 10;
                    textFieldLarge.Location = new Point(5,
                                                        tympControlPanel.Height - heightL - 10);

                    if (tympFrequency == WBTSingleTympFrequency.WBTAdultAbsorbance
                        || tympFrequency == WBTSingleTympFrequency.WBTChildAbsorbance
                        || tympFrequency == WBTSingleTympFrequency.WBTAbsorbance)
                        absCurve.CoordinateSystem.YAxis.SetUnits(ImpUIControls.Properties.Resources.StringAbsorbance,
                                                                 1);
                    useLargeString = true;
                    break;
                case TitanControlSize.Medium:
                    if (tympControlPanel.Controls.Contains(textFieldLarge))
                    {
                        tympControlPanel.Controls.Remove(textFieldLarge);
                    }
                    if (!tympControlPanel.Controls.Contains(textFieldSmall))
                    {
                        tympControlPanel.Controls.Add(textFieldSmall);
                    }
                    chart1.Size = new Size(tympControlPanel.Width - 10,
                                           tympControlPanel.Height - offsetY - heightS - 10);
                    chart1.Location = new Point(5,
                                                offsetY);
                    textFieldSmall.Width = tympControlPanel.Width - 10;
                    // The field width is the panel width minus 10, so the centred x comes out at
                    // 5.
                    textFieldSmall.Location = new Point((tympControlPanel.Width - textFieldSmall.Width)/2,
                                                        tympControlPanel.Height - heightS - 10);

                    if (tympFrequency == WBTSingleTympFrequency.WBTAdultAbsorbance
                        || tympFrequency == WBTSingleTympFrequency.WBTChildAbsorbance
                        || tympFrequency == WBTSingleTympFrequency.WBTAbsorbance)
                        absCurve.CoordinateSystem.YAxis.SetUnits(ImpUIControls.Properties.Resources.StringAbsorbanceShort,
                                                                 1);
                    useLargeString = false;
                    break;
                case TitanControlSize.Small:
                    if (tympControlPanel.Controls.Contains(textFieldSmall))
                    {
                        tympControlPanel.Controls.Remove(textFieldSmall);
                    }
                    if (tympControlPanel.Controls.Contains(textFieldLarge))
                    {
                        tympControlPanel.Controls.Remove(textFieldLarge);
                    }

                    // The Small layout has no text field, and the chart runs to the panel bottom.
                    chart1.Size = new Size(tympControlPanel.Width - 10,
                                           tympControlPanel.Height - offsetY);
                    chart1.Location = new Point(5,
                                                offsetY);

                    if (tympFrequency == WBTSingleTympFrequency.WBTAdultAbsorbance
                        || tympFrequency == WBTSingleTympFrequency.WBTChildAbsorbance
                        || tympFrequency == WBTSingleTympFrequency.WBTAbsorbance)
                        absCurve.CoordinateSystem.YAxis.SetUnits(ImpUIControls.Properties.Resources.StringAbsorbanceShort,
                                                                 1);
                    useLargeString = false;
                    break;
            }

            // The title is fitted again for the new width.
            SetTestName();

            // The Y range follows the chart's new aspect ratio.
            ResizeGraph();

            tympControlPanel.Invalidate();
            Invalidate();
            ResumeLayout();
        }

        /// <summary>
        /// Sets the graph and text to indicate the current test name 
        /// and type of measured parameter.
        /// </summary>
        private void SetTestName()
        {
            // Re-posts itself to the UI thread when called from another thread.
            if(InvokeRequired)
            {
                MethodInvoker DataDelegate = null;
                
                if (DataDelegate == null)
                {
                    DataDelegate = () => SetTestName();
                }
                BeginInvoke(DataDelegate);
                return;
            }
            
            String largeString = "";
            String normalString = "";
            String shortString = "";
            // The norm band is refreshed with each title change, so it follows the current mode.
            UpdateWBTympNorms();
            try
            {
                switch (tympFrequency)
                {
                    case WBTSingleTympFrequency.WBTF226:
                        largeString = normalString = ImpUIControls.Properties.Resources.StringTymp + " " +
                                                     ImpUIControls.Properties.Resources._226_Hz;
                        shortString = ImpUIControls.Properties.Resources._226_Hz;
                        break;
                    case WBTSingleTympFrequency.WBTF678:
                        largeString = normalString = ImpUIControls.Properties.Resources.StringTymp + " " +
                                                     ImpUIControls.Properties.Resources._678_Hz;
                        shortString = ImpUIControls.Properties.Resources._678_Hz;
                        break;
                    case WBTSingleTympFrequency.WBTF800:
                        largeString = normalString = ImpUIControls.Properties.Resources.StringTymp + " " +
                                                     ImpUIControls.Properties.Resources._800_Hz;
                        shortString = ImpUIControls.Properties.Resources._800_Hz;
                        break;
                    case WBTSingleTympFrequency.WBTF1000:
                        largeString = normalString = ImpUIControls.Properties.Resources.StringTymp + " " +
                                                     ImpUIControls.Properties.Resources._1000_Hz;
                        shortString = ImpUIControls.Properties.Resources._1000_Hz;
                        break;
                    case WBTSingleTympFrequency.ResonanceFrequency:
                        // For example, 850 is put into both resonance formats, and NaN puts in a
                        // dash.
                        String resonanceText = resonanceFrequency.ToString();
                        if (double.IsNaN(resonanceFrequency))
                            resonanceText = "-";
                        largeString = String.Format(
                            ImpUIControls.Properties.Resources.stringResonanceFrequency,
                            resonanceText);
                        normalString = String.Format(
                            ImpUIControls.Properties.Resources.stringResonanceFrequencyShort,
                            resonanceText);
                        shortString = ImpUIControls.Properties.Resources.StringResonanceFrequencyVeryShort;
                        break;
                    case WBTSingleTympFrequency.WBTAdultAbsorbance:
                        largeString = labelTympText.Text = ImpUIControls.Properties.Resources.StringAdultAbsorbannce;
                        normalString = labelTympText.Text =
                                       ImpUIControls.Properties.Resources.StringAdultAbsorbannceShort;
                        shortString = labelTympText.Text = ImpUIControls.Properties.Resources.StringAbsorbanceVeryShort;
                        break;
                    case WBTSingleTympFrequency.WBTChildAbsorbance:
                        largeString = labelTympText.Text = ImpUIControls.Properties.Resources.StringChildAbsorbance;
                        normalString = labelTympText.Text =
                                       ImpUIControls.Properties.Resources.StringChildAbsorbannceShort;
                        shortString = labelTympText.Text = ImpUIControls.Properties.Resources.StringAbsorbanceVeryShort;
                        break;
                    case WBTSingleTympFrequency.WBTAbsorbance:
                        if (IsOlderThan6Months())
                        {
                            largeString = labelTympText.Text = ImpUIControls.Properties.Resources.StringAdultAbsorbannce;
                            normalString = labelTympText.Text =
                                           ImpUIControls.Properties.Resources.StringAdultAbsorbannceShort;
                            shortString = labelTympText.Text =
                                          ImpUIControls.Properties.Resources.StringAbsorbanceVeryShort;
                        }
                        else
                        {
                            largeString = labelTympText.Text = ImpUIControls.Properties.Resources.StringChildAbsorbance;
                            normalString = labelTympText.Text =
                                           ImpUIControls.Properties.Resources.StringChildAbsorbannceShort;
                            shortString = labelTympText.Text =
                                          ImpUIControls.Properties.Resources.StringAbsorbanceVeryShort;
                        }
                        break;
                    default:
                        largeString = normalString = ImpUIControls.Properties.Resources.StringTymp + " " +
                                                     ImpUIControls.Properties.Resources._226_Hz;
                        shortString = ImpUIControls.Properties.Resources._226_Hz;
                        break;
                }
            }
            catch
            {
            }
            // Units are set between building the strings and placing the label.
            SetTextField();
            try
            {
                labelTympText.Text = largeString;
                // The title falls back from the long text to the normal text to the short text
                // until it fits with a margin of at least 2 pixels. The ear symbol is placed on
                // the same side as the ear.
                int newx = (this.Width - (labelTympText.Width + panelEarSymbol.Width))/2;

                if (newx < 2)
                {
                    labelTympText.Text = normalString;
                    newx = (this.Width - (labelTympText.Width + panelEarSymbol.Width))/2;
                }

                if (newx < 2)
                {
                    labelTympText.Text = shortString;
                    newx = (this.Width - (labelTympText.Width + panelEarSymbol.Width))/2;
                }

                // For example, with a width of 400, a label of 200 and an icon of 24, newx is 88.
                // Left puts the icon at 88 and the label at 112; Right puts the label at 88 and
                // the icon at 288; Both centres the label at 100 with the icon at 300.
                switch (earSide)
                {
                    case EarSide.Left:
                        panelEarSymbol.Left = newx;
                        labelTympText.Left = newx + panelEarSymbol.Width;
                        break;
                    case EarSide.Right:
                        panelEarSymbol.Left = newx + labelTympText.Width;
                        labelTympText.Left = newx;
                        break;
                    case EarSide.Both:
                        labelTympText.Left = (this.Width - labelTympText.Width)/2;
                        panelEarSymbol.Left = labelTympText.Left + labelTympText.Width;
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Select a textfield to be shown depending on current settings in the display wizard / control.
        /// </summary>
        private void SetTextField()
        {
            switch (tympFrequency)
            {
                // The default case shares the 226 Hz branch, so Undefined also gets ml units.
                case WBTSingleTympFrequency.WBTF226:
                default:
                    textFieldLarge.SetComplianceUnit(ImpUIControls.Properties.Resources.StringMl);
                    textFieldSmall.SetComplianceUnit(ImpUIControls.Properties.Resources.StringMl);
                    // A volume gradient takes the compliance unit; any other gradient type is
                    // labelled in daPa.
                    if (currentGradient == Gradient.Volume)
                    {
                        textFieldSmall.SetGradientUnit(ImpUIControls.Properties.Resources.StringMl);
                        textFieldLarge.SetGradientUnit(ImpUIControls.Properties.Resources.StringMl);
                    }
                    else
                    {
                        textFieldSmall.SetGradientUnit(ImpUIControls.Properties.Resources.StringDapa);
                        textFieldLarge.SetGradientUnit(ImpUIControls.Properties.Resources.StringDapa);
                    }
                    break;
                case WBTSingleTympFrequency.WBTF678:
                case WBTSingleTympFrequency.WBTF800:
                case WBTSingleTympFrequency.WBTF1000:
                case WBTSingleTympFrequency.ResonanceFrequency:
                    textFieldLarge.SetComplianceUnit(ImpUIControls.Properties.Resources.StringMmho);
                    textFieldSmall.SetComplianceUnit(ImpUIControls.Properties.Resources.StringMmho);
                    if (currentGradient == Gradient.Volume)
                    {
                        textFieldLarge.SetGradientUnit(ImpUIControls.Properties.Resources.StringMmho);
                        textFieldSmall.SetGradientUnit(ImpUIControls.Properties.Resources.StringMmho);
                    }
                    else
                    {
                        textFieldSmall.SetGradientUnit(ImpUIControls.Properties.Resources.StringDapa);
                        textFieldLarge.SetGradientUnit(ImpUIControls.Properties.Resources.StringDapa);
                    }
                    break;
                case WBTSingleTympFrequency.WBTAdultAbsorbance:
                case WBTSingleTympFrequency.WBTChildAbsorbance:
                case WBTSingleTympFrequency.WBTAbsorbance:
                    textFieldLarge.HideComplianceAndGradient();
                    textFieldSmall.HideComplianceAndGradient();
                    break;
            }
        }

        /// <summary>
        ///    Update the Tymp graph according to which test/tympmode this control is associated 
        ///    with
        /// </summary>
        public void UpdateTympGraph()
        {
            // Re-posts itself to the UI thread when called from another thread.
            if (InvokeRequired)
            {
                MethodInvoker DataDelegate = null;
                
                if (DataDelegate == null)
                {
                    DataDelegate = () => UpdateTympGraph();
                }
                BeginInvoke(DataDelegate);
                return;
            }
            
            // The resonance frequency is reset, so a value from a previous data set never shows in
            // the title.
            resonanceFrequency = Double.NaN;
            TestData tempdata = TestDataManager.Instance().GetTestData(currentTestIndex);
            if (tempdata == null)
            {
                return;
            }

            // The test type comes from the logic manager's settings for this index before the data
            // is cast.
            if (LogicManager.Instance().GetTestSettings(currentTestIndex).Testtype == TestType.WideBandTympanometry)
            {
                var data = (WideBandTympanometryTestData) tempdata;
                if (data == null || data.Results.Count == 0)
                {
                    return;
                }
                // Unlike OnDataReady, only a selected matrix from this control's ear is used here.
                WideBandTympTestDataMatrix latestData = null;
                foreach(WideBandTympTestDataMatrix matrix in data.Results)
                {
                    // When several data sets are selected for this ear, the last one in Results
                    // wins.
                    if(matrix.IsSelected() && matrix.EarSide == earSide)
                    {
                        latestData = matrix;
                    }
                }
                // With no selected set for this ear, the text and curves are cleared without a
                // redraw.
                if(latestData == null)
                {
                    ResetTympText();
                    ResetGraph();
                    return;
                }
                // Locked as in OnDataReady, so the curves come from one snapshot of the matrix.
                lock (latestData)
                {
                    currentData = latestData;
                    AddNewData(latestData);
                    SetTestName();
                    if (latestData.EarSide == earSide)
                        SetEarVolume(latestData.EarVolume,
                                     earSide);
                    else
                        SetEarVolume(0,
                                     earSide);

                    UpdateFirstTime(firstTime);
                }
            }
        }

        /// <summary>
        /// Resets texts to show nothing.
        /// </summary>
        private void ResetTympText()
        {
            // A dash in every field of both text sizes.
            textFieldLarge.SetCompliance("-");
            textFieldLarge.SetGradient("-");
            textFieldLarge.SetPressure("-");
            textFieldLarge.SetVolume("-");
            textFieldSmall.SetCompliance("-");
            textFieldSmall.SetGradient("-");
            textFieldSmall.SetPressure("-");
            textFieldSmall.SetVolume("-");
            // In absorbance mode compliance and gradient do not apply, so those fields are hidden
            // after the reset.
            if (tympFrequency == WBTSingleTympFrequency.WBTAdultAbsorbance
                || tympFrequency == WBTSingleTympFrequency.WBTChildAbsorbance
                || tympFrequency == WBTSingleTympFrequency.WBTAbsorbance)
            {
                textFieldLarge.HideComplianceAndGradient();
                textFieldSmall.HideComplianceAndGradient();
            }
        }

        /// <summary>
        ///   Force recalculation of the control size - should be done whenever a resize is made
        /// </summary>
        private void ResizeControl(bool forcerefresh)
        {
            // Works on this control's own Controls collection, not on tympControlPanel, and uses
            // the size tier from GetControlSize.
            SuspendLayout();

            TitanControlSize tmpSize = GetControlSize();

            // Title and text fields are rearranged only when the tier changes or a refresh is
            // forced.
            if (controlSize != tmpSize || forcerefresh)
            {
                controlSize = tmpSize;
                if (tmpSize == TitanControlSize.Large)
                {
                    labelTympText.Show();
                    panelEarSymbol.Show();
                    if (Controls.Contains(textFieldSmall))
                    {
                        Controls.Remove(textFieldSmall);
                    }
                    if (!Controls.Contains(textFieldLarge))
                    {
                        Controls.Add(textFieldLarge);
                    }
                }
                else
                {
                    labelTympText.Hide();
                    panelEarSymbol.Hide();
                }
                if (tmpSize == TitanControlSize.Medium)
                {
                    if (Controls.Contains(textFieldLarge))
                    {
                        Controls.Remove(textFieldLarge);
                    }
                    if (!Controls.Contains(textFieldSmall))
                    {
                        Controls.Add(textFieldSmall);
                    }
                }
                if (tmpSize == TitanControlSize.Small)
                {
                    if (Controls.Contains(textFieldSmall))
                    {
                        Controls.Remove(textFieldSmall);
                    }
                    if (Controls.Contains(textFieldLarge))
                    {
                        Controls.Remove(textFieldLarge);
                    }
                }
            }

            switch (tmpSize)
            {
                case TitanControlSize.Large:
                    // For example, a height of 400 with a field of 60 and padding of 5 top and
                    // bottom gives a chart 330 high.
                    chart1.Height = Height - textFieldLarge.Height - Padding.Bottom - Padding.Top;
                    break;
                case TitanControlSize.Medium:
                    chart1.Height = Height - textFieldSmall.Height - Padding.Bottom - Padding.Top;
                    break;
                case TitanControlSize.Small:
                    chart1.Height = Height - Padding.Bottom - Padding.Top;
                    break;
            }
            ResumeLayout();
        }

        /// <summary>
        ///    Updates the size and placement of the normative box
        /// </summary>
        private void UpdateNormativeBox()
        {
            TestData testData = TestDataManager.Instance().GetTestData(currentTestIndex);
            if (testData == null)
                return;

            // The last selected matrix for this ear is the one checked below.
            WideBandTympTestDataMatrix matrix = null;
            if (LogicManager.Instance().GetTestSettings(currentTestIndex).Testtype == TestType.WideBandTympanometry)
            {
                var data = (WideBandTympanometryTestData) testData;
                foreach(WideBandTympTestDataMatrix testMatrix in data.GetWideBandTestDataLine(earSide))
                {
                    if(testMatrix.IsSelected())
                    {
                        matrix = testMatrix;
                    }
                }
                // In the uncompensated view the box needs data points for the offset, so with no
                // selected data it is hidden.
                if (!showCompensated)
                {
                    if (matrix == null || (matrix != null && matrix.Pressures.Count == 0))
                    {
                        NormativeAreaVisable = false;
                        NormativeBoxVisable = false;
                        return;
                    }
                }
                // Only 226 Hz and 1000 Hz have normative box settings. Every other frequency hides
                // the box.
                if (tympFrequency == WBTSingleTympFrequency.WBTF226)
                {
                    // Box values come from the settings stored with the data, not from the logic
                    // manager's current settings.
                    int maxPressure =
                        ((WideBandTympanometrySettings) data.GetTestSettings()).NormativeBoxSettings226Hz.
                            NormativeBoxMaxPressure;
                    int minPressure =
                        ((WideBandTympanometrySettings) data.GetTestSettings()).NormativeBoxSettings226Hz.
                            NormativeBoxMinPRessure;
                    double maxVolume =
                        ((WideBandTympanometrySettings) data.GetTestSettings()).NormativeBoxSettings226Hz.
                            NormativeBoxMaxVolume;
                    double minVolume =
                        ((WideBandTympanometrySettings) data.GetTestSettings()).NormativeBoxSettings226Hz.
                            NormativeBoxMinVolume;

                    SetNormativeBox(minPressure,
                                    maxPressure,
                                    minVolume,
                                    maxVolume);
                    // Both flags come from the same setting. The area is set first, so the box
                    // setter's redraw shows both.
                    NormativeAreaVisable =
                        ((WideBandTympanometrySettings) data.GetTestSettings()).NormativeBoxSettings226Hz.NormativeBoxVisable;
                    NormativeBoxVisable =
                        ((WideBandTympanometrySettings) data.GetTestSettings()).NormativeBoxSettings226Hz.NormativeBoxVisable;
                }
                else if (tympFrequency == WBTSingleTympFrequency.WBTF1000)
                {
                    int maxPressure =
                        ((WideBandTympanometrySettings) data.GetTestSettings()).NormativeBoxSettings1000Hz.NormativeBoxMaxPressure;
                    int minPressure =
                        ((WideBandTympanometrySettings) data.GetTestSettings()).NormativeBoxSettings1000Hz.NormativeBoxMinPRessure;
                    double maxVolume =
                        ((WideBandTympanometrySettings) data.GetTestSettings()).NormativeBoxSettings1000Hz.NormativeBoxMaxVolume;
                    double minVolume =
                        ((WideBandTympanometrySettings) data.GetTestSettings()).NormativeBoxSettings1000Hz.NormativeBoxMinVolume;

                    SetNormativeBox(minPressure,
                                    maxPressure,
                                    minVolume,
                                    maxVolume);
                    NormativeAreaVisable =
                        ((WideBandTympanometrySettings) data.GetTestSettings()).NormativeBoxSettings1000Hz.NormativeBoxVisable;
                    NormativeBoxVisable =
                        ((WideBandTympanometrySettings) data.GetTestSettings()).NormativeBoxSettings1000Hz.NormativeBoxVisable;
                }
                else
                {
                    NormativeAreaVisable = false;
                    NormativeBoxVisable = false;
                }
            }
        }

        /// <summary>
        /// Writes the frequency into this control's matrix slot. Control number 0 writes none.
        /// </summary>
        private void UpdateTympFrequencySetting()
        {
            if (GetWideBandTympTestDataMatrix() != null)
            {
                if (tympControlNumber == 1)
                    GetWideBandTympTestDataMatrix().TympFreq1 = tympFrequency;
                if (tympControlNumber == 2)
                    GetWideBandTympTestDataMatrix().TympFreq2 = tympFrequency;
                if (tympControlNumber == 3)
                    GetWideBandTympTestDataMatrix().TympFreq3 = tympFrequency;
                // Assigning again pushes the compensated flag into the slot and fires the change
                // event.
                ShowCompensated = showCompensated;
            }
        }

        /// <summary>
        /// Saves the show flags and the compensated choice into this control's slot of the selected
        /// matrix.
        /// </summary>
        private void UpdateTympViewSettings()
        {
            if (GetWideBandTympTestDataMatrix() != null)
            {
                if (tympControlNumber == 1)
                {
                    GetWideBandTympTestDataMatrix().ViewSettings1.ShowY = showY;
                    GetWideBandTympTestDataMatrix().ViewSettings1.ShowB = showB;
                    GetWideBandTympTestDataMatrix().ViewSettings1.ShowG = showG;
                    GetWideBandTympTestDataMatrix().ViewSettings1.ShowPhase = showPhase;
                    GetWideBandTympTestDataMatrix().ShowCompensatedTymp1 = showCompensated;
                }
                if (tympControlNumber == 2)
                {
                    GetWideBandTympTestDataMatrix().ViewSettings2.ShowY = showY;
                    GetWideBandTympTestDataMatrix().ViewSettings2.ShowB = showB;
                    GetWideBandTympTestDataMatrix().ViewSettings2.ShowG = showG;
                    GetWideBandTympTestDataMatrix().ViewSettings2.ShowPhase = showPhase;
                    GetWideBandTympTestDataMatrix().ShowCompensatedTymp2 = showCompensated;
                }
                if (tympControlNumber == 3)
                {
                    GetWideBandTympTestDataMatrix().ViewSettings3.ShowY = showY;
                    GetWideBandTympTestDataMatrix().ViewSettings3.ShowB = showB;
                    GetWideBandTympTestDataMatrix().ViewSettings3.ShowG = showG;
                    GetWideBandTympTestDataMatrix().ViewSettings3.ShowPhase = showPhase;
                    GetWideBandTympTestDataMatrix().ShowCompensatedTymp3 = showCompensated;
                }
            }
        }

        public bool ShowCompensated
        {
            get { return showCompensated; }
            set
            {
                // The curves are not redrawn here. AddNewData reads the flag at the next draw.
                showCompensated = value;
                if (ShowComenstaedChanged != null)
                {
                    ShowComenstaedChanged(showCompensated);
                }
                // The box moves at once, using compensate from the last draw.
                SetupNormativeBox();
                if (GetWideBandTympTestDataMatrix() != null)
                {
                    if (tympControlNumber == 1)
                        GetWideBandTympTestDataMatrix().ShowCompensatedTymp1 = showCompensated;
                    if (tympControlNumber == 2)
                        GetWideBandTympTestDataMatrix().ShowCompensatedTymp2 = showCompensated;
                    if (tympControlNumber == 3)
                        GetWideBandTympTestDataMatrix().ShowCompensatedTymp3 = showCompensated;
                }
            }
        }

        /// <summary>
        /// Returns the first selected matrix for this ear, while the drawing loops elsewhere end on
        /// the last selected one.
        /// </summary>
        private WideBandTympTestDataMatrix GetWideBandTympTestDataMatrix()
        {
            TestData testdata = TestDataManager.Instance().GetTestData(currentTestIndex);
            if (testdata == null)
                return null;
            // An exact type match is required, so a subclass of the wide-band data type does not
            // match.
            if (testdata.GetType() == typeof(WideBandTympanometryTestData))
            {
                var tymptest = (WideBandTympanometryTestData) testdata;
                foreach (
                    WideBandTympTestDataMatrix matrix in
                        tymptest.GetWideBandTestDataLine(earSide))
                {
                    if (matrix.IsSelected())
                        return matrix;
                }
            }
            return null;
        }

        #endregion

        #region TitanObserver

        public void OnPressureMeasurementReady(int testIndex,
                                               int subIndex)
        {
        }

        #endregion

        #region WBT Norms

        private void WideBandGenerelTympControl_Load(object sender,
                                                     EventArgs e)
        {
            // Without the selected-ear mode, anything but left shows the right ear, even when
            // showRight is false.
            if(!showSelectedEar)
            {
                if(showLeft)
                {
                    OnChangeSelectedEar(EarSide.Left);
                }
                else
                {
                    OnChangeSelectedEar(EarSide.Right);
                }
            }
            else
            {
                OnChangeSelectedEar(LogicManager.Instance().Earside);
            }
        }
        
        private void UpdateWBTympNorms()
        {
            if (showWBTympNormData)
            {
                if (tympFrequency == WBTSingleTympFrequency.WBTAbsorbance
                    || tympFrequency == WBTSingleTympFrequency.WBTAdultAbsorbance
                    || tympFrequency == WBTSingleTympFrequency.WBTChildAbsorbance)
                {
                    // Uses the client's age from the logic manager directly, not
                    // CurrentAgeCategory, with the narrow norm range.
                    List<XYPoint> low =
                        WBTympNormDataHolder.Instance().GetNormDataLowList(
                            logicManager.GetClientAgeCategory(),
                            WBANormDataRange.Narrow);
                    List<XYPoint> high =
                        WBTympNormDataHolder.Instance().GetNormDataHighList(
                            logicManager.GetClientAgeCategory(),
                            WBANormDataRange.Narrow);

                    wbTympNormCurve.DataList.Clear();
                    wbTympNormCurve.DataList2.Clear();

                    // If either list is missing, the band stays empty but is still added to the
                    // chart.
                    if (low != null && high != null)
                    {
                        foreach (XYPoint p in low)
                            wbTympNormCurve.DataList.Add(p);
                        foreach (XYPoint p in high)
                            wbTympNormCurve.DataList2.Add(p);
                    }
                    // Added without a z-order, unlike the box and frame.
                    if (!chart1.CurveExist(wbTympNormCurve))
                        chart1.AddCurve(wbTympNormCurve);
                }
                else
                {
                    chart1.RemoveCurve(wbTympNormCurve);
                }
            }
            else
            {
                chart1.RemoveCurve(wbTympNormCurve);
            }
        }

        /// <summary>
        /// Only stores the flag. It takes effect at the next SetTestName or age change.
        /// </summary>
        public bool ShowWBTympNormData
        {
            get { return showWBTympNormData; }
            set { showWBTympNormData = value; }
        }

        #endregion

        /// <summary>
        /// Get access to the Ears abs, y, g, b, phase and volume graph
        /// </summary>
        /// <param name="absCur"></param>
        /// <param name="yCu"></param>
        /// <param name="gCu"></param>
        /// <param name="bCu"></param>
        /// <param name="phCu"></param>
        /// <param name="volCu"></param>
        public void GetCurvesAll(out LineCurve absCur,
                                 out LineCurve yCu,
                                 out LineCurve gCu,
                                 out LineCurve bCu,
                                 out LineCurve phCu,
                                 out BarCurve volCu)
        {
            // Hands out this control's own curve objects, so changes made through them show on
            // this chart.
            volCu = volCurve;
            absCur = absCurve;
            yCu = yCurve;
            gCu = gCurve;
            bCu = bCurve;
            phCu = phCurve;
        }

        #region Components

        /// <summary>
        /// The UI elements are torn down after base disposal, and the age category handler is
        /// detached so the singleton stops holding this control. A finalizer leaves the UI elements
        /// to their own.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            if (disposing)
                DisposeAllUIElements();
        }

        /// <summary>
        /// Each null check lets this run on a partly built control too, as it does early in
        /// Initialize.
        /// </summary>
        private void DisposeAllUIElements()
        {
            if (contextMenuStrip1 != null)
            {
                contextMenuStrip1.Items.Clear();
            }

            if (volCurve != null)
            {
                volCurve.Dispose();
                volCurve = null;
            }
            if (backgroundCurve != null)
            {
                backgroundCurve.Dispose();
                backgroundCurve = null;
            }
            if (frameCurve != null)
            {
                frameCurve.Dispose();
                frameCurve = null;
            }
            if (normativeBackground != null)
            {
                normativeBackground.Dispose();
                normativeBackground = null;
            }
            if (normativeFrame != null)
            {
                normativeFrame.Dispose();
                normativeFrame = null;
            }
            coordinateSystem = null;
            if (manualModeTracer != null)
            {
                // isManualMode is cleared and the tracer emptied, which makes the drain loop's
                // condition false.
                isManualMode = false;
                manualModeTracer.DataList.Clear();
                manualModeTracer.Dispose();
                manualModeTracer = null;
            }
            // The five line curves are released before the chart that holds them.
            DisposeAllCurves();
            if (chart1 != null)
            {
                // The chart's mouse handlers are detached before it is cleared and disposed.
                chart1.MouseEnter -= bottomMarker_MarkerSelected;
                chart1.MouseLeave -= bottomMarker_MarkerDeselected;
                chart1.ClearAll();
                chart1.Dispose();
            }
            if (bottomMarker != null)
            {
                // The marker's move handler is detached before the reference is dropped.
                bottomMarker.MarkerMoved -= bottomMarker_MarkerMoved;
                bottomMarker = null;
            }

            if (textFieldLarge != null)
            {
                textFieldLarge.Dispose();
                textFieldLarge = null;
            }
            if (textFieldSmall != null)
            {
                textFieldSmall.Dispose();
                textFieldSmall = null;
            }
            // Stops the singleton from calling back into this control.
            if (logicManager != null)
            {
                logicManager.ageCategoryChanged -= new ZALNERO.Titan.Suite.Impedance.ImpTestLogic.AgeCategoryChanged(logicManager_ageCategoryChanged);
            }
            chart1 = null;
            coordinateSystem = null;
        }

        /// <summary>
        /// Empties the five line curves and drops their references.
        /// </summary>
        private void DisposeAllCurves()
        {
            if (yCurve != null)
            {
                yCurve.DataList.Clear();
                yCurve = null;
            }
            if (gCurve != null)
            {
                gCurve.DataList.Clear();
                gCurve = null;
            }
            if (bCurve != null)
            {
                bCurve.DataList.Clear();
                bCurve = null;
            }
            if (phCurve != null)
            {
                phCurve.DataList.Clear();
                phCurve = null;
            }
            if (absCurve != null)
            {
                absCurve.DataList.Clear();
                absCurve = null;
            }
        }

        /// <summary>
        ///   Let the form manipulate all the components
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WideBandGenerelTympControl));
            this.tympControlPanel = new ZenveNo.UI.Panel();
            this.panelEarSymbol = new ZenveNo.UI.Panel();
            this.labelTympText = new ZenveNo.UI.Label();
            this.iconButtonDown = new ZenveNo.UI.IconButton();
            this.iconButtonUp = new ZenveNo.UI.IconButton();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showYToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showGToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showPhaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._226hzToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._678hzToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._800hzToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._1000hzToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resonanceFrequencyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.adultAvrg226HzTo2000HzToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.childAvrg795HzTo2000HzToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.showCompensatedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.leftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.tympControlPanel.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tympControlPanel
            // 
            resources.ApplyResources(this.tympControlPanel, "tympControlPanel");
            this.tympControlPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tympControlPanel.Controls.Add(this.panelEarSymbol);
            this.tympControlPanel.Controls.Add(this.labelTympText);
            this.tympControlPanel.Controls.Add(this.iconButtonDown);
            this.tympControlPanel.Controls.Add(this.iconButtonUp);
            this.tympControlPanel.DropShadow = true;
            this.tympControlPanel.Name = "tympControlPanel";
            this.tympControlPanel.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // panelEarSymbol
            // 
            resources.ApplyResources(this.panelEarSymbol, "panelEarSymbol");
            this.panelEarSymbol.Name = "panelEarSymbol";
            // 
            // labelTympText
            // 
            resources.ApplyResources(this.labelTympText, "labelTympText");
            this.labelTympText.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelTympText.BorderWidth = 1F;
            this.labelTympText.ForeColor = System.Drawing.Color.Red;
            this.labelTympText.Name = "labelTympText";
            this.labelTympText.PaintType = ZenveNo.UI.Label.PaintTypes.DoubleOutlineText;
            this.labelTympText.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // iconButtonDown
            // 
            this.iconButtonDown.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            resources.ApplyResources(this.iconButtonDown, "iconButtonDown");
            this.iconButtonDown.ImageTransparentColor = System.Drawing.Color.Empty;
            this.iconButtonDown.Name = "iconButtonDown";
            // 
            // iconButtonUp
            // 
            this.iconButtonUp.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            resources.ApplyResources(this.iconButtonUp, "iconButtonUp");
            this.iconButtonUp.ImageTransparentColor = System.Drawing.Color.Empty;
            this.iconButtonUp.Name = "iconButtonUp";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showYToolStripMenuItem,
            this.showGToolStripMenuItem,
            this.showBToolStripMenuItem,
            this.showPhaseToolStripMenuItem,
            this.toolStripSeparator1,
            this._226hzToolStripMenuItem,
            this._678hzToolStripMenuItem,
            this._800hzToolStripMenuItem,
            this._1000hzToolStripMenuItem,
            this.resonanceFrequencyToolStripMenuItem,
            this.toolStripSeparator2,
            this.adultAvrg226HzTo2000HzToolStripMenuItem,
            this.childAvrg795HzTo2000HzToolStripMenuItem,
            this.toolStripSeparator3,
            this.showCompensatedToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // showYToolStripMenuItem
            // 
            this.showYToolStripMenuItem.CheckOnClick = true;
            this.showYToolStripMenuItem.Name = "showYToolStripMenuItem";
            resources.ApplyResources(this.showYToolStripMenuItem, "showYToolStripMenuItem");
            this.showYToolStripMenuItem.Click += new System.EventHandler(this.showYToolStripMenuItem_Click);
            // 
            // showGToolStripMenuItem
            // 
            this.showGToolStripMenuItem.CheckOnClick = true;
            this.showGToolStripMenuItem.Name = "showGToolStripMenuItem";
            resources.ApplyResources(this.showGToolStripMenuItem, "showGToolStripMenuItem");
            this.showGToolStripMenuItem.Click += new System.EventHandler(this.showGToolStripMenuItem_Click);
            // 
            // showBToolStripMenuItem
            // 
            this.showBToolStripMenuItem.CheckOnClick = true;
            this.showBToolStripMenuItem.Name = "showBToolStripMenuItem";
            resources.ApplyResources(this.showBToolStripMenuItem, "showBToolStripMenuItem");
            this.showBToolStripMenuItem.Click += new System.EventHandler(this.showBToolStripMenuItem_Click);
            // 
            // showPhaseToolStripMenuItem
            // 
            this.showPhaseToolStripMenuItem.CheckOnClick = true;
            this.showPhaseToolStripMenuItem.Name = "showPhaseToolStripMenuItem";
            resources.ApplyResources(this.showPhaseToolStripMenuItem, "showPhaseToolStripMenuItem");
            this.showPhaseToolStripMenuItem.Click += new System.EventHandler(this.showPhaseToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // _226hzToolStripMenuItem
            // 
            this._226hzToolStripMenuItem.CheckOnClick = true;
            this._226hzToolStripMenuItem.Name = "_226hzToolStripMenuItem";
            resources.ApplyResources(this._226hzToolStripMenuItem, "_226hzToolStripMenuItem");
            this._226hzToolStripMenuItem.Click += new System.EventHandler(this._226hzToolStripMenuItem_Click);
            // 
            // _678hzToolStripMenuItem
            // 
            this._678hzToolStripMenuItem.CheckOnClick = true;
            this._678hzToolStripMenuItem.Name = "_678hzToolStripMenuItem";
            resources.ApplyResources(this._678hzToolStripMenuItem, "_678hzToolStripMenuItem");
            this._678hzToolStripMenuItem.Click += new System.EventHandler(this._678hzToolStripMenuItem_Click);
            // 
            // _800hzToolStripMenuItem
            // 
            this._800hzToolStripMenuItem.CheckOnClick = true;
            this._800hzToolStripMenuItem.Name = "_800hzToolStripMenuItem";
            resources.ApplyResources(this._800hzToolStripMenuItem, "_800hzToolStripMenuItem");
            this._800hzToolStripMenuItem.Click += new System.EventHandler(this._800hzToolStripMenuItem_Click);
            // 
            // _1000hzToolStripMenuItem
            // 
            this._1000hzToolStripMenuItem.CheckOnClick = true;
            this._1000hzToolStripMenuItem.Name = "_1000hzToolStripMenuItem";
            resources.ApplyResources(this._1000hzToolStripMenuItem, "_1000hzToolStripMenuItem");
            this._1000hzToolStripMenuItem.Click += new System.EventHandler(this._1000hzToolStripMenuItem_Click);
            // 
            // resonanceFrequencyToolStripMenuItem
            // 
            this.resonanceFrequencyToolStripMenuItem.Name = "resonanceFrequencyToolStripMenuItem";
            resources.ApplyResources(this.resonanceFrequencyToolStripMenuItem, "resonanceFrequencyToolStripMenuItem");
            this.resonanceFrequencyToolStripMenuItem.Click += new System.EventHandler(this.resonanceFrequencyToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // adultAvrg226HzTo2000HzToolStripMenuItem
            // 
            this.adultAvrg226HzTo2000HzToolStripMenuItem.CheckOnClick = true;
            this.adultAvrg226HzTo2000HzToolStripMenuItem.Name = "adultAvrg226HzTo2000HzToolStripMenuItem";
            resources.ApplyResources(this.adultAvrg226HzTo2000HzToolStripMenuItem, "adultAvrg226HzTo2000HzToolStripMenuItem");
            this.adultAvrg226HzTo2000HzToolStripMenuItem.Click += new System.EventHandler(this.adultAvrg226HzTo2000HzToolStripMenuItem_Click);
            // 
            // childAvrg795HzTo2000HzToolStripMenuItem
            // 
            this.childAvrg795HzTo2000HzToolStripMenuItem.CheckOnClick = true;
            this.childAvrg795HzTo2000HzToolStripMenuItem.Name = "childAvrg795HzTo2000HzToolStripMenuItem";
            resources.ApplyResources(this.childAvrg795HzTo2000HzToolStripMenuItem, "childAvrg795HzTo2000HzToolStripMenuItem");
            this.childAvrg795HzTo2000HzToolStripMenuItem.Click += new System.EventHandler(this.childAvrg795HzTo2000HzToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // showCompensatedToolStripMenuItem
            // 
            this.showCompensatedToolStripMenuItem.CheckOnClick = true;
            this.showCompensatedToolStripMenuItem.Name = "showCompensatedToolStripMenuItem";
            resources.ApplyResources(this.showCompensatedToolStripMenuItem, "showCompensatedToolStripMenuItem");
            this.showCompensatedToolStripMenuItem.Click += new System.EventHandler(this.showCompensatedToolStripMenuItem_Click);
            // 
            // leftToolStripMenuItem
            // 
            this.leftToolStripMenuItem.Name = "leftToolStripMenuItem";
            resources.ApplyResources(this.leftToolStripMenuItem, "leftToolStripMenuItem");
            this.leftToolStripMenuItem.Click += new System.EventHandler(this.leftToolStripMenuItem_Click);
            // 
            // rightToolStripMenuItem
            // 
            this.rightToolStripMenuItem.Name = "rightToolStripMenuItem";
            resources.ApplyResources(this.rightToolStripMenuItem, "rightToolStripMenuItem");
            this.rightToolStripMenuItem.Click += new System.EventHandler(this.rightToolStripMenuItem_Click);
            // 
            // showSelectedToolStripMenuItem
            // 
            this.showSelectedToolStripMenuItem.Name = "showSelectedToolStripMenuItem";
            resources.ApplyResources(this.showSelectedToolStripMenuItem, "showSelectedToolStripMenuItem");
            this.showSelectedToolStripMenuItem.Click += new System.EventHandler(this.showSelectedToolStripMenuItem_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.tympControlPanel, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // $this
            // 
            this.AssociatedTests = ((System.Collections.Generic.List<int>)(resources.GetObject("$this.AssociatedTests")));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Maroon;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.MinimumSize = new System.Drawing.Size(0, 10);
            this.Name = "WideBandGenerelTympControl";
            this.Load += new System.EventHandler(this.WideBandGenerelTympControl_Load);
            this.Resize += new System.EventHandler(this.WideBandGenerelTympControl_Resize);
            this.tympControlPanel.ResumeLayout(false);
            this.tympControlPanel.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Panel hosting the chart, title, ear icon, zoom buttons and whichever text field the
        /// layout uses.
        /// </summary>
        private ZenveNo.UI.Panel tympControlPanel;
        private ZenveNo.UI.IconButton iconButtonDown;
        private ZenveNo.UI.IconButton iconButtonUp;
        /// <summary>
        /// Its designer items are cleared in Initialize and added back each time the menu opens.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem showYToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showGToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showBToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showPhaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem _226hzToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _678hzToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _800hzToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _1000hzToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem adultAvrg226HzTo2000HzToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem childAvrg795HzTo2000HzToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem showCompensatedToolStripMenuItem;
        /// <summary>
        /// The three ear items are not among the designer items added to contextMenuStrip1; they
        /// are reached through their internal click handlers.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem leftToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showSelectedToolStripMenuItem;
        /// <summary>
        /// Ear icon placed beside the title by SetTestName and shown or hidden by ColorChange.
        /// </summary>
        private ZenveNo.UI.Panel panelEarSymbol;
        /// <summary>
        /// Title label whose text and position SetTestName sets.
        /// </summary>
        private ZenveNo.UI.Label labelTympText;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolStripMenuItem resonanceFrequencyToolStripMenuItem;

        #endregion

        #region Embedded classes and enumerables

        private delegate void DataReadyDelegate(double x, double y, double p, double abs);

        /// <summary>
        /// Used by OnDataReady to re-post itself to the UI thread.
        /// </summary>
        private delegate void OnDataDelegate(int p);

        /// <summary>
        /// Used by RemoveDefaultPoints to run on the UI thread.
        /// </summary>
        private delegate void RemoveDefaultPointsDelegate();

        /// <summary>
        /// Used by ResetGraph to run on the UI thread.
        /// </summary>
        private delegate void ResetGraph_Delegate();

        /// <summary>
        /// Used by UpdateUI to run on the UI thread.
        /// </summary>
        private delegate void UpdateDelegate();

        /// <summary>
        /// Used by UpdateTextFields to run on the UI thread.
        /// </summary>
        private delegate void UpdateTextFieldsDelegate(TympanometryTestDataLine testDataLine);

        #endregion
    }
}
