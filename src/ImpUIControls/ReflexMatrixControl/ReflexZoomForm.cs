/*
 * Shows one reflex measurement enlarged in a top-most tool window: a reflex line, a black stimulus
 * line, a dashed zero line and an ear-coloured filled background over an x range of 0 to 1500.
 * Data arrives in one of two ways. SendMessageToControls takes live messages, moves them to the UI
 * thread and appends one reflex point and one stimulus point per message. DisplayGraphData copies
 * every point from two existing curves at once. ChangeGraphDisplayMode rebuilds the Y range,
 * labels and grid from four property-backed fields and then recreates the background curve, so
 * those fields must be set before it runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using ZenveNo.IaGraph;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.UI;

using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;

namespace ImpUIControls.ReflexMatrixControl
{
    public partial class ReflexZoomForm : Form, ISessionObserver
    {
        #region Public Methods
        /// <summary>
        /// Builds the chart in code rather than in InitializeComponent and adds it to groupBox1.
        /// The reflex curve owns the axes. The stimulus curve and the grid curve get their own
        /// coordinate systems but point at the same XAxis and YAxis objects, so any later axis
        /// change made through reflexCurve applies to all three.
        /// </summary>
        public ReflexZoomForm()
        {
            InitializeComponent();
            // These double-buffering and user-paint styles apply to the form itself, not to the
            // chart added below.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            chart1 = new ZenveNo.IaGraph.Chart();
            chart1.BackColor = Color.White;
            chart1.Dock = DockStyle.Fill;
            chart1.Location = new Point(3, 23);
            chart1.Name = "chart1";
            chart1.ShowCoordinateSystems = true;
            chart1.Size = new Size(439, 158);
            chart1.TabIndex = 1;
            chart1.TitleText = "";
            groupBox1.Controls.Add(this.chart1);
            reflexCurve = chart1.NewCurve<ZenveNo.IaGraph.LineCurve>();
            reflexCurve.CoordinateSystem = chart1.NewCoordinateSystem();
            reflexCurve.CoordinateSystem.XAxis.Min = 0;
            // The x data runs from 0 to 1500. With the 0.001 unit factor and the custom labels
            // added in ChangeGraphDisplayMode (750 shown as "0.75", 1500 as "1.5"), the axis reads
            // in the short-seconds unit.
            reflexCurve.CoordinateSystem.XAxis.Max = 1500;
            reflexCurve.CoordinateSystem.XAxis.SetUnits(ImpUIControls.Properties.Resources.StringSecondShort, 0.001);
            reflexCurve.CoordinateSystem.XAxis.LabelFormat = "0.0";
            reflexCurve.LineWidth = 3;
            // This call must come after reflexCurve and its coordinate system exist, because it
            // writes to both. It also creates backgroundCurve, which the ear-colour code elsewhere
            // uses. At this point the display fields still hold their defaults: displayPositive is
            // true, while displayAs_0_15 and displaySymmetric are false.
            ChangeGraphDisplayMode(false, 0);
            reflexCurve.CoordinateSystem.YAxis.AxisPlacement = Placement.Left;
            reflexCurve.CoordinateSystem.YAxis.LabelFormat = "0.00";
            reflexCurve.Color = Color.Red;
            stimulusCurve = chart1.NewCurve<ZenveNo.IaGraph.LineCurve>();
            stimulusCurve.CoordinateSystem = chart1.NewCoordinateSystem();
            stimulusCurve.CoordinateSystem.XAxis = reflexCurve.CoordinateSystem.XAxis;
            stimulusCurve.CoordinateSystem.YAxis = reflexCurve.CoordinateSystem.YAxis;
            stimulusCurve.LineWidth = 2;
            stimulusCurve.Color = Color.Black;
            // The two lists are held by the curves from here on. Every later reset calls Clear on
            // these same lists rather than replacing them.
            List<XYPoint> list = new List<XYPoint>();
            List<XYPoint> list2 = new List<XYPoint>();
            reflexCurve.DataList = list;
            stimulusCurve.DataList = list2;
            // A two-point dashed grey line from (0, 0) to (1500, 0) marks the zero level across
            // the whole x range.
            ZenveNo.IaGraph.LineCurve gridLineCurve = chart1.NewCurve<ZenveNo.IaGraph.LineCurve>();
            gridLineCurve.CoordinateSystem = chart1.NewCoordinateSystem();
            gridLineCurve.CoordinateSystem.XAxis = reflexCurve.CoordinateSystem.XAxis;
            gridLineCurve.CoordinateSystem.YAxis = reflexCurve.CoordinateSystem.YAxis;
            gridLineCurve.Color = Color.Gray;
            gridLineCurve.LineStyle = LineStyle.Dashed;
            gridLineCurve.LineWidth = 1;
            List<XYPoint> gridDataList = new List<XYPoint>();
            gridDataList.Add(new XYPoint(0, 0));
            gridDataList.Add(new XYPoint(1500, 0));
            gridLineCurve.DataList = gridDataList;
            // The chart is cleared and then the three curves are added in a fixed order: reflex,
            // then stimulus, then the zero line.
            chart1.ClearAll();
            chart1.AddCurve(reflexCurve);
            chart1.AddCurve(stimulusCurve);
            chart1.AddCurve(gridLineCurve);
        }
        /// <summary>
        /// Not attached in InitializeComponent, which wires ReflexZoomForm_Load_1 to Load.
        /// </summary>
        void ReflexZoomForm_Load(object sender, EventArgs e)
        {}



        #endregion

        #region Public Properties
        /// <summary>
        /// Like the setters below, this only stores the value. Nothing redraws until
        /// ChangeGraphDisplayMode is called again.
        /// </summary>
        public ProbeToneFrequency ProbeToneFrequency
        {
            get { return probeToneFrequency; }
            set { probeToneFrequency = value; }
        }
        public int TestID
        {
            get { return testID; }
            set { testID = value; }
        }
        /// <summary>
        /// When false, incoming reflex Y values are negated before plotting, and the axis labels
        /// are built so that they show the magnitude of the stored value.
        /// </summary>
        public bool DisplayPositive
        {
            get { return displayPositive; }
            set { displayPositive = value; }
        }
        /// <summary>
        /// Selects the smaller Y range for the chart: 0.15 instead of 0.25 for F1000, or 0.3
        /// instead of 0.5 for any other probe tone.
        /// </summary>
        public bool DisplayAs_0_15
        {
          get { return displayAs_0_15; }
          set { displayAs_0_15 = value; }
        }

        public EarSide EarSide
        {
          get { return earSide; }
          set { earSide = value; }
        }

        /// <summary>
        /// When true, the Y axis is centred on zero. When false, the range runs from 0.05 past zero
        /// out to the full value on the data side only.
        /// </summary>
        public bool DisplaySymmetric
        {
          get { return displaySymmetric; }
          set { displaySymmetric = value; }
        }
        #endregion

        private bool displayPositive = true;
        private bool displayAs_0_15;
        /// <summary>
        /// Caption suffix built from the level of the first message of a run. NewReflexData
        /// prefixes it with the reflex resource text for the group box caption.
        /// </summary>
        private string descrip = "";
        private EarSide earSide;
        private bool displaySymmetric;

        #region Virtual Function SessionObserver
        /// <summary>
        /// Set from OnStartTest. Nothing in the code shown here reads it.
        /// </summary>
        private int row;
        /// <summary>
        /// Raised from the close handlers and from the Ctrl+Z key handler.
        /// </summary>
        public event CloseZoomForm closeZoomFormEvent;

        private int testID = 0;
        #endregion
        /// <summary>
        /// On Ctrl+Z, Close() runs the FormClosing handler wired in InitializeComponent, and that
        /// handler raises closeZoomFormEvent when it has subscribers. After Close returns, this
        /// method raises the event directly.
        /// </summary>
        private void ReflexZoomForm_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if ((e.Control) && (e.KeyCode == Keys.Z))
            {
                this.Close();
                closeZoomFormEvent();
            }
        }

        /// <summary>
        /// Raises the close event only when there is at least one subscriber.
        /// </summary>
        private void ReflexZoomForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (closeZoomFormEvent != null)
                closeZoomFormEvent();
            
        }



        #region SessionObserver Members
        /// <summary>
        /// Records the sub-test index only. It does not clear the chart or change the display.
        /// </summary>
        public void OnStartTest(int testIndex, int subIndex)
        {
            row = subIndex;
        }

        /// <summary>
        /// Only messages whose ToString() returns "ReflexGrowth" are handled; any other message is
        /// ignored. On a worker thread, the result of Clone is posted back to this method with
        /// BeginInvoke. On the UI thread, it passes the ToString test again, is cloned again and is
        /// then plotted.
        /// </summary>
        public void SendMessageToControls(Object obj)
        {
            if (obj.ToString() == "ReflexGrowth")
            {
                // The cast assumes that every object reporting "ReflexGrowth" is a
                // ReflexTestDataInfo.
                ReflexTestDataInfo rtd = ((ReflexTestDataInfo)obj).Clone();
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new Action<Object>(SendMessageToControls), new object[] { rtd });
                    return;
                }
                // The first message of a run resets the caption text and the ear colours and
                // empties both point lists. Later messages only append points.
                if (rtd.IsFirstTime)
                {
                    // For example, a level of 90 gives a caption suffix of "90" followed by the dB
                    // resource string and a trailing space. fAndDelta adds nothing.
                    string vdBInfo = rtd.Level.ToString() + ImpUIControls.Properties.Resources.dB + " ";
                    string fAndDelta = "";

                    descrip = vdBInfo + fAndDelta;
                    // A Left ear gives blue; every other value gives red. backgroundCurve must
                    // already exist, which the constructor guarantees through
                    // ChangeGraphDisplayMode.
                    if (rtd.Earside == EarSide.Left)
                    {
                        reflexCurve.Color = Color.Blue;
                        backgroundCurve.Color2 = ImpConstants.BlueGraphColor;
                    }
                    else
                    {
                        reflexCurve.Color = Color.Red;
                        backgroundCurve.Color2 = ImpConstants.ReadGraphColor;
                    }
                    reflexCurve.DataList.Clear();
                    stimulusCurve.DataList.Clear();
                }
                // With displayPositive false, a ReflexYData of 0.10 is stored as -0.10. The
                // negative-mode axis labels that point "0.10", so the reading matches the original
                // value.
                if (!displayPositive)
                    reflexCurve.DataList.Add(new XYPoint(rtd.ReflexXData, -1 * rtd.ReflexYData));
                else
                    reflexCurve.DataList.Add(new XYPoint(rtd.ReflexXData, rtd.ReflexYData));
                // The stimulus point, the caption and the redraw happen in NewReflexData. One
                // message therefore adds exactly one point to each curve.
                NewReflexData(rtd);
            }
        }

        public void ClearControl(int testIndex, int subIndex)
        {}
        public void DoPause(int testIndex, int subtest, int value)
        {
        }
        public void ShowWarning(int subIndex, string text, int level)
        {
        }

        private delegate void NewDataDelegateDataInfo(ReflexTestDataInfo rtdi);

        /// <summary>
        /// Appends the stimulus point, rewrites the caption and redraws the chart. If called off
        /// the UI thread, it re-posts itself with BeginInvoke instead.
        /// </summary>
        private void NewReflexData(ReflexTestDataInfo rtd)
        {
            if (this.InvokeRequired)
            {
                NewDataDelegateDataInfo theDelegate = new NewDataDelegateDataInfo(NewReflexData);
                this.BeginInvoke(theDelegate, new object[] { rtd });
                return;
            }
            stimulusCurve.DataList.Add(new XYPoint(rtd.StimulusXData, rtd.StimulusYData));
            // The caption is the reflex resource text, two spaces, and then the descrip value from
            // the latest first-time message.
            this.groupBox1.Text = ImpUIControls.Properties.Resources.Reflex + "  " + descrip;
            chart1.UpdateUi();
        }

        private delegate void NewDataDelegated(int testId, int row, int col);

        /// <summary>
        /// Public overload with an empty body. Calls that pass ids instead of a data object change
        /// nothing.
        /// </summary>
        public void NewReflexData(int testId, int row, int col)
        {}

        private void NewDataD(int testId, int row, int col)
        { }

        public void OnDataReady(int p)
        { }
        /// <summary>
        /// Empties both point lists without calling chart1.UpdateUi, so the chart keeps its old
        /// drawing until the next redraw.
        /// </summary>
        public void OnTestDone(int testIndex, int subIndex)
        {
            reflexCurve.DataList.Clear();
            stimulusCurve.DataList.Clear();

        }
        public void OnTestChange(int testIndex)
        { }
        public void OnSettingsChanged(int testIndex, int subIndex)
        { }
        /// <summary>
        /// Same reset as OnTestDone: both lists are cleared and no redraw is requested.
        /// </summary>
        public void OnSubTestDone(int testIndex)
        {
            reflexCurve.DataList.Clear();
            stimulusCurve.DataList.Clear();
        } 
        public void OnClose()
        { }
        public void OnChangeSelectedEar(EarSide side)
        { }
        #endregion

        #region ISessionObserver Members

        /// <summary>
        /// Empty setup hook. All chart setup happens in the constructor.
        /// </summary>
        public void InitializeUsercontrol()
        {
        }

        #endregion

        #region ISessionObserver Members


        /// <summary>
        /// Empty explicit implementation. Activation has no effect on this window.
        /// </summary>
        void ISessionObserver.Activate(int testIndex)
        {
        }

        void ISessionObserver.Deactivate()
        {
        }

        /// <summary>
        /// Calls made through ISessionObserver land here, not on the empty public
        /// OnChangeSelectedEar above. The side is stored and the colours are recoloured at once:
        /// Right gives red, and every other value gives blue.
        /// </summary>
        void ISessionObserver.OnChangeSelectedEar(EarSide side)
        {
            earSide = side;
            if (side == EarSide.Right)
            {
                backgroundCurve.Color2 = ImpConstants.ReadGraphColor;
                reflexCurve.Color = Color.Red;
            }
            else
            {
                reflexCurve.Color = Color.Blue;
                backgroundCurve.Color2 = ImpConstants.BlueGraphColor;
            }
        }

        /// <summary>
        /// Clears both lists when a sub-test begins, so points from a previous sub-test are not
        /// joined to the new ones.
        /// </summary>
        public void OnSubTestStart(int testIndex)
        {
            reflexCurve.DataList.Clear();
            stimulusCurve.DataList.Clear();
        }

        public void SetManualMode(bool isManual)
        {
        }

        #endregion

        /// <summary>
        /// Created in the constructor and never replaced. Other methods rely on it being non-null,
        /// and its coordinate system supplies the shared axes.
        /// </summary>
        private LineCurve reflexCurve;
        private LineCurve stimulusCurve;
        /// <summary>
        /// Stays null until ChangeGraphDisplayMode first runs with the mean display switched on.
        /// After that it is reused.
        /// </summary>
        private TextCurve textCurve;
        /// <summary>
        /// Replaced on every ChangeGraphDisplayMode call so that it matches the current axis range.
        /// Its Color2 carries the ear colour.
        /// </summary>
        private FilledCurve backgroundCurve;
        private ProbeToneFrequency probeToneFrequency;

        #region Graph Control methods
        /// <summary>
        /// Replaces the chart contents with copies of the points of two existing curves. It sets
        /// the ear colour, rebuilds the axes and mean text, sets the caption and redraws. It
        /// returns without change only when both curves are null.
        /// </summary>
        public void DisplayGraphData(Curve refCurve, Curve stimCurve, string description, EarSide side, bool showMeanNumberOnGraph, double meanOfArea)
        {
            if ((refCurve == null) && (stimCurve == null))
                return;

            // Stored before ChangeGraphDisplayMode runs, because that method reads EarSide when it
            // colours the new background curve.
            this.EarSide = side;
            if (side == EarSide.Right)
            {
                reflexCurve.Color = Color.Red;
                backgroundCurve.Color2 = ImpConstants.ReadGraphColor;
            }
            else
            {
                reflexCurve.Color = Color.Blue;
                backgroundCurve.Color2 = ImpConstants.BlueGraphColor;
            }
            // Runs before any points are copied. Axis limits and labels are then in place when the
            // data is first drawn.
            ChangeGraphDisplayMode(showMeanNumberOnGraph, meanOfArea);
            reflexCurve.DataList.Clear();
            stimulusCurve.DataList.Clear();
            // The caller's description replaces the whole caption, including the level text built
            // by SendMessageToControls.
            this.groupBox1.Text = description;

            // Draws the emptied chart once. The second UpdateUi below draws the copied points.
            chart1.UpdateUi();


            // Points are copied into new XYPoint objects. Later changes to the source curve's list
            // do not reach this chart.
            foreach (XYPoint xy in refCurve.DataList)
                reflexCurve.DataList.Add(new XYPoint(xy.X, xy.Y));

            foreach (XYPoint xy2 in stimCurve.DataList)
                stimulusCurve.DataList.Add(new XYPoint(xy2.X, xy2.Y));

            chart1.UpdateUi();
        }

        /// <summary>
        /// Rebuilds the Y range, labels and grid from displayPositive, displayAs_0_15,
        /// probeToneFrequency and displaySymmetric, a tree of eight branch combinations. It then
        /// sets the fixed x labels, optionally adds the mean text, and recreates the background
        /// fill to cover the new range. The ShowMeanNumberOnGraph argument only adds or updates the
        /// text; it never removes it.
        /// </summary>
        public void ChangeGraphDisplayMode(bool ShowMeanNumberOnGraph, double meanOfArea)
        {
            // Old labels and grid lines are dropped first, so repeated calls do not stack labels
            // from earlier modes.
            reflexCurve.CoordinateSystem.YAxis.ClearLabels();
            reflexCurve.CoordinateSystem.XAxis.ClearLabels();
            reflexCurve.CoordinateSystem.YAxis.ClearGridLines();
            reflexCurve.CoordinateSystem.XAxis.ClearGridLines();

            // Negative display: ranges lie mostly below zero to match the negated data. Custom
            // labels print the absolute value, so -0.10 is labelled "0.10" and +0.05 is labelled
            // "-0.05".
            if (!displayPositive)
            {
                reflexCurve.CoordinateSystem.YAxis.ClearLabels();

                if (displayAs_0_15)
                {
                    // Only F1000 uses the smaller 0.15/0.25 ranges and the StringMl unit. Every
                    // other probe tone takes the 0.3/0.5 ranges and, where a unit is set,
                    // StringMmho.
                    if (probeToneFrequency == ProbeToneFrequency.F1000)
                    {
                        // Symmetric: -0.15 to 0.15 with generated labels. Non-symmetric: -0.15 to
                        // 0.05 with hand-written labels.
                        if (displaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.15;
                            reflexCurve.CoordinateSystem.XAxis.FloatingAxisLocation = 0.05;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.15;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(6);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(ImpUIControls.Properties.Resources.StringMl, 1);
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.15, 0.15, 6, LineStyle.Dashed);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.15;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                            // Each label text is the sign-flipped value at its position. This
                            // keeps the axis reading in the units of the original, un-negated
                            // data.
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.05, "-0.05");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.05, "0.05");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.10, "0.10");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.15, "0.15");
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.15, 0.05, 4, LineStyle.Dashed);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(ImpUIControls.Properties.Resources.StringMl, 1);

                        }
                    }
                    else
                    {
                        if (displaySymmetric)
                        {
                            // This branch sets no unit, so the axis keeps whatever unit the
                            // previous call left.
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.3;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.3;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(0.3, -0.3, 6);
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.3, 0.3, 6, LineStyle.Dashed);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(ImpUIControls.Properties.Resources.StringMmho, 1);
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.3;
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.05, "-0.05");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.10, "0.10");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.20, "0.20");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.30, "0.30");
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(0.05, -0.3, 4, LineStyle.Dashed);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(ImpUIControls.Properties.Resources.StringMmho, 1);
                        }
                    }
                }
                else
                {
                    // Not displayAs_0_15: the same layout as above, widened to 0.25 for F1000 or
                    // 0.5 for other probe tones.
                    if (probeToneFrequency == ProbeToneFrequency.F1000)
                    {
                        if (displaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.25;
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.25;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(10);
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.25, 0.25, 10, LineStyle.Dashed);
                        }
                        else
                        {
                            // Range from -0.25 to 0.05, with a label every 0.05 from "-0.05" at
                            // the top to "0.25" at the bottom.
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.25;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.05, "-0.05");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.05, "0.05");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.10, "0.10");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.15, "0.15");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.20, "0.20");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.25, "0.25");
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.25, 0.05, 6, LineStyle.Dashed);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(ImpUIControls.Properties.Resources.StringMl, 1);

                        }
                    }
                    else
                    {
                        if (displaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.5;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.5;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(0.5, -0.5, 10);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(ImpUIControls.Properties.Resources.StringMmho, 1);

                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.5, 0.5, 10, LineStyle.Dashed);
                        }
                        else
                        {
                            // Range from -0.5 to 0.05, with labels every 0.1 down to "0.50" and
                            // "-0.05" at the top.
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.5;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(ImpUIControls.Properties.Resources.StringMmho, 1);

                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.05, "-0.05");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.10, "0.10");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.20, "0.20");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.30, "0.30");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.40, "0.40");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.50, "0.50");
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.5, 0.5, 10, LineStyle.Dashed);
                        }
                    }
                }
            }
            else
            {
                // Positive display: ranges lie mostly above zero, and labels show the plotted
                // value as it is.
                if (displayAs_0_15)
                {
                    if (probeToneFrequency == ProbeToneFrequency.F1000)
                    {
                        if (displaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.15;
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.15;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(6);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(ImpUIControls.Properties.Resources.StringMl, 1);

                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.15, 0.15, 6, LineStyle.Dashed);
                        }
                        else
                        {
                            // Non-symmetric positive ranges start at -0.05, so a small dip just
                            // below zero stays visible.
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.15;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(4);
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.05, 0.15, 4, LineStyle.Dashed);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(ImpUIControls.Properties.Resources.StringMl, 1);

                        }
                    }
                    else
                    {
                        if (displaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.3;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.3;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(0.3, -0.3, 6);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(ImpUIControls.Properties.Resources.StringMmho, 1);
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.3, 0.3, 6, LineStyle.Dashed);
                        }
                        else
                        {
                            // Range from -0.05 to 0.3, with labels every 0.1 plus "-0.05". The
                            // grid starts at 0 rather than at the axis minimum.
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.3;
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.05, "-0.05");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.1, "0.10");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.2, "0.20");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.3, "0.30");
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(ImpUIControls.Properties.Resources.StringMmho, 1);
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(0, 0.3, 3, LineStyle.Dashed);
                        }
                    }
                }

                else
                {
                    if (probeToneFrequency == ProbeToneFrequency.F1000)
                    {
                        if (displaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.25;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.25;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels( 10);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(ImpUIControls.Properties.Resources.StringMl, 1);

                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.25, 0.25, 10, LineStyle.Dashed);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.25;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(6);
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.05, 0.25, 6, LineStyle.Dashed);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(ImpUIControls.Properties.Resources.StringMl, 1);
                        }
                    }
                    else
                    {
                        if (displaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.5;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.5;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(0.5, -0.5, 10);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(ImpUIControls.Properties.Resources.StringMmho, 1);
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.5, 0.5, 10, LineStyle.Dashed);
                        }
                        else
                        {
                            // Range from -0.05 to 0.5, with labels every 0.1 plus "-0.05".
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.5;
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.05, "-0.05");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.1, "0.10");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.2, "0.20");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.3, "0.30");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.4, "0.40");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.5, "0.50");
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(ImpUIControls.Properties.Resources.StringMmho, 1);
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(0, 0.5, 5, LineStyle.Dashed);
                        }
                    }
                }
            }
            // Same x labels in every mode: 0, 750 and 1500 shown as 0.0, 0.75 and 1.5 seconds.
            reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(0, "0.0");
            reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(750, "0.75");
            reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(1500, "1.5");
            reflexCurve.CoordinateSystem.XAxis.SetAutoGrid(0, 1500, 15, LineStyle.Dashed);


            // The mean text is created on the first call with the flag set. Later calls only
            // replace its string and keep the original position, even if the Y range has changed.
            if (ShowMeanNumberOnGraph)
            {
                string meanStr;
                System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                // Values above -1 are formatted to two decimals in the current thread culture, so
                // 0.1234 becomes "0.12", or "0,12" in a comma-decimal culture. Values of -1 and
                // below show a single space.
                if (-1 < meanOfArea)
                    meanStr = String.Format(culture, "{0:0.00}", meanOfArea);
                else
                    meanStr = " ";

                if (textCurve == null)
                {
                    textCurve = chart1.NewCurve<TextCurve>();
                    textCurve.TextLabels.Add(meanStr);
                    textCurve.Font = Fonts.Normal;
                    textCurve.CoordinateSystem = chart1.NewCoordinateSystem();
                    textCurve.CoordinateSystem.XAxis = reflexCurve.CoordinateSystem.XAxis;
                    textCurve.CoordinateSystem.YAxis = reflexCurve.CoordinateSystem.YAxis;
                    // The text sits at x = 1300, near the right edge, on the data side of the
                    // axis. For example, positive, displayAs_0_15, F1000, symmetric gives a Max of
                    // 0.15 and puts the text at y = 0.11. The negative form of the same mode puts
                    // it at Min + 0.04 = -0.11.
                    if (displayPositive)
                    {
                        if (displayAs_0_15)
                            textCurve.DataList.Add(new XYPoint(1300, reflexCurve.CoordinateSystem.YAxis.Max - 0.04));
                        else
                            textCurve.DataList.Add(new XYPoint(1300, reflexCurve.CoordinateSystem.YAxis.Max - 0.07));
                    }
                    else
                    {
                        if (displayAs_0_15)
                            textCurve.DataList.Add(new XYPoint(1300, reflexCurve.CoordinateSystem.YAxis.Min + 0.04));
                        else
                            textCurve.DataList.Add(new XYPoint(1300, reflexCurve.CoordinateSystem.YAxis.Min + 0.07));
                    }
                    textCurve.TextBoxStyle = TextBoxStyle.NoBox;
                    chart1.AddCurve(textCurve);
                }
                else if (0 < textCurve.TextLabels.Count)
                {
                    // Only the first label is replaced. The list is checked to be non-empty first.
                    textCurve.TextLabels[0] = meanStr;
                }
            }
            // The old fill is removed before a new one is made, so only one background curve is on
            // the chart at a time.
            if (backgroundCurve != null)
                chart1.RemoveCurve(backgroundCurve);
            backgroundCurve = chart1.NewCurve<FilledCurve>();
            backgroundCurve.Color = Color.Transparent;
            // Unlike the other curves, it shares reflexCurve's coordinate system object itself,
            // not only its axes.
            backgroundCurve.CoordinateSystem = reflexCurve.CoordinateSystem;
            backgroundCurve.DataList.Clear();
            backgroundCurve.DataList2.Clear();
            // DataList is the top edge at YAxis.Max and DataList2 is the bottom edge at YAxis.Min,
            // both spanning XAxis.Min to XAxis.Max. The fill therefore covers the whole plot area
            // of the current mode.
            backgroundCurve.DataList.Add(new XYPoint(reflexCurve.CoordinateSystem.XAxis.Min, reflexCurve.CoordinateSystem.YAxis.Max));
            backgroundCurve.DataList.Add(new XYPoint(reflexCurve.CoordinateSystem.XAxis.Max, reflexCurve.CoordinateSystem.YAxis.Max));
            backgroundCurve.DataList2.Add(new XYPoint(reflexCurve.CoordinateSystem.XAxis.Min, reflexCurve.CoordinateSystem.YAxis.Min));
            backgroundCurve.DataList2.Add(new XYPoint(reflexCurve.CoordinateSystem.XAxis.Max, reflexCurve.CoordinateSystem.YAxis.Min));

            // Left gives blue and every other side gives red, taken from the EarSide field.
            if (EarSide == EarSide.Left)
                backgroundCurve.Color2 = ImpConstants.BlueGraphColor;
            else
                backgroundCurve.Color2 = ImpConstants.ReadGraphColor;

            // Added with index -1, unlike the other curves, which are added with the
            // single-argument AddCurve.
            chart1.AddCurve(-1, backgroundCurve);
        }

        #endregion



        #region ISessionObserver Members


        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
        }

        #endregion

        #region ISessionObserver Members


        public void SetTestIndex(int testIndex)
        {
        }

        #endregion

        /// <summary>
        /// Wired to FormClosing in InitializeComponent. Subscribers are told before the form
        /// finishes closing, and the event is only raised when someone is subscribed.
        /// </summary>
        private void ReflexZoomForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (closeZoomFormEvent != null)
                closeZoomFormEvent();
        }

        private void tableLayoutPanel4_Paint(object sender, PaintEventArgs e)
        { }

        /// <summary>
        /// The handler actually attached to Load. It does nothing, because all setup is done in the
        /// constructor.
        /// </summary>
        private void ReflexZoomForm_Load_1(object sender, EventArgs e)
        { }

    }
}
