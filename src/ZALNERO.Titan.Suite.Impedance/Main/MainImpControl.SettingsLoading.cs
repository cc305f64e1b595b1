/*
 * Handles the module's toolbar and menu actions and rebuilds the test buttons and display panels
 * whenever protocol settings or a session are loaded. The setup and jump-to-actual handlers lead
 * into the settings dialog or into LoadSettings. LoadSettings first calls Reset, then lets
 * CheckForEmptyControl swap placeholder controls for live, subscribed ones, builds one
 * manual-settings entry per test, and adds one TestButton per test through AddTestEntry. Callbacks
 * from the test logic reach the UI thread through BeginInvoke before they touch buttons or panels.
 * The methods share state through logicManager, currentSettingsIndex, panel1, manualControlList,
 * typeList, testViews and the combined-view flags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ZenveNo.UI;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ZenveNo.ModuleControlInterface;
using ZALNERO.Titan.Suite.Impedance.TestsSettings;
using ZALNERO.Titan.Suite.Impedance.ManualSettings;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ImpUIControls;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZenveNo.GeneralHardware.Auxiliary;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using DisplayWizard;

using ZALNERO.Titan.Suite.Impedance.Properties;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface.IMP;
using ZenveNo.DatabaseInterface;
using TableLayoutPanel = ZenveNo.UI.TableLayoutPanel;
using Resources = ZALNERO.Titan.Suite.Impedance.Properties.Resources;



namespace ZALNERO.Titan.Suite.Impedance.Main
{
    public partial class MainImpControl : GradientUserControl, IModule, ISettingObserver, ISessionObserver, IModuleSync, IPressureData, ZenveNo.ModuleControlInterface.IModuleCombined
    {

        #region temporary titan setup..for debugging only!!

        /// <summary>
        /// Checks hardware availability and then runs the setup flow with null arguments, which
        /// pass setupButton_Click's mouse-button filter as a keyboard activation would.
        /// </summary>
        private void temporarySetupToolStripMenuItem1_Click(object sender, EventArgs e)
        {

            CheckNewHWMaximalAvailable();
            setupButton_Click(null, null);
        }

        /// <summary>
        /// Opens the settings dialog in a mode chosen from the view state: preview view gives
        /// Completed, edit view gives MenuSetup, and any other view keeps ResumtSetup.
        /// </summary>
        protected virtual void setupButton_Click(object sender, EventArgs e)
        {
            // Only left mouse clicks go on; keyboard activation and calls with null or non-mouse
            // arguments are not filtered.
            if (e != null && e.GetType() == typeof(MouseEventArgs))
            {
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    return;
            }

            CloseReflexZoomForm();
            CheckNewHWMaximalAvailable();

            // Without loaded settings there is nothing to set up, so neither the dialog nor the
            // license check runs.
            if (logicManager.CurrentSettings == null)
                return;

            TitanSetupState titanSetupState = TitanSetupState.ResumtSetup;
            if (logicManager.ViewState == TitanViewState.PreviewView)
            {
                titanSetupState = TitanSetupState.Completed;
            }

            if (logicManager.ViewState == TitanViewState.EditView)
            {
                titanSetupState = TitanSetupState.MenuSetup;

                // On simulation hardware the user is never asked about unsaved test data before
                // setup.
                if (!logicManager.IsSimulatiomHardware())
                {
                    if (TestDataManager.Instance().HasData())
                    {
                        if (logicManager.ViewState == TitanViewState.EditView)
                        {


                            // Yes saves the data into a new session and clears the report, No only
                            // clears the report, and Cancel leaves setup before anything has
                            // changed.
                            DialogResult result = ImpConstants.IMPMessageBox(this,
                                                            Resources.str_SaveBeforeProtocolChange,
                                                            MessageBoxButtons.YesNoCancel,
                                                            MessageBoxIcon.Question);

                            switch (result)
                            {

                                case DialogResult.Yes:
                                    // The new session's name is the session prefix followed by the
                                    // current protocol name, and it is stored under the IMP
                                    // module.
                                    ISession iSession = suiteControl.Database.CurrentClient.NewSession(ImpConstants.sessionPreName + logicManager.CurrentProtocolName, ModuleId.IMP);
                                    logicManager.Save(iSession);
                                    SafeSave(iSession);
                                    // The report is cleared after saving so the next protocol does
                                    // not start with the old report text.
                                    TestDataManager.Instance().Report = "";
                                    break;

                                case DialogResult.Cancel:
                                    return;

                                case DialogResult.No:
                                    TestDataManager.Instance().Report = "";
                                    break;
                            }



                        }

                    }
                }

                // Setup from edit view always comes back with automatic mode selected.
                autoRadioValideState = false;
                if (!radioAuto.Checked)
                {
                    radioAuto.Checked = true;
                }

            }
            // Once settings exist the dialog is shown for every view state; afterwards the
            // manual-mode history is cleared and the license is checked again.
            ShowTempSettingsDialog(titanSetupState);

            ClearHasBeenInManualMode();
            CheckForLicense();
        }
        #endregion

        #region Report

        /// <summary>
        /// Opens the session report in an editor and writes the edited text back. A report that
        /// contains "&lt;html" in any letter case goes to the HTML editor; any other report goes to
        /// the WPF editor together with the template document's root element. The read-only flag
        /// from IsReadOnlyReport applies to both editors.
        /// </summary>
        public virtual void ReportButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs))
            {
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    return;
            }
            string oldReport = TestDataManager.Instance().Report;

            // A null report counts as empty, so ToLower and the later comparison can run; an empty
            // report has no "<html" and opens in the WPF editor.
            if (oldReport == null)
                oldReport = "";

            bool IsReadOnly = IsReadOnlyReport();

            try
            {
                string newReport;
                // Example: "<HTML><body>…" is lowercased to "<html><body>…", which matches at
                // index 0 and selects the HTML editor.
                if (oldReport.ToLower().IndexOf("<html", 0) >= 0)
                {
                    // Show the testresult report in plain html
                    ZenveNo.Report.EditorForm form = new ZenveNo.Report.EditorForm(null, oldReport, IsReadOnly, IsReadOnly);
                    form.ShowDialog();
                    newReport = form.Report;

                    form.Dispose();
                }
                else
                {
                    // Show the testresult report in Wpf/xaml
                    ZenveNo.ReportWPF.ReportEditorWPF form = new ZenveNo.ReportWPF.ReportEditorWPF(settingsHolder.templateDocument.DocumentElement, oldReport, IsReadOnly);
                    form.ShowDialog();
                    newReport = form.GetReport();

                    form.Dispose();
                }

                // In preview view the report belongs to a stored historic session, so it is
                // written back only when the edited text differs.
                if (logicManager.ViewState == TitanViewState.PreviewView)
                {
                    if (oldReport != newReport)
                    {

                        // The database platform and version are swapped for the session's own
                        // values while the historic session is updated, then restored, so the
                        // update is stored with the platform and firmware the session was recorded
                        // with.
                        string pf = TestDataManager.Instance().iSession.Platform;
                        string pfv = TestDataManager.Instance().iSession.FirmwareVersion;
                        string tpf = suiteControl.Database.Platform;
                        string tpfv = suiteControl.Database.PlatformVersion;

                        suiteControl.Database.Platform = pf;
                        suiteControl.Database.PlatformVersion = pfv;
                        TestDataManager.Instance().Report = newReport;
                        logicManager.UpdateHistoricSession(TestDataManager.Instance().iSession);
                        suiteControl.Database.Platform = tpf;
                        suiteControl.Database.PlatformVersion = tpfv;
                    }
                }
                else
                {
                    // Outside preview view the editor's text always replaces the in-memory report,
                    // even when it is unchanged.
                    TestDataManager.Instance().Report = newReport;

                }
                // The template document is written after either editor closes, to SuiteDataPath
                // followed by "Templates.xml".
                settingsHolder.templateDocument.Save(ImpDefaultValues.SuiteDataPath + "Templates.xml");


            }
            catch (Exception exc)
            {
                // A failure while editing, updating or saving is reported as critical with the
                // template-save message; by then the report may already have been replaced.
                MessageHandler.Instance().Report(Resources.TemplateSaveErr, MessagePriority.Critical, exc);
            }
        }

        #endregion

        #region
        /// <summary>
        /// Does nothing when no suite control is attached.
        /// </summary>
        private void aboutToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (suiteControl != null)
                suiteControl.AboutSuite();
        }

        #endregion

        /// <summary>
        /// Leaves a historic session and reloads the actual one, which sits at index 0 of the
        /// session combo box. In manual mode all tests are stopped and automatic mode is selected
        /// first. The load is followed by a full LoadSettings rebuild and a state refresh.
        /// </summary>
        public virtual void jumptoActual_Click(object sender, EventArgs e)
        {
            // sent by mouse or keyboard?
            if (e != null && e.GetType() == typeof(MouseEventArgs))
            {
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    return;
            }


            //leave if the actual session is selected
            if (sessionComboBox.SelectedIndex == 0)
            {
                return;
            }

            if (radioManual.Checked)
            {
                logicManager.StopAllTests();
                radioAuto.Checked = true;
            }

            logicManager.LoadActualSession();
            LoadSettings();
            // The guard keeps SelectedIndex from being set on an empty combo box, where index 0
            // would throw.
            if (0 < sessionComboBox.Items.Count)
                sessionComboBox.SelectedIndex = 0;
            UpdateControlsByState();

            // The reloaded actual session counts as unsaved, which is also why an asterisk is
            // added to the protocol name.
            isActualSessionSaved = false;
            CheckForLicense();

            logicManager.DisposeAllControlls = false;

            AddAsterixToProtocolName();
            loadingSessionDone = true;
        }


        /// <summary>
        /// Passes the value straight through to the TestManager singleton; this control keeps no
        /// copy of it.
        /// </summary>
        public virtual int DeferoReflexDirection
        {
            get { return ZALNERO.Titan.Suite.Impedance.ImpTestLogic.TestManager.Instance().DeferoReflexDirection; }
            set { ZALNERO.Titan.Suite.Impedance.ImpTestLogic.TestManager.Instance().DeferoReflexDirection = value; }
        }

        private List<PanelExport> panelexports;
        /// <summary>
        /// Assigning null keeps the previous list. Otherwise the combined-view fields are reset and
        /// the list is scanned for a CombinedDisplay entry, and the last one found wins: for [Tymp,
        /// Combined A, Combined B], combinedPanel becomes B's panel. A list without one turns the
        /// combined view off.
        /// </summary>
        public List<PanelExport> PanelExports { 
            set { 
                if(value == null) return;
                panelexports = value;
                combinedPanel = null;
                hasCombinedView = false;

                foreach (PanelExport pe in panelexports)
                    if (pe.Type == DisplayType.CombinedDisplay)
                    {
                        combinedPanel = pe.panel;
                        hasCombinedView = true;
                    }
            }
            get { return panelexports; }
        }
       

        #region Errormessages
        /// <summary>
        /// Maps a numeric error code to a localized message. Codes without a case give the generic
        /// text with the number appended, so 7 yields "&lt;unknown error text&gt;: 7".
        /// additionalText is used only for code 500000.
        /// </summary>
        private string GetErrorTxt(int errorcode, string additionalText)
        {
            switch (errorcode)
            {
                case 1:
                    return Resources.str_Reflex_Not_Found;

                case 2:
                    return Resources.str_Level_Too_High;

                case 3:
                   

                        // Code 3 depends on shoulderBoxStatus: Interface gives the transducer
                        // message, and any other status gives the shoulder box message.
                        if (shoulderBoxStatus == ShoulderBoxStatus.Interface)
                        {
                            return Resources.err_TransducerNotConnected;
                        }

                        return Resources.err_ShoulderBoxNotConnected;
                 

                case 4:
                    return Resources.err_ProbeNotConnected;

                case 900:
                    return Resources.str_LevelOutOfRange;


                case 1000:
                    return Resources.str_MaximalProblem;

                case 1001:
                    return Resources.str_NoLicense;

                 case 1002:
                    return Resources.str_NoLicenseToManualTympanometry;

                 case 1003:
                    return Resources.str_NoLicenseToReflexContra;

                 case 1004:
                    return Resources.str_NoLicenseToHighProbeTone;

                case 500000:
                    // The message has three parts separated by blank lines, with additionalText
                    // placed after the supported-feature text.
                    return Resources.str_FeatureNot_Supported_By_Firmware + ",\n\n" + 
                        Resources.str_NewFeatureIisSupported  + "  " + additionalText + "\n\n" 
                        + Resources.str_PleaseUpdateFirmware;
                    
                



                            
                case 8:
                    return Resources.str_ProbeNotWbtCalibrated;
                default:
                    return Resources.str_Unknow_Error + ": " + errorcode.ToString();
            }
        }

        #endregion

        #region callback function

        /// <summary>
        /// May be called from a non-UI thread; it then queues itself on the UI thread through
        /// BeginInvoke and returns without waiting. On the UI thread it starts a test by simulating
        /// a click on that test's button. An index at or beyond the number of panel1 controls is
        /// ignored.
        /// </summary>
        private void OnStartDelegate(int index)
        {
            if (InvokeRequired)
            {
                StartDelegate d = new StartDelegate(OnStartDelegate);
                BeginInvoke(d, new object[] { index });
            }
            else
            {
                if (index < panel1.Controls.Count)
                {
                    TestButton btn = GetTestButton(index);
                    if (null != btn)
                    {
                        OnTestClick(btn, null);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same BeginInvoke marshaling as OnStartDelegate. The button updated is the one
        /// for currentSettingsIndex, while the index argument is passed on to EndOfTest.
        /// </summary>
        void OnDoneDelegate(int index)
        {
            if (InvokeRequired)
            {
                DoneDelegate d = new DoneDelegate(OnDoneDelegate);
                BeginInvoke(d, new object[] { index });
            }
            else
            {
                // The hotkey flag is reset before the disposed check, so it is cleared even when
                // the control is already gone.
                isSelectAllHotkeys = false;

                if (IsDisposed)
                {
                    return;
                }

                TestButton btn = GetTestButton(currentSettingsIndex);

                if (null != btn)
                {
                    // Marks the finished test's button as having data; while a protocol plays, its
                    // check is also cleared.
                    btn.HasDataChecked = true;

                    if (logicManager.TestState == TitanTestState.Playing)
                    {
                        btn.Checked = false;
                    }
                }

                // In manual mode every test button in panel1 is unchecked.
                if (logicManager.ManualMode)
                {
                    foreach (Control ctrl in panel1.Controls)
                    {
                        if (ctrl is TestButton)
                        {
                            ((TestButton)ctrl).Checked = false;
                        }
                    }
                }

                // EndOfTest runs after the button updates and before the start and test buttons
                // are refreshed, so the refresh sees the logic state after the test has ended.
                logicManager.EndOfTest(index);

                UpdateStartbutton();
                UpdateTestButtons();

                // The HHU is informed of the protocol state only in automatic mode.
                if (!logicManager.ManualMode)
                    SendProtocolStateToHHU();


                UpdateControlsByState();

                // When a stopped protocol is set to end with the combined view and was not already
                // running in it, the combined panel is loaded and the combined-view button is set.
                if (logicManager.TestState == TitanTestState.Stoped
                    && endWithCombinedView && !runInCombinedView)
                {
                    LoadPanel(combinedPanel, currentSettingsIndex);
                    SetCombinedViewButton(true);
                }

                // TestEnded is raised last, with StopReason.none, after the UI has been updated.
                if (TestEnded != null)
                    TestEnded(StopReason.none);
            }
        }

        /// <summary>
        /// Acts only when no test is playing and both the probe status monitor and the LED control
        /// exist. It stops the monitor, switches diode 0 off with the ear's color (orange for
        /// right, blue otherwise), waits, and restarts the monitor in Standard mode.
        /// updatingProbeStatus stays true until the end of the next LoadSettings, and it makes that
        /// load create the test buttons unchecked.
        /// </summary>
        void SendProtocolStateToHHU()
        {
            if (logicManager.TestState != TitanTestState.Playing)
            {
                if (this.probeStatusMonitor == null || this.ledControl == null)
                {
                    return;
                }

                this.probeStatusMonitor.Stop();
                this.updatingProbeStatus = true;

                if (logicManager.Earside == EarSide.Right)
                {
                    this.ledControl.SetSingleColoredDiode(0, LedState.Off, System.Drawing.Color.Orange.ToArgb());
                }
                else
                {
                    this.ledControl.SetSingleColoredDiode(0, LedState.Off, System.Drawing.Color.Blue.ToArgb());
                }

                // Blocks the calling thread for 500 ms; when called from OnDoneDelegate this is
                // the UI thread.
                Thread.Sleep(500);
                this.probeStatusMonitor.Type = ProbeStatusType.Standard;
                this.probeStatusMonitor.Start();
            }
        }

        /// <summary>
        /// Uses the same BeginInvoke marshaling, then reports the sub-test index together with
        /// currentSettingsIndex as the parent test.
        /// </summary>
        private void OnSubTestDoneDelegate(int index)
        {
            if (InvokeRequired)
            {
                SubTestDoneDelegate d = new SubTestDoneDelegate(OnSubTestDoneDelegate);
                BeginInvoke(d, new object[] { index });
            }
            else
            {
                logicManager.EndOfSubTest(currentSettingsIndex, index);
            }
        }

        /// <summary>
        /// Puts the per-protocol UI state back to empty before a reload. testIndex goes back to -1,
        /// so the next AddTestEntry places its button at position 0. Manual controls are disposed,
        /// with null Pause entries skipped, before the lists are cleared.
        /// </summary>
        protected virtual void Reset()
        {

            if (0 < panel1.Controls.Count)
            {
                panel1.Clear();
            }

            testIndex = -1;
            for (int i = 0; i < manualControlList.Count; i++)
            {
                if (manualControlList[i] != null)
                {
                    manualControlList[i].Dispose();
                }
            }
            manualControlList.Clear();
            typeList.Clear();

            startButton.Visible = true;

            testViews.Clear();
        }

        /// <summary>
        /// Rebuilds the test buttons, manual controls and views from logicManager.CurrentSettings.
        /// Reset always runs first. With no settings, or an empty protocol combo box, the combo box
        /// is cleared and the method returns with no tests shown.
        /// </summary>
        protected void LoadSettings()
        {
            Reset();
            currentSettings = logicManager.CurrentSettings;

            if (currentSettings == null || protocolComboBox.Items.Count == 0)
            {
                protocolComboBox.Items.Clear();
                protocolComboBox.Text = "";
                return;
            }

            // Controls of the previously loaded protocol are unsubscribed before
            // CheckForEmptyControl subscribes the new panels' controls.
            Unsubscribe(loadedProtocol);

            //load combined
            if (currentSettings.combinedView != null)
            {
                CheckForEmptyControl(currentSettings.combinedView.Panel, TestType.NoTest);
                combinedPanel = currentSettings.combinedView.Panel;
                hasCombinedView = true;
            }
            else
            {
                combinedPanel = null;

                hasCombinedView = false;
            }


            // A protocol name missing from the combo box is appended; an empty name leaves i at
            // -1, which clears the selection.
            int i = protocolComboBox.FindStringExact(currentSettings.name);
            if (i < 0 && currentSettings.name.Length > 0)
            {
                i = protocolComboBox.Items.Add(currentSettings.name);
            }
            protocolComboBox.SelectedIndex = i;


            List<TestSettings> testsList = null;
            testsList = currentSettings.TestsList;

            // A historic session (session index not 0) set to end with the combined view runs in
            // the combined view from the start.
            runInCombinedView = currentSettings.runTestInCombinedView;
            endWithCombinedView = currentSettings.endWithCombinedView;
            if (sessionComboBox.SelectedIndex != 0 && endWithCombinedView)
            {
                runInCombinedView = true;
            }

            isCombinedView = runInCombinedView;

            // Each test's panel is processed unless it is the same panel object as the previous
            // test's. For example, tests 0 and 1 sharing panel P process P once, while P, Q, P
            // processes P twice.
            TableLayoutPanel rememberTestPanel = null;
            for (i = 0; i < testsList.Count; i++)
            {
                if (testsList[i].testView.Panel.Equals(rememberTestPanel) == false)
                {
                    CheckForEmptyControl(testsList[i].testView.Panel, testsList[i].Testtype);
                    // A panel that is still empty after placeholder replacement gets a default
                    // view, unless an already collected view lists this test index in
                    // associatedTests.
                    if (testsList[i].testView.Panel.Controls.Count == 0)
                    {
                        bool notDefault = false;
                        foreach (TestView view in testViews)
                        {
                            if (view.associatedTests.IndexOf(i) >= 0)
                            {
                                notDefault = true;
                                break;
                            }

                        }
                        if (notDefault == false)
                        {
                            AddDefaultView(testsList, i);
                        }
                    }
                    else
                    {
                        testViews.Add(testsList[i].testView);
                    }
                    rememberTestPanel = testsList[i].testView.Panel;
                }
            }

            // Adds one manual-settings control per test type in testsList order, with null for
            // Pause, so the entries line up with the tests by index; typeList receives every
            // test's type.
            for (i = 0; i < testsList.Count; i++)
            {
                switch (testsList[i].Testtype)
                {
                    case TestType.Tympanometry:
                        {
                            manualControlList.Add(new ManualTympSettings());
                            break;
                        }

                    case TestType.ReflexThreshold:
                        {
                            manualControlList.Add(new ManualReflexSettings());
                            break;
                        }

                    case TestType.ReflexGrowth:
                        {
                            manualControlList.Add(new ManualReflexSettings());
                            break;
                        }
                    case TestType.ReflexDecay:
                        {
                            manualControlList.Add(new ManualDecaySettings());
                            break;
                        }
                    case TestType.ReflexLatency:
                        {
                            manualControlList.Add(new ManualLatencySettings());
                            break;
                        }
                    case TestType.Etf1:
                        {
                            manualControlList.Add(new ManualETF1Settings());
                            break;
                        }
                    case TestType.Etf2:
                        {
                            manualControlList.Add(new ManualETF2Settings());
                            break;
                        }
                    case TestType.Etf3:
                        {
                            manualControlList.Add(new ManualETF3Settings());
                            break;
                        }
                    case TestType.SweptProbeTone:
                        {
                            manualControlList.Add(new ManualSweptProbeSettings());
                            break;
                        }
                    case TestType.Pause:
                        {
                            manualControlList.Add(null);
                            break;
                        }
                    case TestType.WideBandReflex:
                        {
                            manualControlList.Add(new ManualReflexSettings());
                            break;
                        }
                    case TestType.WideBandAbsorbance:
                        {
                            manualControlList.Add(new ManualWideBandAbsrobanceSettings());
                            break;
                        }
                    case TestType.WideBandTympanometry:
                        {
                            manualControlList.Add(new Manual3DTSettings());
                            break;
                        }
                }

                typeList.Add(testsList[i].Testtype);
            }


            panel1.SuspendLayout();

            // Buttons start checked only when no probe-status update is pending and no test is
            // playing; this overrides each test's own AutoRun value set in AddTestEntry.
            bool autoRun = false;
            if (updatingProbeStatus || logicManager.TestState == TitanTestState.Playing)
            {
                autoRun = false;
            }
            else
            {
                autoRun = true;
            }

            for (i = 0; i < testsList.Count; ++i)
            {
                AddTestEntry(testsList[i].TestName, testsList[i].AutoRun, i).Checked = autoRun;
            }
            panel1.ResumeLayout();

            // After the loop, i equals the number of tests, so this block runs only when there is
            // at least one test.
            if (i > 0)
            {
                TestButton testButton;
                // While a test runs the selected test stays selected, if the protocol has it;
                // otherwise the first test is selected.
                if (autoRun == false)
                {
                    // Example: with currentSettingsIndex 3, five tests keep button 3 selected,
                    // while two tests fall back to button 0.
                    if (currentSettingsIndex < i)
                    {
                        testButton = GetTestButton(currentSettingsIndex);
                    }
                    else
                    {
                        testButton = GetTestButton(0);
                    }
                }
                else
                {
                    testButton = GetTestButton(0);
                }
                if (null != testButton)
                {
                    OnTestClick(testButton, null);
                }

            }

            // Cleared only after the buttons are built, so the next load checks them again unless
            // SendProtocolStateToHHU sets the flag first.
            updatingProbeStatus = false;
        }

        /// <summary>
        /// In edit view with settings loaded, sends a "Remove" task carrying the leak meter
        /// wrapper's two pressure levels to the LogicManager instance for each reflex threshold,
        /// growth or decay test and each wide band absorbance test, by test index. In other views
        /// nothing is sent.
        /// </summary>
        void RemoveLeakMeterEvents()
        {
            if ((logicManager.ViewState == TitanViewState.EditView) && (logicManager.CurrentSettings != null))
            {
                for (int i = 0; i < logicManager.CurrentSettings.TestsList.Count; i++)
                {
                    if (logicManager.CurrentSettings.TestsList[i].Testtype == TestType.ReflexThreshold
                        || logicManager.CurrentSettings.TestsList[i].Testtype == TestType.ReflexGrowth
                        || logicManager.CurrentSettings.TestsList[i].Testtype == TestType.ReflexDecay
                        || logicManager.CurrentSettings.TestsList[i].Testtype == TestType.WideBandAbsorbance)
                    {
                        ReflexGrowthTestInfo info = new ReflexGrowthTestInfo();

                        info.TaskDescription = "Remove";
                        info.NewReflexPressureLevelDe = leakMeterWrapper.NewReflexPressureLevelDe;
                        info.StartReflexPressureLevelDe = leakMeterWrapper.StartReflexPressureLevelDe;

                        LogicManager.Instance().SetTestInfo(i, info);
                    }
                }

            }
        }

        /// <summary>
        /// Replaces each control in the panel that does not implement ISessionObserver with a live
        /// control chosen by the placeholder's Name, and applies the placeholder's stored
        /// ControlSettings to it. Controls that already observe sessions are initialized and
        /// subscribed in place. Returns true only when at least one placeholder was found.
        /// </summary>
        bool CheckForEmptyControl(TableLayoutPanel tlp, TestType type)
        {

            List<int> column = new List<int>();
            List<int> row = new List<int>();
            List<int> ccount = new List<int>();
            List<int> rcount = new List<int>();

            List<UserControl> conList = new List<UserControl>();

            bool hasEmptyControl = false;
            foreach (UserControl cb in tlp.Controls)
            {
                if (cb is ISessionObserver)
                {
                    ISessionObserver ibase = (ISessionObserver)cb;
                    ibase.InitializeUsercontrol();
                    Subscribe((UserControl)ibase);
                }
                else
                {
                    hasEmptyControl = true;

                    // Cell position, column span and row span are stored in parallel lists that
                    // share an index with conList, so each replacement can return to its
                    // placeholder's cell.
                    TableLayoutPanelCellPosition tlppos = tlp.GetCellPosition(cb);

                    column.Add(tlppos.Column);
                    row.Add(tlppos.Row);
                    ccount.Add(tlp.GetColumnSpan(cb));
                    rcount.Add(tlp.GetRowSpan(cb));

                    string name = cb.Name;

                    UserControl con = null;

                    // The tympanometry placeholder becomes a swept-probe TympControl for a
                    // SweptProbeTone test and a plain tympanometry one for any other test type.
                    if (ImpConstants.TympControlName == name)
                    {
                        if (type == TestType.SweptProbeTone)
                        {
                            con = new TympControl(TestType.SweptProbeTone);
                        }
                        else
                        {
                            con = new TympControl(TestType.Tympanometry);
                        }

                    }
                    else if (ImpConstants.ETF1ControlName == name)
                    {
                        con = new ETF1Control();
                    }
                    else if (ImpConstants.ETF2ControlName == name)
                    {
                        con = new ETF2Control();
                    }
                    else if (ImpConstants.ETF3ControlName == name)
                    {
                        con = new ETF3Control();
                    }
                    else if (ImpConstants.ReflexDecayControlName == name)
                    {
                        con = new ReflexDecayControl();
                    }
                    else if (ImpConstants.ReflexLatencyControlName == name)
                    {
                        con = new ReflexLatencyControl();
                    }
                    else if (ImpConstants.ReflexControlName == name)
                    {
                        con = new ImpUIControls.ReflexMatrixControl.ReflexMatrixControlFinal();
                    }
                    else if (ImpConstants.SweptProbeToneControlName == name)
                    {
                        con = new SweptProbeControl();
                    }
                    else if (ImpConstants.CommentControlName == name)
                    {
                        con = new CommentControl();
                    }
                    else if (ImpConstants.EntertainmentControlName == name)
                    {
                        con = new EntertainmentControl();
                    }
                    else if (ImpConstants.WideBandAbsorbanceControlName == name)
                    {
                        con = new WideBandAbsorbanceControl();
                    }
                    else if (ImpConstants.WideBandTympanometryControlName == name)
                    {
                        con = new WideBandTympanometryControl();
                    }
                    else if (ImpConstants.WideBandTymp3DControlName == name)
                    {
                        con = new WideBandTymp3DGraphControl();
                    }
                    else if (ImpConstants.WideBandTympTripleTympControlName == name)
                    {
                        con = new WideBandTympTripleTympControl();
                    }
                    else if (ImpConstants.WideBandTympDualAbsorbanceControlName == name)
                    {
                        con = new WideBandTympDualAbsorbanceControl();
                    }
                    else if (ImpConstants.WideBandGeneralTympControlName == name)
                    {
                        con = new WideBandGenerelTympControl();
                    }

                    // The placeholder carries its saved layout as xmlControl, which is cast to
                    // ControlSettings and handed to the new control.
                    UIControlSettings settings = (UIControlSettings)cb;
                    ControlSettings csettings = (ControlSettings)settings.xmlControl;
                    ((ControlTransferInterface)con).SetControlSettings(csettings);

                    conList.Add(con);
                }
            }

            if (hasEmptyControl == false)
                return false;

            tlp.Controls.Clear();

            // Each replacement is added at its recorded cell with the recorded spans, docked to
            // fill, then initialized and subscribed like the controls kept in place.
            for (int i = 0; i < conList.Count; i++)
            {
                tlp.Controls.Add(conList[i], column[i], row[i]);
                tlp.SetRowSpan(conList[i], rcount[i]);
                tlp.SetColumnSpan(conList[i], ccount[i]);
                conList[i].Dock = DockStyle.Fill;
                ISessionObserver ibase = (ISessionObserver)conList[i];
                ibase.InitializeUsercontrol();
                Subscribe((UserControl)ibase);
            }

            return true;
        }

        /// <summary>
        /// Creates, wires and places the button for one test. The background is blue for the left
        /// ear and red for the right; any other ear side keeps the default color. Tag holds the
        /// test index as text. Buttons stack vertically by testIndex: with a height of 30, the
        /// third button (testIndex 2) sits at y = 2 × 33 = 66.
        /// </summary>
        TestButton AddTestEntry(string s, bool autorun, int index)
        {
            testIndex++;

            TestButton testButton = new TestButton();

            if (logicManager.Earside == EarSide.Left)
            {
                testButton.BackColor = Colors.Blue;
            }

            if (logicManager.Earside == EarSide.Right)
            {
                testButton.BackColor = Colors.Red;
            }


            testButton.Text = s;

            testButton.Tag = index.ToString();
            testButton.TextAlign = ContentAlignment.MiddleCenter;
            testButton.Checked = autorun;
            testButton.Width = 176;
            testButton.Click += OnTestClick;
            testButton.CheckedStateChanged += OnCheckBoxAutoRun;

            if (0 == index)
            {
                testButton.Location = new Point(0, 0);
            }
            else
            {
                testButton.Location = new Point(0, testIndex * (testButton.Height + 3));
            }

            panel1.Controls.Add(testButton);
            panel1.TabIndex = 0;

            return testButton;
        }

        /// <summary>
        /// Shows the manual-settings control for the test at currentSettingsIndex in row 2,
        /// spanning 3 columns. A null control is replaced by a plain ManualUserControl, and any
        /// control that is not a ManualUserControl makes the cast throw. The test view's controls
        /// are then registered with the manual control, each cast to TitanUserControl.
        /// </summary>
        private void LoadManualControl(UserControl control, TestType testtype)
        {
            if (control == null)
                control = new ManualUserControl();
            ManualUserControl manual = (ManualUserControl)control;

            manual.ClearControlList();

            TestSettings testSettings = logicManager.GetTestSettings(currentSettingsIndex);

            manual.CurrentIndex = currentSettingsIndex;

            // Controls.Add appends, so when four other children come first, the control added by
            // the previous call sits at position 4; removing it keeps a single manual control in
            // the layout.
            if (manualTableLayoutPanel.Controls.Count > 4)
                manualTableLayoutPanel.Controls.RemoveAt(4);

            LoadLeakMeterControlInManualMode(testSettings.Testtype);

            manualTableLayoutPanel.Controls.Add(control, 0, 2);
            manualTableLayoutPanel.SetColumnSpan(control, 3);

            control.Dock = DockStyle.Fill;

            // The left panel's row 1 height follows the height the manual control reports.
            leftTableLayoutPanel.RowStyles[1].Height = manual.GetHeight();

            foreach (Control con in testSettings.testView.Panel.Controls)
            {
                manual.AddControl((TitanUserControl)con);
            }
        }

        /// <summary>
        /// Gives the leak meter row a height of 33 for reflex growth, reflex threshold and wide
        /// band absorbance tests, and collapses it to 0 for every other test type.
        /// </summary>
        private void LoadLeakMeterControlInManualMode(TestType type)
        {
            if (type == TestType.ReflexGrowth || type == TestType.ReflexThreshold || type == TestType.WideBandAbsorbance)
            {
                manualTableLayoutPanel.RowStyles[1].Height = 33.0f;
            }
            else
            {
                manualTableLayoutPanel.RowStyles[1].Height = 0.0f;
            }
        }

        #endregion

        
    }
}
