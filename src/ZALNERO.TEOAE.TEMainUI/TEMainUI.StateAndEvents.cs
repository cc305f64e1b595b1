/*
 * Runs the module's main screen. The constructor sets the configuration and the settings path,
 * takes the manager from TestManager.Instance() and subscribes to its events. Each of the
 * manager's handlers posts itself back to the UI thread, then refreshes the test buttons, the
 * summaries, the progress text or the probe LED. CurrentTest and CurrentTestSettings read the
 * stored session while a historic session is shown, and the current session otherwise. The flags
 * initializing, protocolChanging and sessionChanging are set around lines where the code changes
 * its own controls, so the controls' handlers do nothing then. The handlers for the buttons, the
 * combo box and the menus start, pause and stop tests, change the ear and change protocols, asking
 * first whether to save data not yet saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralHardware.TEOAE;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.ModuleControlInterface;
using ZenveNo.PrintWizard;
using ZenveNo.PrintWizard.GeneralPrintElements.Data;
using ZenveNo.UI;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TELogic;
using ZALNERO.TEOAE.TESettingsUI;
using ZALNERO.TEOAE.TETestData;
using ZALNERO.TEOAE.UI.TEUserGuide;
using ZALNERO.Titan.SuiteControls;
using LicenseManager = ZALNERO.TEOAE.TECommon.LicenseManager;

namespace ZALNERO.TEOAE.TEMainUI
{
    /// <summary>
    /// The TEOAE module's main screen: its construction, its state, the test manager's events and
    /// the handlers of its own controls.
    /// </summary>
    public partial class TEMainUI
    {
        #region State

        /// <summary>
        /// Taken in the constructor and read by every handler here; its TestStatus decides whether
        /// a click starts, pauses or stops a test.
        /// </summary>
        private readonly TestManager testManager;
        private readonly LanguageSupport languageSupport;
        private ISuite suiteControl;
        private IClient currentClient;
        /// <summary>
        /// When null, the ear button toggles the ear locally through SetEarside instead of going
        /// through the suite.
        /// </summary>
        private IEarSettings earSettings;
        private IPasswordProtection passwordProtection;
        /// <summary>
        /// Handed to the response view's overlay on each test index change.
        /// </summary>
        private TESession overlaySession;
        /// <summary>
        /// Replaced by the general setup dialog's result only when that dialog closes with OK; its
        /// values are then pushed to the suite.
        /// </summary>
        private PrintToFileSettings printToFileSettings = new PrintToFileSettings();
        /// <summary>
        /// When its work completes, the guidance dialog is shown through ShowGuidance.
        /// </summary>
        private readonly BackgroundWorker guidanceBackgroundWorker = new BackgroundWorker();
        /// <summary>
        /// Called with NormalTermination only when a test ends and no further queued tests remain,
        /// after the buttons have been updated.
        /// </summary>
        private TestEndedDelegate testEnded;

        /// <summary>
        /// GUIDs of the protocols in the protocol combo box, in its order.
        /// </summary>
        private readonly List<string> activeProtocolGuids = new List<string>();
        /// <summary>
        /// Holds the last status the manager reported, and starts as not yet checked.
        /// </summary>
        private ProbesStatus lastProbeStatus = ProbesStatus.HasNotCheckedStatus;

        /// <summary>
        /// True from the constructor until Load. It is also set briefly while a test change sets
        /// the view check boxes, so their handlers neither write back to the manager nor lay out
        /// again.
        /// </summary>
        private bool initializing;
        private bool initiated;
        private bool applyRegionCode;
        private bool hasPCControlledLicense;
        /// <summary>
        /// When true, a test change keeps the view choices the user made instead of applying the
        /// test's own.
        /// </summary>
        private bool keepUserViewSettings;
        private bool updateAfterSaveOrStartup;
        private bool saving;
        private bool toggleTestsChecked;
        private bool startTestInvoked;
        private bool viewProtocolAdded;
        /// <summary>
        /// Inverts the running indicator's choice between elapsed time and accepted sweeps.
        /// </summary>
        private bool timerClick;
        private bool hasBeenTestedOnce;
        private bool changingToSimuliation;
        /// <summary>
        /// Set around lines that change the combo's SelectedIndex themselves, so the selection
        /// handler loads nothing.
        /// </summary>
        private bool protocolChanging;
        /// <summary>
        /// While set, a change in the protocol combo loads nothing.
        /// </summary>
        private bool sessionChanging;
        private bool sessionlistChanging;
        private bool sessionlistDrag;
        private int lastSelectedSession;
        /// <summary>
        /// Index of the last protocol loaded from the combo, or -1 for none. It is used to skip a
        /// reselection of the same entry and to restore the combo on cancel.
        /// </summary>
        private int lastSelectedProtocol = -1;
        private int lastSelectedProtocolBeforeTemp = -1;
        /// <summary>
        /// Set in the constructor from the session list's layout; the drag position is measured
        /// against it.
        /// </summary>
        private int sessionlistDragYPosBase;
        private int sessionlistDragYPos;

        private int LastSelectedProtocol
        {
            get { return lastSelectedProtocol; }
            set { lastSelectedProtocol = value; }
        }

        #endregion

        #region Construction

        /// <summary>
        /// The module as the suite's module creator makes it.
        /// </summary>
        public TEMainUI(Configuration.IConfiguration config)
        {
            // The configuration and the settings folder come first: the test manager reads the
            // module's settings files when it is created, and the licence check reads the
            // configuration's hardware.
            TEConfig.TEConfig.Configuration = config;
            TEConstants.SuiteDataPath = config.SettingsPath;

            // Setting the check boxes below raises their handlers; with this flag set they return
            // at once, until Load clears it.
            initializing = true;
            // Paired with ResumeLayout(false) and PerformLayout at the end, so the controls are
            // laid out once after all of them are set.
            SuspendLayout();

            InitializeSettings();

            // The suite type is given to the manager right after it is obtained, before any events
            // are wired.
            testManager = TestManager.Instance();
            testManager.SuiteType = config.SuiteType;
            languageSupport = new LanguageSupport();

            // Each handler checks InvokeRequired and reposts itself with BeginInvoke, so the
            // manager may raise these events from any thread.
            testManager.onProtocolLoaded += testManager_onProtocolLoaded;
            testManager.onTestIndexChange += testManager_onTestIndexChange;
            testManager.onStartTest += testManager_onStartTest;
            testManager.onEndTest += testManager_onEndTest;
            testManager.onRunningData += testManager_onRunningData;
            testManager.onBulkData += testManager_onBulkData;
            testManager.onProbeStatus += testManager_onProbeStatus;
            testManager.onMessage += testManager_onMessage;
            testManager.onSessionLoaded += testManager_onSessionLoaded;
            testManager.onLicenseUpdate += testManager_onLicenseUpdate;

            guidanceBackgroundWorker.RunWorkerCompleted += guidanceBackgroundWorker_RunWorkerCompleted;

            // The lines after this one use designer-made controls, so they must follow it.
            InitializeComponent();
            labelInstrumentImage.BackgroundImage = config.HardwareImageDisconnected;

            // The drag base sits 9 pixels above the session list's bottom edge, as laid out.
            sessionlistDragYPosBase = sessionListControl1.Location.Y + sessionListControl1.Height - 9;

            // Cached here and refreshed when the manager reports a licence update.
            hasPCControlledLicense = LicenseManager.Instance().PCControlled;
            // The boxes take the manager's stored view choices; their change handlers do nothing
            // because initializing is still true.
            checkBoxDualView.Checked = testManager.DualView;
            checkBoxSummary.Checked = testManager.ShowSummary;
            pauseButton1.Enabled = false;

            // Runs after InitializeComponent because it gives the norm data to the response view.
            InitializeNormData();

            // The suite takes the module from the control's Tag.
            Tag = this;

            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Lays out for the view choices set in the constructor, then lets the check box handlers
        /// act from now on.
        /// </summary>
        private void TEMainUI_Load(object sender, EventArgs e)
        {
            SetTableLayout();
            initializing = false;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Makes a single ear the ear under test: the manager, the ear button and the views follow
        /// it. Any other side is ignored.
        /// </summary>
        private void SetEarside(EarSide side)
        {
            // Only Left or Right is taken; a value such as EarSide.Both leaves the ear, the
            // buttons and the views unchanged.
            if (side != EarSide.Left && side != EarSide.Right)
                return;

            testManager.EarSide = side;
            // Blue for left and red for right, the same colours the test buttons take in
            // UpdateTestButtonsData.
            roundButtonEar.Image = side == EarSide.Left ? Properties.Resources.Ear_blue_24x24 : Properties.Resources.Ear_red_24x24;
            echoView1.EarSide = side;
            probeView1.SetEar(side);
            SetTableLayout();
            // The buttons are rebuilt with their ticks kept, so only their colour and their data
            // marks change for the new ear.
            UpdateTestButtonsData(true);
            UpdateSummaries();
        }

        private void UpdateProbeStatus(StatusLED.StatusColors color, string text)
        {
            statusLED1.StatusColor = color;
            labelProbeStatus.Text = text;
        }

        /// <summary>
        /// The length of the current test: its time (mm:ss) or its sweeps, "-" when it runs until
        /// stopped.
        /// </summary>
        private string GetTimeSweeps()
        {
            // Duration 90 with DurationAsSeconds gives FormatTime(90); 200 counted as sweeps gives
            // "200"; no shown test gives an empty text.
            TestSettings ts = CurrentTestSettings;
            if (ts == null)
                return "";
            if (ts.TestDuration == TEConstants.OFF)
                return "-";
            if (ts.DurationAsSeconds)
                return FormatTime(ts.TestDuration);
            return ts.TestDuration.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The settings of the test shown: of the loaded session when historic, of the current
        /// session otherwise; null without tests.
        /// </summary>
        private TestSettings CurrentTestSettings
        {
            get
            {
                // Index -1, or an index equal to the number of tests, gives null rather than an
                // exception.
                TESession session = testManager.IsHistoric ? testManager.DataManagerObj.LoadedSession : testManager.DataManagerObj.CurrentSession;
                int index = testManager.CurrentTestIndex;
                if (session == null || index < 0 || index >= session.Tests.Count)
                    return null;
                return session.Tests[index].Settings;
            }
        }

        private TETest CurrentTest
        {
            get
            {
                // Picks the session and checks the index the same way as CurrentTestSettings, but
                // returns the whole test.
                TESession session = testManager.IsHistoric ? testManager.DataManagerObj.LoadedSession : testManager.DataManagerObj.CurrentSession;
                int index = testManager.CurrentTestIndex;
                if (session == null || index < 0 || index >= session.Tests.Count)
                    return null;
                return session.Tests[index];
            }
        }

        /// <summary>
        /// Lays out the screen for the view choices: the summary column beside the graphs, and one
        /// or both ears in the probe and response views.
        /// </summary>
        private void SetTableLayout()
        {
            // The styles are cleared before they are added again, so repeated calls never pile up
            // rows or columns.
            tableLayoutPanelAll.SuspendLayout();
            tableLayoutPanelAll.ColumnStyles.Clear();
            tableLayoutPanelAll.RowStyles.Clear();
            tableLayoutPanelAll.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            // The summary column is 240 pixels wide when shown and 0 when hidden; the graphs take
            // the rest.
            tableLayoutPanelAll.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, testManager.ShowSummary ? 240F : 0F));
            // The top row keeps a fixed 260 pixels; the second row takes what remains.
            tableLayoutPanelAll.RowStyles.Add(new RowStyle(SizeType.Absolute, 260F));
            tableLayoutPanelAll.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanelAll.ResumeLayout();

            tableLayoutPanelGraphs.SuspendLayout();
            tableLayoutPanelGraphs.RowStyles.Clear();
            tableLayoutPanelGraphs.ColumnStyles.Clear();
            tableLayoutPanelGraphs.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            // The graphs panel splits its height 40/60 between its two rows.
            tableLayoutPanelGraphs.RowStyles.Add(new RowStyle(SizeType.Percent, 40F));
            tableLayoutPanelGraphs.RowStyles.Add(new RowStyle(SizeType.Percent, 60F));
            tableLayoutPanelGraphs.ResumeLayout();

            // The dual-view choice is given to each view before it lays itself out, and the bar
            // view is updated only after that layout.
            echoView1.DualView = testManager.DualView;
            echoView1.SetTableLayout();
            probeView1.SetDualView(testManager.DualView);
            probeView1.SetTableLayout();
            echoView1.UpdateBarView();
        }

        /// <summary>
        /// Rebuilds the test buttons from the protocol shown (the loaded session's when historic):
        /// one button a test, its tag the test index. With keepChecked the ticks of the buttons
        /// there were stay; otherwise a licensed test is ticked when it runs automatically. The
        /// data marks show the tests with data for the ear under test.
        /// </summary>
        private void UpdateTestButtonsData(bool keepChecked)
        {
            // The protocol and the session come from the same choice between stored and current
            // session, so the buttons and their data marks agree.
            ProtocolSettings protocol = testManager.IsHistoric
                ? testManager.DataManagerObj.LoadedSession.ProtocolSettings
                : testManager.DataManagerObj.CurrentSession.ProtocolSettings;
            TESession session = testManager.IsHistoric ? testManager.DataManagerObj.LoadedSession : testManager.DataManagerObj.CurrentSession;

            // The old ticks are read in panel order. Buttons are added in test order, so tick i
            // belongs to test i of the previous build.
            List<bool> ticks = new List<bool>();
            foreach (Control control in scrollPanelTests.Controls)
            {
                if (control is TestButton)
                    ticks.Add(((TestButton)control).Checked);
            }

            scrollPanelTests.SuspendLayout();
            foreach (Control control in scrollPanelTests.Controls)
                control.Dispose();
            scrollPanelTests.Controls.Clear();

            // With no protocol the panel is left empty.
            if (protocol != null)
            {
                int y = 0;
                for (int i = 0; i < protocol.Tests.Count; i++)
                {
                    TestSettings test = protocol.Tests[i];
                    bool licensed = testManager.HasLicense(test);
                    // Example: old ticks [true, false] and three tests with keepChecked. Test 0
                    // stays ticked if licensed, test 1 stays unticked, and test 2 has no old tick,
                    // so it is ticked when licensed and AutoRun.
                    TestButton button = new TestButton
                    {
                        Text = test.Name,
                        Tag = i,
                        Location = new Point(0, y),
                        Width = scrollPanelTests.ClientSize.Width,
                        Enabled = licensed,
                        Checked = keepChecked && i < ticks.Count ? ticks[i] && licensed : licensed && test.AutoRun,
                        HasDataChecked = session != null && i < session.Tests.Count && session.Tests[i].HasData(testManager.EarSide),
                        Active = i == testManager.CurrentTestIndex,
                        BackColor = testManager.EarSide == EarSide.Left ? Colors.Blue : Colors.Red,
                        CheckboxEnabled = !testManager.IsHistoric,
                    };
                    // Both handlers read the test index back from Tag.
                    button.Click += OnTestButtonClick;
                    button.CheckedStateChanged += OnTestButtonCheckedStateChanged;
                    scrollPanelTests.Controls.Add(button);
                    // Each button sits 3 pixels below the previous one.
                    y += button.Height + 3;
                }
            }
            scrollPanelTests.ResumeLayout();
        }

        private void OnTestButtonClick(object sender, EventArgs e)
        {
            // Only the exact MouseEventArgs type is filtered: right or middle clicks are ignored,
            // while keyboard clicks and calls with null arguments go through.
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            TestButton button = sender as TestButton;
            // The test cannot change while one runs.
            if (button == null || !button.Enabled || testManager.TestStatus != TestStatus.Stopped && testManager.TestStatus != TestStatus.Undefined)
                return;

            // The button's Tag holds the protocol index of its test.
            testManager.SetTestIndex((int)button.Tag, false);
        }

        private void OnTestButtonCheckedStateChanged(object sender, EventArgs e)
        {
            // While the tests are stopped, a tick is only kept on the button.
            TestButton button = (TestButton)sender;
            // While tests run, ticking or unticking a later test changes the queue.
            if (testManager.TestStatus == TestStatus.Running || testManager.TestStatus == TestStatus.Paused)
                testManager.UpdateTestsToRun((int)button.Tag, button.Checked);
        }

        /// <summary>
        /// Gives the views the chosen norm data set and leaves a copy of it, its schema and the
        /// norm settings in the common folder where the print elements read them.
        /// </summary>
        private void InitializeNormData()
        {
            // The chosen set's GUID comes from the user settings and must be set before
            // GetNormData is called.
            testManager.NormDataGuid = Properties.Settings.Default.SelectedNormDataSetGuid;
            ITENormDataCollection normData = testManager.GetNormData("");
            // Without norm data, neither the views nor the common folder are touched.
            if (normData == null)
                return;

            echoView1.SetNormData(normData);

            // The folder sits under the machine-wide common application data folder and is created
            // on first use.
            string generalPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Evrovex\Common\TEOAENormData\");
            if (!Directory.Exists(generalPath))
                Directory.CreateDirectory(generalPath);
            // The print set is written on each start, so printing uses the set chosen now.
            normData.Save(generalPath + "CurrentPrintSet.xml");

            // The schema is copied only when it is not already there, so later starts leave an
            // existing copy alone.
            string schemaName = "NormData.xsd";
            if (!File.Exists(generalPath + schemaName))
                File.Copy(TEConstants.ModuleDataPath + @"NormData\" + schemaName, generalPath + schemaName);

            // Runs after the print set has been saved.
            testManager.CreatePrintNormDataSettings();
        }

        /// <summary>
        /// The band table and the summary follow the shown test and the ear under test.
        /// </summary>
        private void UpdateSummaries()
        {
            TETest test = CurrentTest;
            if (test == null)
            {
                // With no shown test, both tables are emptied so that no figures from another test
                // remain.
                testSummaryTable1.Clear(true);
                bandSummaryTable1.ClearData();
                return;
            }
            TESession session = testManager.IsHistoric ? testManager.DataManagerObj.LoadedSession : testManager.DataManagerObj.CurrentSession;
            // The session's pin spacing is used when it is positive; with 0 the manager's value is
            // used.
            test.PinSpacing = session.PinSpacing > 0 ? session.PinSpacing : testManager.PinSpacing;
            FillBandTable(test);
            testSummaryTable1.SetData(test, testManager.EarSide);
        }

        /// <summary>
        /// A stopped test is judged by the band table itself; while a test runs the manager judges
        /// its bands (a judgement as stopped would end it as incomplete) and the table only shows
        /// them.
        /// </summary>
        private void FillBandTable(TETest test)
        {
            // The ear under test is read once, so every call below uses the same side.
            EarSide side = testManager.EarSide;
            if (testManager.TestStatus == TestStatus.Stopped)
            {
                // A test without data shows its bands without values.
                if (!test.HasData(side))
                    bandSummaryTable1.Settings = test.Settings;
                bandSummaryTable1.FillTable(test, side, testManager.PinSpacing);
            }
            else if (test.HasData(side) && test.GetCalcLinesCount(side) == test.Settings.TestLineData.Count)
            {
                bandSummaryTable1.EarSide = side;
                bandSummaryTable1.Settings = test.Settings;
                bandSummaryTable1.Data = test;
            }
        }

        /// <summary>
        /// Locks the controls that must not change while a test runs and shows the stop button.
        /// </summary>
        private void ShowTestRunning()
        {
            // The pause button was disabled in the constructor and becomes usable only here.
            progressIndicatorTest.Active = true;
            roundButtonEar.Enabled = false;
            comboBoxProtocols.Enabled = false;
            sessionListControl1.Enabled = false;
            iconButtonReport.Enabled = false;
            iconButtonSave.Enabled = false;
            iconButtonPrint.Enabled = false;
            iconButtonExit.Enabled = false;
            iconButtonTempSetup.Enabled = false;
            radioButtonAmbientPressure.Enabled = false;
            radioButtonPeakPressure.Enabled = false;
            probeView1.Enabled = false;
            menuStrip1.Enabled = false;
            // The start button becomes the stop button; startButton1_Click chooses stop while the
            // test runs or is paused.
            startButton1.Text = Properties.Resources.Str_Stop;
            pauseButton1.Text = Properties.Resources.Str_Pause;
            pauseButton1.Enabled = true;
        }

        #endregion

        #region Test manager events

        private void testManager_onProtocolLoaded()
        {
            if (InvokeRequired)
            {
                // Posted without waiting, so the manager goes on while the screen updates later on
                // the UI thread.
                BeginInvoke(new MethodInvoker(testManager_onProtocolLoaded));
                return;
            }
            // A new protocol starts from fresh ticks: licensed tests that run automatically.
            UpdateTestButtonsData(false);
            progressIndicatorTest.Text = GetTimeSweeps();
            // Pressure choices can be changed only for the current session, not for a stored one.
            UpdatePressureButtonsEnable(!testManager.IsHistoric);
            UpdateStartButton();
        }

        private void testManager_onTestIndexChange(int index, bool keepUISettings)
        {
            if (InvokeRequired)
            {
                // The index and the flag travel with the posted call.
                BeginInvoke(new onTestIndexChangeDelegate(testManager_onTestIndexChange), index, keepUISettings);
                return;
            }

            // Only the active mark moves; the buttons are not rebuilt.
            foreach (Control control in scrollPanelTests.Controls)
            {
                if (control is TestButton)
                    ((TestButton)control).Active = (int)control.Tag == index;
            }

            TestSettings ts = CurrentTestSettings;
            if (ts != null)
            {
                // The view choices of the test apply unless a running sequence keeps the user's.
                if (!keepUISettings && !keepUserViewSettings)
                {
                    testManager.DualView = ts.ViewBothEar;
                    // The summary is turned off whenever the test views both ears, since the two
                    // cannot be shown together.
                    testManager.ShowSummary = ts.ShowSummaryView && !ts.ViewBothEar;
                    // The flag is saved and restored rather than cleared, so a change that arrives
                    // during construction leaves initializing true until Load.
                    bool wasInitializing = initializing;
                    initializing = true;
                    checkBoxDualView.Checked = testManager.DualView;
                    checkBoxSummary.Checked = testManager.ShowSummary;
                    initializing = wasInitializing;
                    echoView1.ViewType = ts.EchoViewType;
                }
                echoView1.LoadSettings(ts);
                checkBoxRLOff.Checked = ts.NoiseRejectionOff;
                vuSliderRejectionLevel.Value = ts.MaxNoiseLevel;
                // The slider stays locked when noise rejection is off or a stored session is
                // shown.
                vuSliderRejectionLevel.Enabled = !ts.NoiseRejectionOff && !testManager.IsHistoric;
                // For example, a level of 55 is shown as "55 dB SPL".
                labelRejectionLevel.Text = ts.MaxNoiseLevel.ToString(CultureInfo.InvariantCulture) + " dB SPL";
                UpdatePressureButtonCheck(ts.MeasureAtAmbPressure);
            }
            progressIndicatorTest.Text = GetTimeSweeps();
            // The layout is redone before the views update, so the new view choices are in place
            // when the test and the overlay are drawn.
            SetTableLayout();
            echoView1.UpdateTest();
            echoView1.UpdateOverlay(overlaySession);
            UpdateSummaries();
        }

        private void testManager_onStartTest(bool extend)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new onStartTestDelegate(testManager_onStartTest), extend);
                return;
            }
            // The controls are locked before the summary is cleared for the new run.
            ShowTestRunning();
            testSummaryTable1.Clear(false);
        }

        private void testManager_onEndTest(EndTestData passresult)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new onEndTestDelegate(testManager_onEndTest), passresult);
                return;
            }

            TETest test = CurrentTest;
            // Only the button of the current test gets its data mark refreshed.
            foreach (Control control in scrollPanelTests.Controls)
            {
                if (control is TestButton && test != null && (int)control.Tag == testManager.CurrentTestIndex)
                    ((TestButton)control).HasDataChecked = test.HasData(testManager.EarSide);
            }
            UpdateSummaries();

            // The test is stopped only when no other tests remain queued, and save and print are
            // enabled only when the session has data.
            if (!testManager.HasMoreTestsToRun())
            {
                StopTest(false);
                if (testManager.DataManagerObj.CurrentSession.HasData(EarSide.Both))
                {
                    // Saving also needs a known hardware type.
                    iconButtonSave.Enabled = testManager.HardwareType != Platform.Undefined;
                    iconButtonPrint.Enabled = true;
                    printPreviewToolStripMenuItem.Enabled = true;
                }
                // Listeners are notified only after the screen has been updated.
                if (testEnded != null)
                    testEnded(StopReason.NormalTermination);
            }
        }

        private void testManager_onRunningData(RunningData rData)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new onRunningDataDelegate(testManager_onRunningData), rData);
                return;
            }
            // The noise level and the pressure go straight to the slider's output and to the leak
            // meter.
            vuSliderRejectionLevel.ValueOutput = rData.noiselevel;
            leakMeter1.Value = rData.pressure;
            // A click on the indicator switches between the time and the sweeps.
            TestSettings ts = CurrentTestSettings;
            // Example: a test counted in sweeps has DurationAsSeconds false; with timerClick true,
            // showTime becomes true and the elapsed time is shown instead.
            bool showTime = ts == null || ts.DurationAsSeconds;
            if (timerClick)
                showTime = !showTime;
            progressIndicatorTest.Text = showTime ? FormatTime((int)rData.time) : rData.accepted.ToString(CultureInfo.InvariantCulture);
            testSummaryTable1.SetRunningData(rData);
        }

        private void testManager_onBulkData(int testIndex)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new onBulkDelegate(testManager_onBulkData), testIndex);
                return;
            }
            TETest test = CurrentTest;
            // Bulk data for any other test than the one shown is ignored.
            if (test != null && testManager.CurrentTestIndex == testIndex)
                FillBandTable(test);
        }

        private void testManager_onProbeStatus(ProbesStatus status)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new onProbeDelegate(testManager_onProbeStatus), status);
                return;
            }
            // Stored before display, so the last reported status is kept.
            lastProbeStatus = status;
            switch (status)
            {
                case ProbesStatus.NoError:
                    UpdateProbeStatus(StatusLED.StatusColors.Green, "Probe OK");
                    break;
                case ProbesStatus.ProbeNotInserted:
                    UpdateProbeStatus(StatusLED.StatusColors.Red, Properties.Resources.Str_NoProbe);
                    break;
                case ProbesStatus.ProbeNotCalibrated:
                    UpdateProbeStatus(StatusLED.StatusColors.Orange, Properties.Resources.Str_ProbeNotCalibrated);
                    break;
                // Any other status, including not yet checked, shows a blue LED with no text.
                default:
                    UpdateProbeStatus(StatusLED.StatusColors.Blue, String.Empty);
                    break;
            }
        }

        private void testManager_onMessage(string message)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new onMessageDelegate(testManager_onMessage), message);
                return;
            }
            // An empty message only clears the last one at the start of a test.
            if (!string.IsNullOrEmpty(message))
                TEMessageBox.Show(this, message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void testManager_onSessionLoaded(bool iscurrent)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new TestManager.OnSessionLoadedDelegate(testManager_onSessionLoaded), iscurrent);
                return;
            }
            // Only the summaries follow a loaded session; the buttons are not rebuilt here.
            UpdateSummaries();
        }

        private void testManager_onLicenseUpdate()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(testManager_onLicenseUpdate));
                return;
            }
            // The cached flag is refreshed first, then the start and pressure buttons are updated.
            hasPCControlledLicense = LicenseManager.Instance().PCControlled;
            UpdateStartButton();
            UpdatePressureButtonsEnable(!testManager.IsHistoric);
        }

        private void testManager_onShoulderBoxButtonPush()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new onShoulderboxButtonDelegate(testManager_onShoulderBoxButtonPush));
                return;
            }
            // The shoulder-box button starts and stops like the start button.
            if (startButton1.Enabled && startButton1.Visible)
                startButton1_Click(null, null);
        }

        private void guidanceBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ShowGuidance();
        }

        private void ShowGuidance()
        {
            UserGuideData guide = testManager.SettingHolderObj.UserGuideData;
            // The flag is read before the dialog opens; settings are saved only when the dialog
            // changed it, for example from true to false.
            bool show = guide.showGuidance;
            using (GuidanceDialog dialog = new GuidanceDialog(guide))
            {
                dialog.ShowGuidance(this);
            }
            if (show != guide.showGuidance)
                testManager.SettingHolderObj.SaveSettings(null);
        }

        #endregion

        #region Control handlers

        private void startButton1_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            // A running or paused test is stopped; any other status starts a test.
            if (testManager.TestStatus == TestStatus.Running || testManager.TestStatus == TestStatus.Paused)
                StopTest(true);
            else
                StartTest();
        }

        private void pauseButton1_Click(object sender, EventArgs e)
        {
            // Any status other than paused or running makes the button do nothing.
            if (testManager.TestStatus == TestStatus.Paused)
                ResumeTest();
            else if (testManager.TestStatus == TestStatus.Running)
                PauseTest();
        }

        private void roundButtonEar_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            // The suite's ear setting raises its change event, which sets the ear here.
            if (earSettings != null)
                earSettings.ToggleEarSide();
            else
                SetEarside(testManager.EarSide == EarSide.Left ? EarSide.Right : EarSide.Left);
        }

        private void iconButtonSave_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;
            // Uses the same left-button filter as the other icon buttons.
            SaveSession();
        }

        private void iconButtonPrint_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;
            // Prints in silent mode.
            Print(PrintMode.SilentPrint);
        }

        private void iconButtonExit_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;
            // Handed to the suite's save-and-exit.
            suiteControl.SaveAndExit();
        }

        private void iconButtonGuide_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;
            ShowGuidance();
        }

        private void comboBoxProtocols_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selections made while the combo is rebuilt, or while a stored session's protocol is
            // shown, load nothing.
            if (protocolChanging || sessionChanging || testManager.IsHistoric)
                return;

            // The combo's index is used directly as an index into the visible protocols.
            List<ProtocolSettings> protocols = testManager.SettingHolderObj.GetVisibleProtocols();
            int index = comboBoxProtocols.SelectedIndex;
            // Since && binds tighter than ||, the same index is skipped only when it also holds
            // the current protocol's GUID. Index 2, last 2 and equal GUIDs do nothing; a different
            // GUID at index 2 loads.
            if (index < 0 || index >= protocols.Count || index == lastSelectedProtocol
                && testManager.SettingHolderObj.CurrentProtocol != null && protocols[index].GUID == testManager.SettingHolderObj.CurrentProtocol.GUID)
                return;

            // Data of the protocol shown must be saved or discarded first; cancel keeps it.
            if (testManager.DataManagerObj.CurrentSession.HasData(EarSide.Both))
            {
                DialogResult res = TEMessageBox.Show(this, Properties.Resources.Str_SaveData, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (res == DialogResult.Yes)
                {
                    SaveSession();
                    // The save selects the protocol still loaded; the box shows the chosen one again.
                    protocolChanging = true;
                    // The flag keeps this reselection from re-entering the handler.
                    comboBoxProtocols.SelectedIndex = index;
                    protocolChanging = false;
                }
                else if (res == DialogResult.No)
                {
                    // No discards the data, then the chosen protocol loads below.
                    Clear();
                }
                else
                {
                    // Cancel puts the combo back on the last loaded protocol, which is -1 (no
                    // selection) if none was loaded.
                    protocolChanging = true;
                    comboBoxProtocols.SelectedIndex = lastSelectedProtocol;
                    protocolChanging = false;
                    return;
                }
            }

            // The protocol is loaded and applied before the index is recorded, so a repeated
            // selection of it is skipped later.
            testManager.SettingHolderObj.LoadProtocol(protocols[index]);
            testManager.SettingHolderObj.UpdateLoadedProtocol();
            lastSelectedProtocol = index;
            UpdateStartButton();
        }

        private void comboBoxProtocols_KeyDown(object sender, KeyEventArgs e)
        {
            // The protocol is not changed with the arrow keys.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Right || e.KeyCode == Keys.Left)
                e.Handled = true;
        }

        private void checkBoxDualView_CheckStateChanged(object sender, EventArgs e)
        {
            if (initializing)
                return;
            // Both ears and the summary column cannot be shown together.
            testManager.DualView = checkBoxDualView.Checked;
            // Unchecking the summary raises its handler, which turns ShowSummary off and lays out;
            // this handler then lays out once more.
            if (checkBoxDualView.Checked && checkBoxSummary.Checked)
                checkBoxSummary.Checked = false;
            SetTableLayout();
        }

        private void checkBoxSummary_CheckedChanged(object sender, EventArgs e)
        {
            if (initializing)
                return;
            testManager.ShowSummary = checkBoxSummary.Checked;
            // Mirrors the dual-view handler: checking one box clears the other.
            if (checkBoxSummary.Checked && checkBoxDualView.Checked)
                checkBoxDualView.Checked = false;
            SetTableLayout();
        }

        private void checkBoxRLOff_CheckStateChanged(object sender, EventArgs e)
        {
            TestSettings ts = CurrentTestSettings;
            // Changes are written to the shown test's settings and are ignored for stored
            // sessions.
            if (ts == null || testManager.IsHistoric)
                return;
            ts.NoiseRejectionOff = checkBoxRLOff.Checked;
            vuSliderRejectionLevel.Enabled = !checkBoxRLOff.Checked;
            // The device gets the new rejection setting at once.
            testManager.SendRejectionLevel();
        }

        private void vuSliderRejectionLevel_ValueChanged(object sender, EventArgs e)
        {
            TestSettings ts = CurrentTestSettings;
            if (ts == null || testManager.IsHistoric)
                return;
            // The value is written to the test's settings before it is sent, so the level sent is
            // the one shown.
            ts.MaxNoiseLevel = vuSliderRejectionLevel.Value;
            labelRejectionLevel.Text = vuSliderRejectionLevel.Value.ToString(CultureInfo.InvariantCulture) + " dB SPL";
            testManager.SendRejectionLevel();
        }

        private void vuSliderRejectionLevel_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                // The arrow keys go to the key handling, so they do not move the focus.
                Message msg = new Message();
                // An empty message is passed, since ProcessCmdKey here is driven by the key data
                // alone.
                ProcessCmdKey(ref msg, e.KeyData);
            }
            // Every key, not only the arrows, is marked as input for the slider.
            e.IsInputKey = true;
        }

        private void protocolSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Data of the protocol shown must be saved or discarded before protocols change.
            if (testManager.DataManagerObj.CurrentSession.HasData(EarSide.Both))
            {
                DialogResult res = TEMessageBox.Show(this, Properties.Resources.Str_SaveData, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (res == DialogResult.Yes)
                    SaveSession();
                else if (res == DialogResult.No)
                    Clear();
                else
                    return;
            }

            // The dialog's result is not checked; the combo is rebuilt whether it closed with OK
            // or not.
            using (ProtocolSetupDialog dialog = new ProtocolSetupDialog())
            {
                dialog.ShowDialog(this);
            }
            // The dialog may have changed, added or removed protocols, and made another the
            // current one (it leaves that one's GUID on the loaded protocol): the combo selects
            // it and loads it, as a choice in the combo does.
            lastSelectedProtocol = -1;
            ReloadProtocolCombo(false);
            if (testManager.SettingHolderObj.CurrentProtocol != null)
                testManager.SettingHolderObj.UpdateLoadedProtocol();
            // The index the reload selected becomes the one restored on a later cancel.
            lastSelectedProtocol = comboBoxProtocols.SelectedIndex;
            UpdateStartButton();
        }

        private void generalSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GeneralSettings gs = testManager.SettingHolderObj.GeneralSettings;
            using (GeneralSetup dialog = new GeneralSetup(gs, printToFileSettings))
            {
                // Cancel leaves the suite, the views and the saved settings unchanged.
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                printToFileSettings = dialog.PrintToFileSettings;
                // The suite's print-to-file options follow the dialog, and the print icon shows
                // which mode is on.
                suiteControl.PrintFilePath = printToFileSettings.Path;
                suiteControl.PrintToFileEnable = printToFileSettings.Enabled;
                suiteControl.PrintToFileOpenAfterCreation = printToFileSettings.OpenAfterCreation;
                iconButtonPrint.Image = printToFileSettings.Enabled ? printToFileSettings.PrintIcon : Properties.Resources.Print_24x24;
            }
            // The suite gets the new default ear only when it provides ear settings.
            if (earSettings != null)
                earSettings.DefaultEarSide = gs.DefaultEarside;
            echoView1.SetLimits(gs.LowerNormDataLimit, gs.UpperNormDataLimit);
            // Settings are saved before the norm data is reloaded, so the chosen set reaches the
            // views and the print file.
            testManager.SettingHolderObj.SaveSettings(null);
            InitializeNormData();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows the suite's about box.
            suiteControl.AboutSuite();
        }

        #endregion

        #region IModuleCombined

        /// <summary>
        /// Stops a running test, as the suite does when it stops a combined protocol.
        /// </summary>
        public void StopModule()
        {
            // Any status other than running or paused leaves the module alone.
            if (testManager.TestStatus == TestStatus.Running || testManager.TestStatus == TestStatus.Paused)
                StopTest(true);
        }

        #endregion
    }
}
