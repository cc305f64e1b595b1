/*
 * Displays tympanometry and swept-probe-tone results for one ear, either a fixed ear or whichever
 * ear the logic manager has selected. It hosts a GenerelTympControl graph plus a large or small
 * text panel, and it keeps them in step with the test data, the settings and the context menu.
 * Session callbacks drive one shared state: currentTestIndex, selectedTestDataLineList and the
 * running and started flags. SetTestIndex or Activate loads the settings and rebuilds the line
 * list. OnStartTest, or OnSubTestStart for swept probe tone, sets the running flag, and
 * OnDataReady streams points only while that flag is set. OnTestDone or OnSubTestDone then fills
 * the text fields. Manual recording is driven through OnSettingsChanged, and the display wizard
 * adds menu items that UnloadedByDisplayWizard removes again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DisplayWizard;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.UI;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ImpUIControls.Properties;
using ImpUIControls.Tymp;
using Label = ZenveNo.UI.Label;
using Panel = System.Windows.Forms.Panel;
using Resources = ImpUIControls.Properties.Resources;

namespace ImpUIControls
{
    /// <summary>
    /// Represents a Tymp UI Control.
    /// </summary>
    public class TympControl : TitanUserControl, IDockingControl, ISessionObserver, ISettingObserver,
                               ControlTransferInterface
    {
        private const int minWidth = 10;
        private const int minHeight = 10;
        private const double maxRatioDiff = 0;
        private const int labelSize = 35;

        /// <summary>
        /// When true, the Y/G/B and compensated menu handlers change only this control's fields and
        /// graph, and never write the flags back into the stored test data.
        /// </summary>
        private bool isInDisplayWizard;
        private TympTextFieldSmall textFieldSmall;
        private TympTextFieldLarge textFieldLarge;
        /// <summary>
        /// -1 means no test is chosen. Init and InitializeUsercontrol reset it to -1, and
        /// SetTestIndex then falls back to the first associated test.
        /// </summary>
        private int currentTestIndex;
        private bool showB;
        private bool showG;
        private bool showCompensated;
        private bool isManualMode;
        /// <summary>
        /// The lines handed to the graph on every UpdateGraph call. Its first element supplies the
        /// numbers in the text fields, and recording replaces its content with a single line.
        /// </summary>
        private List<TympanometryTestDataLine> selectedTestDataLineList;
        /// <summary>
        /// Fixed ear of this control. EarSide.Undefined makes the control follow selectedEar, and
        /// every ear check in the class accepts Undefined as a match.
        /// </summary>
        private EarSide earSide;
        /// <summary>
        /// Running number put in front of each data-set menu item. CreateSelectedTestDataLineList
        /// resets it to 1, so the first rebuilt item reads "1: ...".
        /// </summary>
        private int testDataLineCount;
        /// <summary>
        /// Makes sure the ear volume is taken only once per test, from the first data line that
        /// arrives. OnStartTest and ClearControl clear it so the next test sets it again.
        /// </summary>
        private bool earVolumeHasBeenSet;
        /// <summary>
        /// Data-set items in the context menu. Each item's Tag holds its TympanometryTestDataLine,
        /// and the click and zoom handlers cast it back.
        /// </summary>
        private List<ToolStripMenuItem> dataSetMenuItems;
        /// <summary>
        /// Gate for OnDataReady, OnPressureMeasurementReady and OnSubTestDone. It is set by
        /// OnStartTest (tympanometry), by OnSubTestStart (swept probe tone) and by manual mode, and
        /// it is cleared by OnTestDone.
        /// </summary>
        private bool currentTestIsRunning;
        /// <summary>
        /// Used only for swept probe tone. OnStartTest sets it, and OnSubTestStart acts only while
        /// it is set, so subtest events before a start are ignored.
        /// </summary>
        private bool currentTestIsStarted;
        /// <summary>
        /// True while the current test is associated with this control and the control's ear
        /// matches the selected ear. SetManualMode only enables manual graphing when it is set.
        /// </summary>
        private bool selected;
        private string controlHeaderTitle = "";
        /// <summary>
        /// Probe frequency divided by 226.0, set in SetFrequency. At 678 it is 3.0 and at 226 it is
        /// 1.0; StopRecording divides the recorded Y by it to get the ear volume.
        /// </summary>
        private double convertionRatioBetweenMlMmoh;

        private bool isRecording;

        /// <summary>
        /// Chooses which swept-probe-tone data line and frequency this control shows: the pre-tymp
        /// pass when true, the post-tymp pass when false.
        /// </summary>
        private bool isSPTPreTymp = true;

        private TestDataManager testDataManager = TestDataManager.Instance();
        private LogicManager logicManager = LogicManager.Instance();
        private List<ToolStripMenuItem> earSideSelectMenuItems;
        /// <summary>
        /// Placed before and after the ear-side items in the wizard menu. UnloadedByDisplayWizard
        /// removes it in a loop for as long as the menu still contains it.
        /// </summary>
        private ToolStripSeparator toolStripSeparator2;
        private GenerelTympControl generelTympControl;
        /// <summary>
        /// Starts true, matching the designer's checked ShowYMenuItem. The Y/G/B click handlers
        /// keep at least one of the three on.
        /// </summary>
        private bool showY = true;
        /// <summary>
        /// Chooses between the pressure gradient and the volume gradient in UpdateTextFields, and
        /// between the dapa unit and the compliance unit in SetFrequency.
        /// </summary>
        private Gradient gradientSetting = Gradient.Pressure;
        /// <summary>
        /// Probe frequency last applied. A value of 0 leaves the frequency out of the header text.
        /// </summary>
        private int frequency;
        private PanelWithHeadline framePanel;
        private Panel mainArea;
        /// <summary>
        /// Point with the largest x seen during manual recording. StopRecording uses its Y as the
        /// ear volume.
        /// </summary>
        private XYPoint rightMostPoint;
        private System.ComponentModel.IContainer components;
        private Label label1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem ShowYMenuItem;
        private ToolStripMenuItem ShowGMenuItem;
        private ToolStripMenuItem ShowBMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem showCompensatedToolStripMenuItem;
        private Label label3;

        /// <summary>
        /// Creates a TympControl.
        /// </summary>
        /// <param name="type">Type of test.</param>
        /// <param name="side">Which ear this tymp is placed on.</param>
        public TympControl(TestType type, EarSide side)
        {
            // The frame panel must exist before Init runs, because Init adds the graph to
            // mainArea, which is the frame's content panel.
            framePanel = new PanelWithHeadline();
            framePanel.Dock = DockStyle.Fill;
            framePanel.EarSide = side;
            mainArea = framePanel.Content;
            Controls.Add(framePanel);

            testType = type;
            earSide = side;
            // Init reads the selected ear from the logic manager again, so the value here is
            // overwritten straight away.
            selectedEar = LogicManager.Instance().Earside;
            Init();
        }

        /// <summary>
        /// Creates a TympControl.
        /// </summary>
        /// <param name="type">Type of test.</param>
        public TympControl(TestType type)
            : this(type, EarSide.Undefined)
        {
        }

        private void Init()
        {
            // Reset before any other setup so the graph and SetTestIndex start from the no-test
            // state.
            currentTestIndex = -1;
            // Must run before the lines below, because it creates the context menu items they use,
            // such as showCompensatedToolStripMenuItem.
            InitializeComponent();
            textFieldSmall = new TympTextFieldSmall();
            textFieldSmall.Dock = DockStyle.Bottom;

            textFieldLarge = new TympTextFieldLarge();
            textFieldLarge.Dock = DockStyle.Bottom;

            // Detaches and disposes any existing graph. On first construction the field is still
            // null, so nothing happens.
            DisposeGeneralTympControl();

            generelTympControl = new GenerelTympControl();
            generelTympControl.BackColor = Color.Transparent;
            generelTympControl.CurrentTestIndex = -1;
            generelTympControl.Dock = DockStyle.Top;
            generelTympControl.Font = new Font(
                "Tahoma",
                14F,
                FontStyle.Regular,
                GraphicsUnit.Point,
                ((byte) (0)));
            generelTympControl.IsRunning = false;
            generelTympControl.Location = new Point(0, 0);
            generelTympControl.Margin = new Padding(0);
            generelTympControl.MinimumSize = new Size(100, 100);
            generelTympControl.Name = "generelTympControl";
            selectedEar = logicManager.Earside;

            // The graph shows the fixed ear, or the currently selected ear when the control
            // follows the selection.
            if (earSide == EarSide.Undefined)
            {
                generelTympControl.EarSide = selectedEar;
            }
            else
            {
                generelTympControl.EarSide = earSide;
            }

            generelTympControl.TabIndex = 0;
            generelTympControl.SetZoomVisible(true);
            // These four subscriptions match the four removals in DisposeGeneralTympControl, which
            // stop the graph from calling back into a disposed control.
            generelTympControl.ShowCompensatedChanged +=
                new ShowCompensatedChangedDelegate(ShowCompensatedChanged);
            generelTympControl.ShowBChanged += new ShowCompensatedChangedDelegate(ShowBChanged);
            generelTympControl.ShowGChanged += new ShowCompensatedChangedDelegate(ShowGChanged);
            generelTympControl.ZoomFactorChanged +=
                new ZoomFactorChangedDelegate(generelTympControl_ZoomFactorChanged);
            mainArea.Controls.Add(generelTympControl);

            // Forced so that a text panel is added and the graph height is set even though
            // controlSize has not changed yet. The thresholds below are assigned only after this
            // first call.
            ResizeControl(true);
            Name = ImpConstants.TympControlName;
            Dock = DockStyle.Right;
            // Size thresholds read when the size class is worked out on later resizes: large needs
            // 400x400, medium 400x300 and small 300x300.
            minLarge.Width = 400;
            minLarge.Height = 400;
            minMedium.Width = 400;
            minMedium.Height = 300;
            minSmall.Width = 300;
            minSmall.Height = 300;
            selectedTestDataLineList = new List<TympanometryTestDataLine>();
            dataSetMenuItems = new List<ToolStripMenuItem>();
            toolStripSeparator2 = new ToolStripSeparator();
            earSideSelectMenuItems = new List<ToolStripMenuItem>();
            testDataLineCount = 1;
            // The compensated view starts on, and the field, the menu check and the graph are set
            // together so they agree.
            showCompensated = true;
            showCompensatedToolStripMenuItem.Checked = true;
            generelTympControl.ShowCompensated(true);
        }

        /// <summary>
        /// Stores the new zoom on the first checked data-set line, so switching back to that line
        /// can restore it. If no item is checked the value is dropped.
        /// </summary>
        private void generelTympControl_ZoomFactorChanged(double zoomFactor)
        {
            //find selected dataline menuitem
            foreach (ToolStripMenuItem menuItem in dataSetMenuItems)
            {
                if (menuItem.Checked == true)
                {
                    ((TympanometryTestDataLine) menuItem.Tag).ZoomFactor = zoomFactor;
                    break;
                }
            }
        }

        /// <summary>
        /// Occurs when showcompensated changes in generel tymp control.
        /// </summary>
        /// <param name="showCompensated">True if show compensated is on.</param>
        public void ShowCompensatedChanged(bool showCompensated)
        {
            // Raised by the graph itself, so only the menu check and the redraw need syncing here.
            this.showCompensated = showCompensated;
            showCompensatedToolStripMenuItem.Checked = showCompensated;
            generelTympControl.UpdateGraph(selectedTestDataLineList);
        }

        /// <summary>
        /// Occurs when showB changes in generel tymp control.
        /// </summary>
        /// <param name="showB">True if B should be showed.</param>
        public void ShowBChanged(bool showB)
        {
            // Keeps the B menu check in step with a toggle made inside the graph, then redraws the
            // selected lines.
            this.showB = showB;
            ShowBMenuItem.Checked = showB;
            generelTympControl.UpdateGraph(selectedTestDataLineList);
        }

        /// <summary>
        /// Occurs when showG changes in generel tymp control.
        /// </summary>
        /// <param name="showG">True if G should be showed.</param>
        public void ShowGChanged(bool showG)
        {
            // Keeps the G menu check in step with a toggle made inside the graph, then redraws the
            // selected lines.
            this.showG = showG;
            ShowGMenuItem.Checked = showG;
            generelTympControl.UpdateGraph(selectedTestDataLineList);
        }

        /// <summary>
        /// Called when any test occurs.
        /// </summary>
        /// <param name="testIndex">Test index</param>
        /// <param name="subIndex">Subtest index</param>
        public void OnStartTest(int testIndex, int subIndex)
        {
            // Called off the UI thread; the call is re-posted with BeginInvoke and returns at
            // once, so the work below runs later on the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(new OnStartTestDelegate(OnStartTest), testIndex, subIndex);
            }
            else
            {
                // Tests not associated with this control are ignored.
                if (AssociatedTestsContains(testIndex) == false)
                {
                    return;
                }

                // A control fixed to one ear ignores starts while the other ear is selected.
                if (earSide != selectedEar && earSide != EarSide.Undefined)
                {
                    return;
                }

                // A start that arrives while an automatic test is already running is handled as a
                // stop: the ear volume is zeroed and the graph is reset, and earVolumeHasBeenSet
                // is cleared so the next data sets the volume again.
                if (currentTestIsRunning && !isManualMode)
                {
                    //stopped test
                    earVolumeHasBeenSet = false;
                    generelTympControl.SetEarVolume(0, selectedEar);
                    generelTympControl.ResetGraph();
                }
                else
                {
                    TestData testData = testDataManager.GetTestData(testIndex);
                    earVolumeHasBeenSet = false;
                    currentTestIndex = testIndex;
                    generelTympControl.CurrentTestIndex = currentTestIndex;


                    // Switches on the stored test's type, not on this control's testType, so the
                    // branch follows whatever the index refers to.
                    switch (testData.TestType)
                    {
                        case TestType.Tympanometry:
                            // In automatic mode the line list is rebuilt from stored data and the
                            // fields are blanked. In manual mode the existing list is kept and its
                            // last line is shown.
                            if (!isManualMode)
                            {
                                CreateSelectedTestDataLineList(currentTestIndex);
                                ClearTextFields(selectedEar);
                            }
                            else
                            {
                                if (selectedTestDataLineList.Count > 0)
                                {
                                    UpdateTextFields(
                                        selectedTestDataLineList[selectedTestDataLineList.Count - 1]);
                                }
                            }
                            generelTympControl.UpdateGraph(selectedTestDataLineList);
                            generelTympControl.ShowPressureMarker(false);
                            // Setting this flag turns on point streaming in OnDataReady and
                            // pressure updates in OnPressureMeasurementReady.
                            currentTestIsRunning = true;

                            break;
                        // For swept probe tone only the started flag is set here; OnSubTestStart
                        // sets the running flag once the matching subtest begins.
                        case TestType.SweptProbeTone:
                            currentTestIsStarted = true;
                            CreateSelectedTestDataLineList(currentTestIndex);
                            ClearTextFields(selectedEar);
                            generelTympControl.UpdateGraph(selectedTestDataLineList);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the control.
        /// </summary>
        /// <param name="testIndex">Test index</param>
        /// <param name="subIndex">Subtest index</param>
        public void ClearControl(int testIndex, int subIndex)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ClearControlDeleagate(ClearControl), testIndex, subIndex);
            }
            else
            {
                if (AssociatedTestsContains(testIndex) == false)
                {
                    return;
                }

                if (earSide != selectedEar && earSide != EarSide.Undefined)
                {
                    return;
                }

                // Same reset as a repeated start in OnStartTest, but it never switches test.
                // Outside a running automatic test the call does nothing.
                if (currentTestIsRunning && !isManualMode)
                {
                    earVolumeHasBeenSet = false;
                    generelTympControl.SetEarVolume(0, selectedEar);
                    generelTympControl.ResetGraph();
                }
            }
        }

        /// <summary>
        /// Called when data is updated. 
        /// </summary>
        /// <param name="p"></param>
        public void OnDataReady(int p)
        {
            // Ignored unless a test is running, so points from tests this control did not start
            // are not drawn.
            if (currentTestIsRunning)
            {
                TestData testData = testDataManager.GetTestData(currentTestIndex);
                TympanometryTestDataLine testDataLine = null;
                switch (testType)
                {
                    case TestType.Tympanometry:
                        // The newest line of the current test supplies the point; until one exists
                        // the method returns without drawing.
                        testDataLine = (TympanometryTestDataLine) testData.GetLastDataLine();
                        if (testDataLine == null)
                        {
                            return;
                        }
                        // The ear volume is set from the first line that arrives, in automatic
                        // mode or during manual recording, and is then left alone for the rest of
                        // the test.
                        if (!earVolumeHasBeenSet)
                        {
                            if (!isManualMode || isRecording)
                            {
                                generelTympControl.SetEarVolume(testDataLine.EarChannelVolume, selectedEar);
                                earVolumeHasBeenSet = true;
                            }
                        }
                        break;
                    case TestType.SweptProbeTone:
                        // Takes the pre- or post-tymp line for the selected ear, as chosen by
                        // isSPTPreTymp.
                        testDataLine = ((SweptProbeToneTestData) testData).GetTestDataLine(isSPTPreTymp,
                                                                                           selectedEar);
                        break;
                }

                // The newest x, y and phase are passed to the overload, which does the drawing;
                // the pressure marker is then moved to the measured and target values.
                double x = testDataLine.ResultData.GetLastX();
                double y = testDataLine.ResultData.GetLastY();
                double phase = testDataLine.ResultData.GetLastPhase();
                OnDataReady(x, y, phase);
                generelTympControl.SetPressure(testDataLine.ResultData.GetMeasuredPressure(),
                                               testDataLine.ResultData.GetTargetPressure());
            }
        }

        /// <summary>
        /// Updates the graph with a new point.
        /// </summary>
        /// <param name="x">X-value.</param>
        /// <param name="y">Y-value.</param>
        /// <param name="phase">Phase of admittance.</param>
        public void OnDataReady(double x, double y, double phase)
        {
            // During manual recording only points further right replace the stored one. From the
            // start value x = -600, a point at x = -400 replaces it, and a later point at x = -450
            // does not.
            if (isManualMode && isRecording && rightMostPoint.X < x)
            {
                rightMostPoint = new XYPoint(x, y);
            }
            // Every point reaches the graph, whether or not it changed rightMostPoint.
            generelTympControl.AddDataPoint(x, y, phase);
        }

        /// <summary>
        /// Called when a test is done.
        /// </summary>
        /// <param name="testIndex"></param>
        /// <param name="subIndex"></param>
        public void OnTestDone(int testIndex, int subIndex)
        {
            // Re-posted to the UI thread with BeginInvoke when called from another thread.
            if (InvokeRequired)
            {
                BeginInvoke(new OnTestDoneDelegate(OnTestDone), testIndex, subIndex);
            }
            else
            {
                // Only the end of the test this control is showing clears the flags; other tests'
                // completions are ignored.
                if (currentTestIsRunning && testIndex == currentTestIndex)
                {
                    currentTestIsRunning = false;
                    currentTestIsStarted = false;
                    generelTympControl.HidePressureMarker();
                    // Results are written only in automatic mode and only while the control is
                    // visible and activated, using the first selected line.
                    if (!isManualMode && Visible)
                    {
                        if (isActivated)
                        {
                            TympanometryTestDataLine line = selectedTestDataLineList[0];
                            UpdateTextFields(line);
                            generelTympControl.UpdateGraph(selectedTestDataLineList);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets all textfields to the data in the testDataLine (thread save).
        /// </summary>
        /// <param name="testDataLine"></param>
        private void UpdateTextFields(TympanometryTestDataLine testDataLine)
        {
            // Re-posted to the UI thread with BeginInvoke, so a call from another thread returns
            // before the fields change.
            if (InvokeRequired)
            {
                BeginInvoke(new UpdateTextFieldsDelegate(UpdateTextFields), testDataLine);
            }
            else
            {
                textFieldLarge.SetEarSide(testDataLine.earSide);
                textFieldSmall.SetEarSide(testDataLine.earSide);
                textFieldLarge.SetVolume(testDataLine.EarChannelVolume.ToString("0.00"));
                textFieldSmall.SetVolume(testDataLine.EarChannelVolume.ToString("0.00"));
                // NaN and the value 32700 are both shown as "-". Any other peak pressure is
                // printed with the default number format.
                if ((double.IsNaN(testDataLine.PeakPressure) || testDataLine.PeakPressure == 32700))
                {
                    textFieldLarge.SetPressure("-");
                    textFieldSmall.SetPressure("-");
                }
                else
                {
                    textFieldLarge.SetPressure(testDataLine.PeakPressure.ToString());
                    textFieldSmall.SetPressure(testDataLine.PeakPressure.ToString());
                }
                string format;
                // The gradient field shows either the pressure gradient or the volume gradient,
                // depending on gradientSetting.
                if (gradientSetting == Gradient.Pressure)
                {
                    if (double.IsNaN(testDataLine.PressureGradient) ||
                        testDataLine.PressureGradient == 32700)
                    {
                        textFieldLarge.SetGradient("-");
                        textFieldSmall.SetGradient("-");
                    }
                    else
                    {
                        // The pressure gradient is rounded to a whole number, so 95.4 prints as
                        // "95".
                        textFieldLarge.SetGradient(testDataLine.PressureGradient.ToString("0"));
                        textFieldSmall.SetGradient(testDataLine.PressureGradient.ToString("0"));
                    }
                }
                else
                {
                    if (double.IsNaN(testDataLine.VolumeGradient) ||
                        testDataLine.VolumeGradient == 32700)
                    {
                        textFieldLarge.SetGradient("-");
                        textFieldSmall.SetGradient("-");
                    }
                    else
                    {
                        // The number of decimals depends on size: 0.456 prints as "0.46", while
                        // 12.34 prints as "12.3".
                        if (testDataLine.VolumeGradient < 10.0)
                        {
                            format = "0.00";
                        }
                        else
                        {
                            format = "0.0";
                        }
                        textFieldLarge.SetGradient(testDataLine.VolumeGradient.ToString(format));
                        textFieldSmall.SetGradient(testDataLine.VolumeGradient.ToString(format));
                    }
                }
                // Compliance uses the same "-" rule and two decimals, so 0.7 prints as "0.70".
                if (double.IsNaN(testDataLine.PeakCompliance) || testDataLine.PeakCompliance == 32700)
                {
                    textFieldLarge.SetCompliance("-");
                    textFieldSmall.SetCompliance("-");
                }
                else
                {
                    textFieldLarge.SetCompliance(testDataLine.PeakCompliance.ToString("0.00"));
                    textFieldSmall.SetCompliance(testDataLine.PeakCompliance.ToString("0.00"));
                }
            }
        }

        /// <summary>
        /// Called when a subtest starts. 
        /// Used to disable to clearing control during a test.
        /// And for setting frequency if the test has more than one subtest.
        /// </summary>
        /// <param name="subIndex"></param>
        public void OnSubTestStart(int subIndex)
        {
            // Acts only after OnStartTest has marked a swept-probe-tone test as started.
            if (currentTestIsStarted)
            {
                switch (testType)
                {
                    case TestType.SweptProbeTone:
                        // A pre-tymp control starts drawing at subtest 0 and a post-tymp control
                        // at subtest 2. Any other subtest leaves the running flag as it is.
                        if ((subIndex == 0 && isSPTPreTymp) || (subIndex == 2 && !isSPTPreTymp))
                        {
                            currentTestIsRunning = true;
                        }
                        // A post-tymp control switches the probe frequency when its pass begins,
                        // so the units and header match the post pass.
                        if (subIndex == 2 && !isSPTPreTymp)
                        {
                            SweptProbeToneSettings sweptSettings =
                                (SweptProbeToneSettings) logicManager.GetTestSettings(currentTestIndex);
                            SetFrequency(sweptSettings.PostProbeToneFrequency);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Called when the test changes, not needed in tymp control.
        /// </summary>
        /// <param name="testIndex">Test index</param>
        public void OnTestChange(int testIndex)
        {
        }

        /// <summary>
        /// Starts recording on the graph for a manual tymp.
        /// </summary>
        /// <param name="testIndex"></param>
        public void StartRecording(int testIndex)
        {
            // Fields are blanked before the recording starts, so they do not show the last result
            // while new points arrive.
            ClearTextFields(earSide);
            isRecording = true;
            // Starts far to the left so that the first recorded point with x above -600 replaces
            // it.
            rightMostPoint = new XYPoint(-600, 0);
            TestData testData = testDataManager.GetTestData(testIndex);
            // The newest stored line becomes the only line shown and the one that the recording
            // fills.
            TympanometryTestDataLine line = (TympanometryTestDataLine) testData.GetLastDataLine();
            selectedTestDataLineList.Clear();
            selectedTestDataLineList.Add(line);
            generelTympControl.UpdateGraph(selectedTestDataLineList);
            generelTympControl.StartRecording();
        }

        /// <summary>
        /// Ends the recording of points and updates the text fields with the right value.  
        /// </summary>
        public void StopRecording()
        {
            // An exception thrown by any step ends the method quietly and skips the remaining
            // steps; with an empty list this happens at the indexer, after isRecording has been
            // cleared.
            try
            {
                // Cleared first, so later points no longer move rightMostPoint.
                isRecording = false;
                TympanometryTestDataLine line = selectedTestDataLineList[0];
                // Every existing data-set item is unchecked, so only the new item for the recorded
                // line ends up checked.
                for (int i = 0; i < dataSetMenuItems.Count; i++)
                {
                    dataSetMenuItems[i].Checked = false;
                }
                ToolStripMenuItem menuItem = AddTestDataLineToMenu(
                    Resources.StringDataSet + " " + line.earSide, line);
                menuItem.Checked = true;
                generelTympControl.StopRecording();
                // The volume is the rightmost Y divided by the frequency ratio. At 678, Y = 3.0
                // gives 1.0; at 226 the ratio is 1 and Y is used as it is. The value is also
                // stored on the line.
                generelTympControl.SetEarVolume(rightMostPoint.Y / convertionRatioBetweenMlMmoh,
                                                selectedEar);
                line.EarChannelVolume = rightMostPoint.Y / convertionRatioBetweenMlMmoh;
                UpdateTextFields(line);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called when settings have changed needs update.
        /// </summary>
        /// <param name="testIndex"></param>
        /// <param name="subIndex"></param>
        public void OnSettingsChanged(int testIndex, int subIndex)
        {
            // Only changes to the tympanometry test this control is showing are handled. The
            // subIndex chooses between a settings reload (0), a recording start (1) and a
            // recording stop (2).
            if (logicManager.GetTestSettings(testIndex).Testtype == TestType.Tympanometry && testIndex == currentTestIndex)
            {
                TympanometrySettings setting;
                switch (subIndex)
                {
                    case 0:
                        setting = (TympanometrySettings) logicManager.GetTestSettings(testIndex);
                        gradientSetting = setting.Gradient;
                        generelTympControl.MinPressure = setting.ManualModeMinPressure;
                        generelTympControl.MaxPressure = setting.ManualModeMaxPressure;
                        if (setting.NormativeBoxVisable)
                        {
                            generelTympControl.SetNormativeBox(setting.NormativeBoxMinPRessure,
                                                               setting.NormativeBoxMaxPressure,
                                                               setting.NormativeBoxMinVolume,
                                                               setting.NormativeBoxMaxVolume);
                            generelTympControl.NormativeBoxVisable = true;
                        }
                        else
                        {
                            generelTympControl.NormativeBoxVisable = false;
                        }
                        // A line on display keeps its own probe frequency; the frequency from the
                        // settings is used only when no line is selected.
                        if (selectedTestDataLineList.Count > 0)
                        {
                            SetFrequency(selectedTestDataLineList[0].ProbeFrequcncy);
                        }
                        else
                        {
                            SetFrequency(setting.ProbeToneFrequency);
                        }
                        break;
                    case 1:
                        // Recording starts only on a control whose ear matches the selected ear or
                        // that follows the selection.
                        if (earSide == selectedEar || earSide == EarSide.Undefined)
                        {
                            StartRecording(testIndex);
                        }
                        break;
                    case 2:
                        // Recording stops on the same ear condition that starting uses.
                        if ((earSide == selectedEar || earSide == EarSide.Undefined))
                        {
                            StopRecording();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Called when a subtest is done.
        /// </summary>
        /// <param name="testIndex"></param>
        public void OnSubTestDone(int testIndex)
        {
            // Also runs during manual tympanometry, because SetManualMode sets the running flag as
            // well.
            if (currentTestIsRunning)
            {
                //Sets the text fields of a swept tone test at the end of the pretymp.
                TympanometryTestDataLine line = selectedTestDataLineList[0];
                UpdateTextFields(line);
            }
        }


        /// <summary>
        /// Sends an object to this control, not need in tymp control. 
        /// </summary>
        /// <param name="obj"></param>
        public void SendMessageToControls(object obj)
        {
        }


        /// <summary>
        /// Called when a new protocol has been created. 
        /// </summary>
        public void InitializeUsercontrol()
        {
            // Cleared first, because SetTestIndex returns early when given the index it already
            // holds. Unless -1 is associated, the call then falls back to the first associated
            // test.
            currentTestIndex = -1;
            SetTestIndex(-1);
        }

        /// <summary>
        /// Updates the list of test data lines to show in the generel tymp control. 
        /// </summary>
        /// <param name="testIndex">Test Index to use.</param>
        private void CreateSelectedTestDataLineList(int testIndex)
        {
            // The list, the numbering and the data-set menu items are all discarded before they
            // are rebuilt, so repeated calls do not pile up entries.
            selectedTestDataLineList.Clear();
            testDataLineCount = 1;
            for (int i = 0; i < dataSetMenuItems.Count; i++)
            {
                contextMenuStrip1.Items.Remove(dataSetMenuItems[i]);
            }
            dataSetMenuItems.Clear();
            TestData testData = testDataManager.GetTestData(testIndex);
            // For an unknown index the control is left with no lines and no data-set items.
            if (testData == null)
            {
                return;
            }
            switch (testData.TestType)
            {
                case TestType.Tympanometry:

                    ToolStripMenuItem menuItem = null;
                    foreach (TympanometryTestDataLine testDataLine in testData.GetTestDataLineList())
                    {
                        // A line matches when its ear is this control's fixed ear, or when the
                        // control follows the selection and the line is for the selected ear.
                        if (testDataLine.earSide == earSide ||
                            (earSide == EarSide.Undefined && testDataLine.earSide == selectedEar))
                        {
                            menuItem =
                                AddTestDataLineToMenu(
                                    Resources.StringDataSet + " " + testDataLine.earSide, testDataLine);

                            // Every matching line gets a menu item, but only lines flagged as
                            // selected are checked and drawn.
                            if (testDataLine.IsSelected() == true)
                            {
                                menuItem.Checked = true;
                                selectedTestDataLineList.Add(testDataLine);
                            }
                        }
                    }
                    if (selectedTestDataLineList.Count > 0)
                    {
                        // The first selected line sets the gradient type and the probe frequency,
                        // so the units fit that line.
                        gradientSetting = selectedTestDataLineList[0].GradientType;
                        SetFrequency(selectedTestDataLineList[0].ProbeFrequcncy);
                    }


                    break;
                case TestType.SweptProbeTone:
                    // Swept probe tone shows exactly one line, the pre or post pass for the
                    // selected ear, and adds no menu items.
                    SweptProbeToneTestData sweptTestData = (SweptProbeToneTestData) testData;
                    selectedTestDataLineList.Add(
                        sweptTestData.GetTestDataLine(isSPTPreTymp, selectedEar));
                    break;
            }
        }

        /// <summary>
        /// Called when the control has been selected by the user.
        /// </summary>
        /// <param name="testIndex">Index of the test selected.</param>
        public void Activate(int testIndex)
        {
            // Marks the control active before loading the test. OnTestDone fills the fields only
            // while the control is active.
            isActivated = true;
            SetTestIndex(testIndex);
        }

        /// <summary>
        /// Adds a testDataLine to a menu item. 
        /// </summary>
        /// <param name="text">Text to use.</param>
        /// <param name="testDataLine">Tymp testdata line.</param>
        private ToolStripMenuItem AddTestDataLineToMenu(string text,
                                                        TympanometryTestDataLine testDataLine)
        {
            //Create menuItem
            ToolStripMenuItem item = new ToolStripMenuItem();
            // Numbered from testDataLineCount, so a list of two lines gives "1: ..." and "2: ...".
            // The Tag lets the click and zoom handlers reach the line.
            item.Text = testDataLineCount + ": " + text;
            item.Click += TestDataLineMenuItem_Click;
            item.Tag = testDataLine;
            contextMenuStrip1.Items.Add(item);
            dataSetMenuItems.Add(item);
            testDataLineCount++;
            return item;
        }

        /// <summary>
        /// Called when the control has been deselected by the user.
        /// </summary>
        public void Deactivate()
        {
            // While inactive, OnTestDone no longer writes results into the fields.
            isActivated = false;
        }

        /// <summary>
        /// Called when application is closed.
        /// </summary>
        public void OnClose()
        {
        }

        /// <summary>
        /// Called when there is a change in selected ear.
        /// </summary>
        /// <param name="side">Selected ear side</param>
        public void OnChangeSelectedEar(EarSide side)
        {
            // Stored first, because the checks below compare the control's ear with the new
            // selection.
            selectedEar = side;
            // A control that follows the selection, or whose fixed ear is the new one, takes the
            // new ear for its frame and graph. A control fixed to the other ear is deselected and
            // leaves manual graphing.
            if (earSide == EarSide.Undefined || earSide == selectedEar)
            {
                framePanel.EarSide = side;
                generelTympControl.EarSide = side;

                if (AssociatedTestsContains(currentTestIndex))
                {
                    selected = true;
                    if (isManualMode)
                    {
                        generelTympControl.SetManualMode(true);
                    }
                }
            }
            else
            {
                selected = false;
                if (isManualMode)
                {
                    generelTympControl.SetManualMode(false);
                }
            }
            // Rebuilt in every case, so a following control switches to the new ear's lines and a
            // fixed control refreshes its own.
            CreateSelectedTestDataLineList(currentTestIndex);
            generelTympControl.UpdateGraph(selectedTestDataLineList);
            if (selectedTestDataLineList.Count > 0)
            {
                UpdateTextFields(selectedTestDataLineList[0]);
            }
            else
            {
                ClearTextFields(selectedEar);
            }
        }

        /// <summary>
        /// Sets manual mode off or on. 
        /// </summary>
        /// <param name="isManual">True if manual mode should be on.</param>
        public void SetManualMode(bool isManual)
        {
            // The mode is stored for every test type, but only tympanometry changes the graph.
            // Manual graphing runs only while the control is selected.
            isManualMode = isManual;
            switch (testType)
            {
                case TestType.Tympanometry:
                    if (isManualMode && selected)
                    {
                        generelTympControl.SetManualMode(true);
                        // Manual mode streams points through OnDataReady, which needs the running
                        // flag. Leaving manual mode clears the flag until the next start.
                        currentTestIsRunning = true;
                    }
                    else
                    {
                        generelTympControl.SetManualMode(false);
                        currentTestIsRunning = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Do a pause in testing. 
        /// </summary>
        /// <param name="testIndex">Index of the test.</param>
        /// <param name="subtest">Index of the subtest.</param>
        /// <param name="value">Pause value in number of measurements.</param>
        public void DoPause(int testIndex, int subtest, int value)
        {
        }

        /// <summary>
        /// Method that is called when a Trail Message is sent.
        /// Never for a tymp.
        /// </summary>
        /// <param name="subIndex">Subtest index.</param>
        /// <param name="text">Text of warning.</param>
        /// <param name="level">Level of warning.</param>
        public void ShowWarning(int subIndex, string text, int level)
        {
        }

        /// <summary>
        /// Called when the application should set a test index. 
        /// </summary>
        /// <param name="testIndex"></param>
        public void SetTestIndex(int testIndex)
        {
            // Repeating the current index only re-marks the control selected and restores the
            // manual running state; settings and lines are not reloaded.
            if (currentTestIndex == testIndex && currentTestIndex != -1)
            {
                if (selectedEar == earSide || earSide == EarSide.Undefined)
                {
                    selected = true;
                    currentTestIsRunning = false;
                    if (isManualMode)
                    {
                        generelTympControl.SetManualMode(true);
                        currentTestIsRunning = true;
                    }
                }
                return;
            }
            // An associated test becomes the current one. The control is selected when its ear
            // matches the selected ear or follows the selection.
            if (AssociatedTestsContains(testIndex))
            {
                currentTestIndex = testIndex;
                // This branch marks the control selected when its fixed ear equals the selected
                // ear, or when it follows the selected ear.
                if (selectedEar == earSide || earSide == EarSide.Undefined)
                {
                    selected = true;
                    if (isManualMode)
                    {
                        generelTympControl.SetManualMode(true);
                    }
                }
            }
            else
            {
                // For a test that is not associated, the control is deselected and any manual run
                // is stopped. With tests {2, 5} associated and no current test, SetTestIndex(3)
                // falls back to test 2 and loads it; once test 2 is current, the same call returns
                // here.
                selected = false;
                if (isManualMode)
                {
                    generelTympControl.SetManualMode(false);
                    if (currentTestIsRunning)
                    {
                        currentTestIsRunning = false;
                        currentTestIsStarted = false;
                    }
                }
                if (currentTestIndex == -1)
                {
                    currentTestIndex = AssociatedTests[0];
                }
                else
                {
                    return;
                }
            }
            // Shared tail: settings for the current test's type are applied, then the lines, graph
            // and fields are rebuilt.
            generelTympControl.CurrentTestIndex = currentTestIndex;
            switch (testType)
            {
                case TestType.Tympanometry:
                    TympanometrySettings setting =
                        (TympanometrySettings) logicManager.GetTestSettings(currentTestIndex);
                    // The gradient is set before SetFrequency so that the gradient unit follows
                    // the new setting.
                    gradientSetting = setting.Gradient;
                    SetFrequency(setting.ProbeToneFrequency);

                    generelTympControl.MinPressure = setting.ManualModeMinPressure;
                    generelTympControl.MaxPressure = setting.ManualModeMaxPressure;
                    if (setting.NormativeBoxVisable)
                    {
                        generelTympControl.NormativeBoxVisable = true;
                        generelTympControl.SetNormativeBox(setting.NormativeBoxMinPRessure,
                                                           setting.NormativeBoxMaxPressure,
                                                           setting.NormativeBoxMinVolume,
                                                           setting.NormativeBoxMaxVolume);
                    }
                    else
                    {
                        generelTympControl.NormativeBoxVisable = false;
                    }

                    //settings for all line
                    TympanometryTestData testData =
                        (TympanometryTestData) testDataManager.GetTestData(currentTestIndex);
                    //ShowCompesated
                    generelTympControl.ShowCompensated(showCompensated);
                    showCompensatedToolStripMenuItem.Checked = showCompensated;

                    showY = testData.ShowY;
                    //ShowY
                    generelTympControl.ShowY(showY);
                    ShowYMenuItem.Checked = showY;

                    showG = testData.ShowG;
                    //ShowG
                    generelTympControl.ShowG(showG);
                    ShowGMenuItem.Checked = showG;

                    showB = testData.ShowB;
                    //ShowB;
                    generelTympControl.ShowB(showB);
                    ShowBMenuItem.Checked = showB;
                    break;
                case TestType.SweptProbeTone:
                    SweptProbeToneSettings setting1 =
                        (SweptProbeToneSettings) logicManager.GetTestSettings(currentTestIndex);
                    // Swept probe tone always uses the pressure gradient and the pre-pass
                    // frequency, and its graph pressure range runs from the stop pressure up to
                    // the start pressure.
                    gradientSetting = Gradient.Pressure;
                    SetFrequency(setting1.PreProbeToneFrequency);
                    generelTympControl.MinPressure = setting1.StopPressure;
                    generelTympControl.MaxPressure = setting1.StartPressure;

                    break;
            }
            // The list is rebuilt, the graph redrawn and the fields refilled from the first
            // selected line, or blanked when there is none.
            CreateSelectedTestDataLineList(currentTestIndex);
            generelTympControl.UpdateGraph(selectedTestDataLineList);
            if (selectedTestDataLineList.Count > 0)
            {
                UpdateTextFields(selectedTestDataLineList[0]);
            }
            else
            {
                ClearTextFields(selectedEar);
            }
        }

        /// <summary>
        /// Method needed for Display Wizard control to implement interface. Never called.
        /// </summary>
        public UserControl Create()
        {
            // Makes a fresh instance for the same test type, already flagged as a wizard copy.
            return new TympControl(testType) {isInDisplayWizard = true};
        }

        /// <summary>
        /// Method needed to implement interface. Never called
        /// </summary>
        public Size GetDefaultSize()
        {
            return new Size(40, 40);
        }

        /// <summary>
        /// Method needed to implement interface. Called when Tymp control is chosen by user.
        /// </summary>
        public void LoadedByDisplayWizard(List<TestEntry> testes)
        {
            // Wizard mode keeps the Y/G/B and compensated clicks from writing into stored test
            // data.
            isInDisplayWizard = true;
            generelTympControl.EarSide = earSide;
            //Add context menu
            contextMenuStrip1.Items.Add(toolStripSeparator2);
            // Three ear items follow: left, right and the selected ear. Each has its EarSide in
            // Tag, and the one matching the current ear starts checked.
            ToolStripMenuItem leftEarSideMenuItem = new ToolStripMenuItem();
            leftEarSideMenuItem.Name = "ShowLeftMenuItem";
            leftEarSideMenuItem.Tag = EarSide.Left;
            leftEarSideMenuItem.Text = Resources.StringShow + " " + Resources.StringLeft.ToLower();
            leftEarSideMenuItem.Click += new EventHandler(EarSideMenuItem_Click);
            if (earSide == EarSide.Left)
            {
                leftEarSideMenuItem.Checked = true;
            }
            contextMenuStrip1.Items.Add(leftEarSideMenuItem);
            earSideSelectMenuItems.Add(leftEarSideMenuItem);
            ToolStripMenuItem rightEarSideMenuItem = new ToolStripMenuItem();
            rightEarSideMenuItem.Name = "ShowLeftMenuItem";
            rightEarSideMenuItem.Tag = EarSide.Right;
            rightEarSideMenuItem.Text = Resources.StringShow + " " + Resources.StringRight.ToLower();
            rightEarSideMenuItem.Click += new EventHandler(EarSideMenuItem_Click);
            if (earSide == EarSide.Right)
            {
                rightEarSideMenuItem.Checked = true;
            }
            contextMenuStrip1.Items.Add(rightEarSideMenuItem);
            earSideSelectMenuItems.Add(rightEarSideMenuItem);

            framePanel.EarSide = earSide;
            framePanel.Heading = Resources.StringTymp;

            ToolStripMenuItem selectedEarSideMenuItem = new ToolStripMenuItem();
            selectedEarSideMenuItem.Name = "ShowLeftMenuItem";
            selectedEarSideMenuItem.Tag = EarSide.Undefined;
            selectedEarSideMenuItem.Text = Resources.StringShow + " " + Resources.StringSelectedEar.ToLower();
            selectedEarSideMenuItem.Click += new EventHandler(EarSideMenuItem_Click);
            if (earSide == EarSide.Undefined)
            {
                selectedEarSideMenuItem.Checked = true;
            }
            contextMenuStrip1.Items.Add(selectedEarSideMenuItem);
            earSideSelectMenuItems.Add(selectedEarSideMenuItem);
            contextMenuStrip1.Items.Add(toolStripSeparator2);


            // A control with no associated tests gets every test of its type associated while the
            // loop runs.
            bool contain = false;
            if (AssociatedTests.Count == 0)
            {
                contain = true;
            }
            // Counts positions in the whole test list, including entries of other types. Entries
            // [Tymp, Audio, Tymp] give a tymp control items for indices 0 and 2.
            int testIndex = 0;
            foreach (TestEntry testEntry in testes)
            {
                // The two type values are compared as integers.
                if ((int) testEntry.testType == (int) testType)
                {
                    if (contain)
                    {
                        AssociateWithTest(testIndex);
                    }
                    string name = Resources.StringShowFrom + " " + testEntry.testName;
                    ToolStripMenuItem menuItem = new ToolStripMenuItem(name);
                    menuItem.CheckOnClick = true;
                    menuItem.Checked = false;
                    if (AssociatedTestsContains(testIndex))
                    {
                        menuItem.Checked = true;
                    }
                    // A MergeIndex above 100 marks the item as a test item, so
                    // UnloadedByDisplayWizard can remove it. The designer items use 1 to 5.
                    menuItem.MergeIndex = 101 + testIndex;
                    menuItem.Tag = testIndex;
                    contextMenuStrip1.Items.Add(menuItem);
                    menuItem.Click += DWAssociateTest_Click;
                }
                testIndex++;
            }

            generelTympControl.LoadedByDisplayWizard();
        }

        /// <summary>
        /// Method needed to implement interface. Called when application closes and 
        /// Tymp has been chosen in layout - or when another control replaces the current control. 
        /// </summary>
        public void UnloadedByDisplayWizard()
        {
            // Ear items are removed through their own list, then test items by MergeIndex. The
            // index only moves on when nothing was removed, so adjacent matches are not skipped.
            foreach (ToolStripMenuItem item in earSideSelectMenuItems)
            {
                contextMenuStrip1.Items.Remove(item);
            }
            earSideSelectMenuItems.Clear();
            int i = 0;
            while (i < contextMenuStrip1.Items.Count)
            {
                if (contextMenuStrip1.Items[i].MergeIndex > 100)
                {
                    contextMenuStrip1.Items.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
            // Repeated until the separator is gone, because the loader adds it twice.
            while (contextMenuStrip1.Items.Contains(toolStripSeparator2))
            {
                contextMenuStrip1.Items.Remove(toolStripSeparator2);
            }
            isInDisplayWizard = false;
            generelTympControl.UnloadedByDisplayWizard();
        }

        /// <summary>
        /// Method needed to implement interface. Called when clone has to be made.
        /// </summary>
        public IDockingControl Clone()
        {
            // The new instance runs its own Init and then takes the view flags, ear, wizard flag,
            // pass flag and associations. The test index, manual state and data lines start fresh.
            TympControl clone = new TympControl(testType);
            clone.showB = showB;
            clone.showY = showY;
            clone.showG = showG;
            clone.showCompensated = showCompensated;
            clone.earSide = earSide;
            clone.isInDisplayWizard = isInDisplayWizard;
            clone.isSPTPreTymp = isSPTPreTymp;
            clone.AssociatedTests = AssociatedTests;
            return clone;
        }

        /// <summary>
        /// Method needed to implement interface. Called when application changes settings.
        /// </summary>
        public void SettingsChanged()
        {
        }

        /// <summary>
        /// Method needed to implement interface. Called when application loads a new protocol.
        /// </summary>
        /// <param name="selectedTestName"></param>
        public void LoadProtocol(string selectedTestName)
        {
        }

        #region Properties

        /// <summary>
        /// Property used to set if control is for sweptprobe pre or post tymp.
        /// </summary>
        public bool IsSPTPreTymp
        {
            get { return isSPTPreTymp; }
            set
            {
                isSPTPreTymp = value;
                // Forwarded to the graph as well, so both choose the same pass.
                generelTympControl.IsSPTPreTymp = value;
            }
        }

        /// <summary>
        /// Property used to set title for control.
        /// </summary>
        public string ControlHeaderTitle
        {
            get { return controlHeaderTitle; }
            set { controlHeaderTitle = value; }
        }

        #endregion

        /// <summary>
        /// Helper methods that finds testsettings with a given index.
        /// First tries getSettings from logicManager and then from protocolSettingsHolder.
        /// </summary>
        /// <param name="index">Index to use.</param>
        private TestSettings GetSettings(int index)
        {
            // The logic manager is asked first and the protocol holder second. A settings object
            // of any type other than tympanometry or swept probe tone gives null, and when the
            // first source returns one, the second is not asked.
            TestSettings settings = logicManager.GetTestSettings(index);
            if (settings != null)
            {
                if (settings.Testtype != TestType.Tympanometry &&
                    settings.Testtype != TestType.SweptProbeTone)
                {
                    return null;
                }
                return settings;
            }
            ProtocolSettingsHolder cPSH = ProtocolSettingsHolder.Instance();
            settings = cPSH.CurrentProtocolSettings.GetTest(index);
            if (settings != null)
            {
                if (settings.Testtype != TestType.Tympanometry &&
                    settings.Testtype != TestType.SweptProbeTone)
                {
                    return null;
                }
                return settings;
            }
            return null;
        }

        /// <summary>
        /// Clears all text fields in the for a certain ear sice.
        /// </summary>
        /// <param name="earSide">Earside to clear. (Can be ekselected which is 'both' or 'any' ears)</param>
        private void ClearTextFields(EarSide earSide)
        {
            // Re-posted to the UI thread with BeginInvoke. Both text panels are blanked whatever
            // side is passed.
            if (InvokeRequired)
            {
                BeginInvoke(new ClearTextFieldsDelegate(ClearTextFields), earSide);
            }
            else
            {
                textFieldLarge.SetVolume("");
                textFieldLarge.SetPressure("");
                textFieldLarge.SetGradient("");
                textFieldLarge.SetCompliance("");
                textFieldSmall.SetVolume("");
                textFieldSmall.SetPressure("");
                textFieldSmall.SetGradient("");
                textFieldSmall.SetCompliance("");
            }
        }

        /// <summary>
        /// Helper method that updates the control header, and sets it with a propper valud for hz. 
        /// (Thread save method)
        /// </summary>
        private void UpdateControlHeader()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new UpdateControlHeaderDelegate(UpdateControlHeader));
            }
            else
            {
                string frequencyString;
                // With frequency 678 and an empty title the heading becomes StringTymp + " 678 " +
                // StringHz. With 0 the frequency part is left out. The title is joined without a
                // separator.
                if (frequency != 0)
                {
                    frequencyString = " " + frequency + " " + Resources.StringHz;
                }
                else
                {
                    frequencyString = "";
                }
                framePanel.Heading = ControlHeaderTitle + Resources.StringTymp + frequencyString;
            }
        }
        /// <summary>
        /// Helper function that sets the graphs title based on data from a testsettings class, found after a test index or from current protocol. 
        /// </summary>
        /// <param name="index">Index of the test chosen.</param>
        private void UpdateGraphTitle(int index)
        {
            // -1 falls back to the first associated test.
            if (index == -1)
            {
                index = AssociatedTests[0];
            }
            //find test settings for associatedTest
            TestSettings settings = GetSettings(index);
            if (settings == null)
            {
                return;
            }
            // This local shadows the field; SetFrequency below writes the field.
            int frequency = 0;
            // Tympanometry takes its probe frequency and gradient. Swept probe tone takes the pre
            // or post frequency, chosen by isSPTPreTymp.
            if (settings.Testtype == TestType.Tympanometry)
            {
                TympanometrySettings tmSettings = (TympanometrySettings) settings;
                frequency = tmSettings.ProbeToneFrequency;
                gradientSetting = tmSettings.Gradient;
            }
            if (settings.Testtype == TestType.SweptProbeTone)
            {
                SweptProbeToneSettings recfletctionSettings = (SweptProbeToneSettings) settings;
                if (isSPTPreTymp)
                {
                    frequency = recfletctionSettings.PreProbeToneFrequency;
                }
                else
                {
                    frequency = recfletctionSettings.PostProbeToneFrequency;
                }
            }
            SetFrequency(frequency);
            // Forced so the graph and the text panel are laid out again after the header changes.
            ResizeControl(true);
        }

        /// <summary>
        /// Sets frequency based on input value and updates rest of control based on the new frequency.
        /// </summary>
        /// <param name="value">Frequency to be set.</param>
        private void SetFrequency(int value)
        {
            // Re-posted to the UI thread with BeginInvoke when called from another thread.
            if (InvokeRequired)
            {
                BeginInvoke(new SetFrequencyDelegate(SetFrequency), value);
            }
            else
            {
                frequency = value;
                // Divides by 226.0 as a double, so 1000 gives about 4.42 instead of being cut to
                // 4.
                convertionRatioBetweenMlMmoh = value/226.0;
                generelTympControl.setPropeFrequency(value);
                // Exactly 226 uses the ml unit for compliance; every other frequency uses mmho.
                if (value == 226)
                {
                    textFieldLarge.SetComplianceUnit(Resources.StringMl);
                    textFieldSmall.SetComplianceUnit(Resources.StringMl);
                }
                else
                {
                    textFieldLarge.SetComplianceUnit(Resources.StringMmho);
                    textFieldSmall.SetComplianceUnit(Resources.StringMmho);
                }
                // Reads gradientSetting as it stands at call time. The volume gradient shares the
                // compliance unit, while the pressure gradient is shown in dapa.
                if (gradientSetting == Gradient.Volume)
                {
                    if (value == 226)
                    {
                        textFieldLarge.SetGradientUnit(Resources.StringMl);
                        textFieldSmall.SetGradientUnit(Resources.StringMl);
                    }
                    else
                    {
                        textFieldLarge.SetGradientUnit(Resources.StringMmho);
                        textFieldSmall.SetGradientUnit(Resources.StringMmho);
                    }
                }
                else
                {
                    textFieldLarge.SetGradientUnit(Resources.StringDapa);
                    textFieldSmall.SetGradientUnit(Resources.StringDapa);
                }
                UpdateControlHeader();
            }
        }

        /// <summary>
        /// Called when ShowY-setting changes.
        /// </summary>
        private void ShowYMenuItem_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already toggled the item before Click fires. If this click would
            // turn off the last of Y, G and B, the check is put back and nothing else changes.
            if (showG == false && showB == false && ShowYMenuItem.Checked == false)
            {
                ShowYMenuItem.Checked = true;
                return;
            }
            showY = ShowYMenuItem.Checked;
            // In the wizard only the field changes; the stored test data and the graph are left
            // alone.
            if (isInDisplayWizard)
            {
                return;
            }
            TympanometryTestData testData =
                (TympanometryTestData) testDataManager.GetTestData(currentTestIndex);
            // Written into the test data so that SetTestIndex restores it, then applied to the
            // graph.
            testData.ShowY = showY;
            generelTympControl.ShowY(showY);
        }

        /// <summary>
        /// Called when ShowG-setting changes.
        /// </summary>
        private void ShowGMenuItem_Click(object sender, EventArgs e)
        {
            // Unchecking G is undone when Y and B are both off, so one curve stays visible.
            if (showY == false && showB == false && ShowGMenuItem.Checked == false)
            {
                ShowGMenuItem.Checked = true;
                return;
            }
            // Outside the wizard the choice is written into the current test's data, which
            // SetTestIndex reads back.
            showG = ShowGMenuItem.Checked;
            if (isInDisplayWizard)
            {
                return;
            }
            TympanometryTestData testData =
                (TympanometryTestData) testDataManager.GetTestData(currentTestIndex);
            testData.ShowG = showG;
            generelTympControl.ShowG(showG);
        }

        /// <summary>
        /// Called when ShowB-setting changes.
        /// </summary>
        private void ShowBMenuItem_Click(object sender, EventArgs e)
        {
            // Unchecking B is undone when G and Y are both off, so one curve stays visible.
            if (showG == false && showY == false && ShowBMenuItem.Checked == false)
            {
                ShowBMenuItem.Checked = true;
                return;
            }
            // Outside the wizard the choice is written into the current test's data, which
            // SetTestIndex reads back.
            showB = ShowBMenuItem.Checked;
            if (isInDisplayWizard)
            {
                return;
            }
            TympanometryTestData testData =
                (TympanometryTestData) testDataManager.GetTestData(currentTestIndex);
            testData.ShowB = showB;
            generelTympControl.ShowB(showB);
        }

        /// <summary>
        /// Called when EarSide-setting in displayfunctionality has changed.
        /// </summary>
        private void EarSideMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem sourceMenu = (ToolStripMenuItem) sender;
            // The item's Tag holds the ear to show; Undefined makes the control follow the
            // selected ear.
            earSide = (EarSide) sourceMenu.Tag;
            generelTympControl.EarSide = earSide;
            framePanel.EarSide = earSide;
            textFieldSmall.SetEarSide(earSide);
            textFieldLarge.SetEarSide(earSide);
            // Works like a radio group: every ear item is unchecked and then the clicked one is
            // checked.
            foreach (ToolStripMenuItem menuItem in earSideSelectMenuItems)
            {
                menuItem.Checked = false;
            }
            sourceMenu.Checked = true;
        }

        /// <summary>
        /// Called when ShowCompensated-macro changes.
        /// </summary>
        private void ShowCompensatedMenuItem_Click(object sender, EventArgs e)
        {
            // The graph is updated in the wizard as well; only saving to the test data is skipped
            // there.
            showCompensated = showCompensatedToolStripMenuItem.Checked;
            generelTympControl.ShowCompensated(showCompensated);
            generelTympControl.UpdateGraph(selectedTestDataLineList);

            //Save setting to each testline
            if (isInDisplayWizard == false)
            {
                TympanometryTestData tempTestData =
                    (TympanometryTestData) testDataManager.GetTestData(currentTestIndex);
                tempTestData.ShowCompensated = showCompensated;
            }
        }

        /// <summary>
        /// Method called when a datalinemenu is clicked.
        /// </summary>
        private void TestDataLineMenuItem_Click(object sender, EventArgs e)
        {
            // The Tag holds the data line behind the clicked item.
            ToolStripMenuItem clickedMeuItem = (ToolStripMenuItem) sender;
            TympanometryTestDataLine testDataLine = (TympanometryTestDataLine) clickedMeuItem.Tag;
            // Frequency and gradient are applied even when the item was already checked.
            SetFrequency(testDataLine.ProbeFrequcncy);
            gradientSetting = testDataLine.GradientType;
            // These items do not check themselves on click, so Checked still holds the state
            // before the click and the branch runs only for a line that was not showing.
            if (!clickedMeuItem.Checked)
            {
                // Every line is deselected in both the menu and the data before the clicked line
                // is selected, so only one stays selected.
                foreach (ToolStripMenuItem menuItem in dataSetMenuItems)
                {
                    menuItem.Checked = false;
                    ((TympanometryTestDataLine) menuItem.Tag).Deselect();
                }
                clickedMeuItem.Checked = true;
                testDataLine.Select();
                // Stores the graph's current zoom on the newly selected line.
                testDataLine.ZoomFactor = generelTympControl.ZoomRatio;
                selectedTestDataLineList.Clear();
                selectedTestDataLineList.Add(testDataLine);
                UpdateTextFields(testDataLine);
                generelTympControl.UpdateGraph(selectedTestDataLineList);
            }
        }

        /// <summary>
        /// Function that resized the control, based on the width of the parent control. 
        /// This is based on the treshold values (minLarge, minMedium, minSmall) value to set the size
        /// of this control - singled by the controlSize-variable.
        /// </summary>
        /// <param name="forcerefresh">If Control should be resized even tho controlSize are the same.</param>
        private void ResizeControl(bool forcerefresh)
        {
            // Layout is held back while child controls are swapped and resized, and ResumeLayout
            // at the end applies it in one pass.
            SuspendLayout();
            TitanControlSize newSize = GetControlSize();
            // Text panels are swapped only when the size class changes or the caller forces it;
            // the graph height below is recalculated on every call.
            if (controlSize != newSize || forcerefresh)
            {
                controlSize = newSize;
                // Large shows the graph title and the large panel, medium the small panel, and
                // small no panel at all, which leaves the whole area to the graph.
                if (newSize == TitanControlSize.Large)
                {
                    generelTympControl.ShowGraphTitle = true;
                    if (mainArea.Controls.Contains(textFieldSmall))
                    {
                        mainArea.Controls.Remove(textFieldSmall);
                    }
                    if (!mainArea.Controls.Contains(textFieldLarge))
                    {
                        mainArea.Controls.Add(textFieldLarge);
                    }
                }
                else
                {
                    generelTympControl.ShowGraphTitle = false;
                }
                if (newSize == TitanControlSize.Medium)
                {
                    if (mainArea.Controls.Contains(textFieldLarge))
                    {
                        mainArea.Controls.Remove(textFieldLarge);
                    }
                    if (!mainArea.Controls.Contains(textFieldSmall))
                    {
                        mainArea.Controls.Add(textFieldSmall);
                    }
                }
                if (newSize == TitanControlSize.Small)
                {
                    if (mainArea.Controls.Contains(textFieldSmall))
                    {
                        mainArea.Controls.Remove(textFieldSmall);
                    }
                    if (mainArea.Controls.Contains(textFieldLarge))
                    {
                        mainArea.Controls.Remove(textFieldLarge);
                    }
                }
            }
            // The graph fills the main area less the text panel and vertical padding. With a
            // height of 400, a large panel of 80 and padding of 5 at top and bottom, the graph is
            // 310 high.
            switch (newSize)
            {
                case TitanControlSize.Large:
                    generelTympControl.Height = mainArea.Height -
                                                textFieldLarge.Height - mainArea.Padding.Bottom -
                                                mainArea.Padding.Top;
                    break;
                case TitanControlSize.Medium:
                    generelTympControl.Height = mainArea.Height -
                                                textFieldSmall.Height - mainArea.Padding.Bottom -
                                                mainArea.Padding.Top;
                    break;
                case TitanControlSize.Small:
                    generelTympControl.Height = mainArea.Height -
                                                mainArea.Padding.Bottom -
                                                mainArea.Padding.Top;
                    break;
            }
            generelTympControl.ResizeGraph();
            ResumeLayout();
        }

        /// <summary>
        /// Called when the control is resized, and change size layout if needed.
        /// </summary>
        private void TympControl_Resize(object sender, EventArgs e)
        {
            // Not forced, so text panels are swapped only when the size class actually changes.
            ResizeControl(false);
        }

        #region Control Transfer Stuff

        /// <summary>
        /// Method to return Dock-style.
        /// </summary>
        /// <returns>Dock-style.</returns>
        public DockStyle GetDockStyle()
        {
            return Dock;
        }

        /// <summary>
        /// Method to set control settings from a settings class.
        /// </summary>
        /// <param name="settings">Setting class to use.</param>
        public void SetControlSettings(ControlSettings settings)
        {
            // The cast assumes a TympControlSettings. Only fields and frame ears are set here; the
            // graph flags and menu checks are left alone.
            TympControlSettings s = (TympControlSettings) settings;
            showY = s.showY;
            showB = s.showB;
            showG = s.showG;
            showCompensated = s.showCompensated;
            isSPTPreTymp = s.isSPTPreTymp;

            earSide = s.earSide;
            // The frame and graph show left when the fixed ear is left, or when the control
            // follows the selection and left is selected; every other case shows right.
            if (earSide == EarSide.Left || (earSide == EarSide.Undefined &&
                                            LogicManager.Instance().Earside == EarSide.Left))
            {
                framePanel.EarSide = EarSide.Left;
                generelTympControl.EarSide = EarSide.Left;
            }
            else
            {
                framePanel.EarSide = EarSide.Right;
                generelTympControl.EarSide = EarSide.Right;
            }


            AssociatedTests = s.AssociatedTests;
        }

        /// <summary>
        /// Method to get a settings class - which represents the current settings.
        /// </summary>
        /// <returns>New class for settings.</returns>
        public ControlSettings GetControlSettings()
        {
            // Takes a new snapshot of the fields on each call, which SetControlSettings can apply
            // to another instance.
            TympControlSettings settings = new TympControlSettings();
            settings.showY = showY;
            settings.showB = showB;
            settings.showG = showG;
            settings.showCompensated = showCompensated;
            settings.isSPTPreTymp = IsSPTPreTymp;
            settings.earSide = earSide;
            settings.AssociatedTests = AssociatedTests;
            return settings;
        }

        #endregion

        /// <summary>
        /// Forces a repaint of all child controls.
        /// </summary>
        public override void InvalidateAll()
        {
            generelTympControl.InvalidateAll();
        }

        /// <summary>
        /// While a tympanometry test is running, moves the graph's pressure marker to the newest
        /// line's measured and target pressure; for swept probe tone it does nothing.
        /// </summary>
        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
            if (currentTestIsRunning)
            {
                TestData testData = testDataManager.GetTestData(currentTestIndex);
                TympanometryTestDataLine testDataLine = null;
                switch (testType)
                {
                    case TestType.Tympanometry:
                        testDataLine = (TympanometryTestDataLine) testData.GetLastDataLine();
                        generelTympControl.SetPressure(testDataLine.ResultData.GetMeasuredPressure(),
                                               testDataLine.ResultData.GetTargetPressure());
                        break;
                }
            }

        }

        #region create

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the context menu created in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            // The graph is disposed after the base class. Its event handlers are removed first, so
            // it no longer calls back into this control. A finalizer leaves the graph to its own.
            if (disposing)
                DisposeGeneralTympControl();
            // Left null so that a later DisposeGeneralTympControl call does nothing.
            generelTympControl = null;
        }

        /// <summary>
        /// Helper methord that cleans up the general tymp control if needed.
        /// </summary>
        private void DisposeGeneralTympControl()
        {
            if (generelTympControl != null)
            {
                // New delegate instances still unsubscribe, because delegates are equal when their
                // target and method match.
                generelTympControl.ShowCompensatedChanged -=
                    new ShowCompensatedChangedDelegate(ShowCompensatedChanged);
                generelTympControl.ShowBChanged -= new ShowCompensatedChangedDelegate(ShowBChanged);
                generelTympControl.ShowGChanged -= new ShowCompensatedChangedDelegate(ShowGChanged);
                generelTympControl.ZoomFactorChanged -=
                    new ZoomFactorChangedDelegate(generelTympControl_ZoomFactorChanged);
                //Dispose generel tymp control
                generelTympControl.Dispose();
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof (TympControl));
            contextMenuStrip1 = new ContextMenuStrip(components);
            ShowYMenuItem = new ToolStripMenuItem();
            ShowGMenuItem = new ToolStripMenuItem();
            ShowBMenuItem = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            showCompensatedToolStripMenuItem = new ToolStripMenuItem();
            label1 = new Label();
            label3 = new Label();
            contextMenuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Items.AddRange(new ToolStripItem[]
                                                 {
                                                     ShowYMenuItem,
                                                     ShowGMenuItem,
                                                     ShowBMenuItem,
                                                     toolStripSeparator1,
                                                     showCompensatedToolStripMenuItem
                                                 });
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.ShowCheckMargin = true;
            contextMenuStrip1.ShowImageMargin = false;
            resources.ApplyResources(contextMenuStrip1, "contextMenuStrip1");
            // 
            // ShowYMenuItem
            // 
            ShowYMenuItem.Checked = true;
            ShowYMenuItem.CheckOnClick = true;
            ShowYMenuItem.CheckState = CheckState.Checked;
            ShowYMenuItem.MergeIndex = 1;
            ShowYMenuItem.Name = "ShowYMenuItem";
            resources.ApplyResources(ShowYMenuItem, "ShowYMenuItem");
            ShowYMenuItem.Click += ShowYMenuItem_Click;
            // 
            // ShowGMenuItem
            // 
            ShowGMenuItem.CheckOnClick = true;
            ShowGMenuItem.MergeIndex = 2;
            ShowGMenuItem.Name = "ShowGMenuItem";
            resources.ApplyResources(ShowGMenuItem, "ShowGMenuItem");
            ShowGMenuItem.Click += ShowGMenuItem_Click;
            // 
            // ShowBMenuItem
            // 
            ShowBMenuItem.CheckOnClick = true;
            ShowBMenuItem.MergeIndex = 3;
            ShowBMenuItem.Name = "ShowBMenuItem";
            resources.ApplyResources(ShowBMenuItem, "ShowBMenuItem");
            ShowBMenuItem.Click += ShowBMenuItem_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.MergeIndex = 4;
            toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
            // 
            // showCompensatedToolStripMenuItem
            // 
            showCompensatedToolStripMenuItem.CheckOnClick = true;
            showCompensatedToolStripMenuItem.MergeIndex = 5;
            showCompensatedToolStripMenuItem.Name = "showCompensatedToolStripMenuItem";
            resources.ApplyResources(showCompensatedToolStripMenuItem, "showCompensatedToolStripMenuItem");
            showCompensatedToolStripMenuItem.Click += ShowCompensatedMenuItem_Click;
            // 
            // label1
            // 
            label1.BackColor = Color.FromArgb(217, 232, 233);
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            label1.RequiredIndicatorAlign = ContentAlignment.TopRight;
            // 
            // label3
            // 
            label3.BackColor = Color.FromArgb(217, 232, 233);
            resources.ApplyResources(label3, "label3");
            label3.ForeColor = Color.Blue;
            label3.Name = "label3";
            label3.PaintType = Label.PaintTypes.Dot;
            label3.RequiredIndicatorAlign = ContentAlignment.TopRight;
            // 
            // AssociatedTests
            // 
            AssociatedTests = ((System.Collections.Generic.List<int>)(resources.GetObject("$this.AssociatedTests")));
            // 
            // TympControl
            // 

            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.Transparent;
            ContextMenuStrip = contextMenuStrip1;
            resources.ApplyResources(this, "$this");
            MinimumSize = new Size(10, 10);
            Name = "TympControl";
            Resize += TympControl_Resize;
            contextMenuStrip1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        #region Nested type: ClearControlDeleagate

        /// <summary>
        /// Signature for re-posting ClearControl to the UI thread.
        /// </summary>
        private delegate void ClearControlDeleagate(int textIndex, int subIndex);

        #endregion

        #region Nested type: ClearTextFieldsDelegate

        /// <summary>
        /// Signature for re-posting ClearTextFields to the UI thread.
        /// </summary>
        private delegate void ClearTextFieldsDelegate(EarSide earSide);

        #endregion

        #region Nested type: OnDataReadyDelegate

        private delegate void OnDataReadyDelegate(double x, double y, double phase);

        #endregion

        #region Nested type: OnStartTestDelegate

        /// <summary>
        /// Signature for re-posting OnStartTest to the UI thread.
        /// </summary>
        private delegate void OnStartTestDelegate(int testindex, int subIndex);

        #endregion

        #region Nested type: OnTestDoneDelegate

        /// <summary>
        /// Signature for re-posting OnTestDone to the UI thread.
        /// </summary>
        private delegate void OnTestDoneDelegate(int testindex, int subIndex);

        #endregion

        #region Nested type: SetFrequencyDelegate

        /// <summary>
        /// Signature for re-posting SetFrequency to the UI thread.
        /// </summary>
        private delegate void SetFrequencyDelegate(int value);

        #endregion

        #region Nested type: UpdateControlHeaderDelegate

        /// <summary>
        /// Signature for re-posting UpdateControlHeader to the UI thread.
        /// </summary>
        private delegate void UpdateControlHeaderDelegate();

        #endregion

        #region Nested type: UpdateTextFieldsDelegate

        /// <summary>
        /// Signature for re-posting UpdateTextFields to the UI thread.
        /// </summary>
        private delegate void UpdateTextFieldsDelegate(TympanometryTestDataLine testDataLine);

        #endregion
    }
}
