/*
 * Main control of a test module hosted in a suite. It starts, pauses, resumes and stops tests
 * through the shared testManager, and it keeps buttons, views and combo boxes enabled, labelled or
 * cleared to match the test status. Tests are chosen by the order of the TestButtons in
 * scrollPanelTests, and that order is the same index used for the session's tests and the
 * protocol's test list. Initialize stores the suite and subscribes to its password, ear-side and
 * suite-loaded events; suite loading then follows the client's session list, which can switch the
 * module into historic mode. Temporary protocols are copies renamed with "*" and given a new GUID,
 * and the previous combo selection is remembered so it can be restored when they are removed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZALNERO.TEOAE.TELogic;
using ZALNERO.TEOAE.UI.TETestUI;
using ZALNERO.TEOAE.TETestData;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.ModuleControlInterface;
using ZenveNo.StandardCommunication;
using ZenveNo.DatabaseInterface;
using ZALNERO.Titan.SuiteControls;
using TEConfig;
using ZenveNo.UI;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TESettingsUI;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.TEOAE;


namespace ZALNERO.TEOAE.TEMainUI
{
    public partial class TEMainUI : GradientUserControl, IModule, IModuleSync, IModuleCombined
    {
        /// <summary>
        /// Builds the list of tests to run, checks the probe, asks before overwriting data, starts
        /// the tests and then locks the UI. The outer finally resets startTestInvoked on every
        /// return path, including the early returns and exceptions.
        /// </summary>
        private void StartTest()
        {
            // Re-entry guard, so a second start request made while one is in progress, for example
            // from a message box's message loop, is ignored.
            if (startTestInvoked)
                return;

            try
            {
                startTestInvoked = true;

                // Holds the positions of the checked buttons, which are later passed to
                // testManager.StartTest and used as indexes into CurrentSession.Tests.
                List<int> testIndices
                    = new List<int>();

                // -1 means no enabled active button was found; if several qualify, the last one
                // wins.
                int activeIndex = -1;
                // i counts only TestButton controls, so other children of the panel do not shift
                // the test indexes.
                int i = 0;
 
                foreach (Control ctl in this.scrollPanelTests.Controls)
                {

                    if (ctl is TestButton)
                    {
                        if (((TestButton)ctl).Checked)
                            testIndices.Add(i);

                        if (((TestButton)ctl).Active && ((TestButton)ctl).Enabled)
                            activeIndex = i;

                        i++;
                    }
                }

                // Fallback when nothing is checked: the enabled active button is checked and run
                // alone. Example: none of four buttons checked and button 2 active gives
                // testIndices = [2]; with no active button either, nothing starts.
                if (testIndices.Count == 0)
                {
                    if (activeIndex >= 0)
                    {
                        i = 0;
                        // Second pass over the buttons to find the active one by its index again
                        // and mark it checked, so the UI shows which test runs.
                        foreach (Control ctl in this.scrollPanelTests.Controls)
                        {
                            if (ctl is TestButton)
                            {
                                if (i == activeIndex)
                                {
                                    ((TestButton)ctl).Checked = true;
                                    break;
                                }
                                i++;
                            }
                        }
                        testIndices.Add(activeIndex);
                    }
                    else
                        return; // none are checked and no active, can't start anything
                }

                // The start and probe checks below run only when the test is not already Running;
                // a Paused test also takes this path.
                this.leakMeter1.Value = 0;
                if (testManager.TestStatus != TestStatus.Running)
                {
                    // Probe checks apply only to real hardware; a simulated manager skips them.
                    if (!testManager.IsSimulated)
                    {
                        if (lastProbeStatus == ProbesStatus.ProbeNotInserted)
                        {
                            TEMessageBox.Show(this, Properties.Resources.Str_NoProbe, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        else if (lastProbeStatus == ProbesStatus.ProbeNotCalibrated)
                        {
                            TEMessageBox.Show(this, Properties.Resources.Str_ProbeNotCalibrated, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }

                    bool sessionCleared = false;

                    // If any checked test already holds data, the user must confirm. Cancel
                    // returns before anything is cleared.
                    if (SelectedTestsHasData())
                    {
                        if(TEMessageBox.Show(this, Properties.Resources.Str_TestsContainingDataMessage, 
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
                        {
                            // Only the selected tests are cleared, and only for the current ear
                            // side; other tests keep their data.
                            foreach (int testIndex in testIndices)
                               testManager.DataManagerObj.CurrentSession.Tests[testIndex].Clear(testManager.EarSide);

                           sessionCleared = true;
                        }
                        else return;
                    }
                    else
                       sessionCleared = true;

                    // Both branches above that do not return set this flag, so the views are
                    // always reset before the start.
                    if (sessionCleared)
                    {
                        echoView1.Clear(testManager.EarSide);
                        probeView1.Clear(testManager.EarSide, false);
                        
                        testSummaryTable1.Clear(true);
                        bandSummaryTable1.ClearData();

                        // keepUserViewSettings is raised only for the duration of
                        // testManager.StartTest and is dropped in finally, even when the start
                        // throws.
                        this.keepUserViewSettings = true;
                        try
                        {
                            try
                            {
                                testManager.StartTest(testIndices);
                            }
                            catch (CommandFailedException ex)
                            {
                                // This one error code is answered with the transducer
                                // configuration message and ends the start quietly; any other
                                // CommandFailedException is rethrown.
                                if (ex.ErrorCode == 33882120u)
                                {
                                    TEMessageBox.Show(this, Properties.Resources.String_TransducerConfigError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    return;
                                }
                                throw ex;
                            }
                        }
                        finally
                        {
                            this.keepUserViewSettings = false;
                        }

                        // start update trigger marker position on reject level slider
                        this.vuSliderRejectionLevel_ValueChanged(null,null);

                    }
                    

                }

                // The UI lock depends on the status reported after the start attempt. A start that
                // leaves the test neither Running nor Paused shows the failure message instead.
                if (testManager.TestStatus == TestStatus.Running ||
                    testManager.TestStatus == TestStatus.Paused)
                {

                    // Update UI
                    progressIndicatorTest.Active = true;
                    // Disables ear, protocol, session, report, save, print, exit, setup, pressure,
                    // probe view and menu controls for the run; StopTest enables them again once
                    // the test is Stopped.
                    roundButtonEar.Enabled = false;
                    comboBoxProtocols.Enabled = false;
                    sessionListControl1.Enabled = false;
                    this.iconButtonReport.Enabled = false;
                    iconButtonSave.Enabled = false;
                    iconButtonPrint.Enabled = false;
                    iconButtonExit.Enabled = false;
                    iconButtonTempSetup.Enabled = false;
                    radioButtonAmbientPressure.Enabled = false;
                    radioButtonPeakPressure.Enabled = false;
                    probeView1.Enabled = false;
                    menuStrip1.Enabled = false;

                    // The start button doubles as the stop button while a test runs.
                    startButton1.Text = Properties.Resources.Str_Stop;
                    pauseButton1.Text = Properties.Resources.Str_Pause;
                    pauseButton1.Enabled = true;
                }
                else
                {
                    TEMessageBox.Show(this, Properties.Resources.String_FailedToStart, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
           
            }
            finally
            {
                startTestInvoked = false;
            }
        }

        /// <summary>
        /// Returns true as soon as one button is both checked and flagged HasDataChecked. It
        /// returns false for a panel with no TestButtons.
        /// </summary>
        private bool SelectedTestsHasData()
        {
            int i = 0;

            foreach (Control ctl in this.scrollPanelTests.Controls)
            {
                if (ctl is TestButton)
                {
                    TestButton testButton = (TestButton)ctl;

                    if (testButton.HasDataChecked && testButton.Checked)
                        return true;
                    ++i;
                }
            }
     
            return false;
        }

        /// <summary>
        /// Restores the idle UI after a test. When called from another thread, the call is queued
        /// to the UI thread with BeginInvoke and returns at once. sendCommand false resets only the
        /// UI, without telling testManager to stop.
        /// </summary>
        private void StopTest(bool sendCommand)
        {
            if (this.InvokeRequired)
            {
                onStopTestDelegate stopTestDelegate = new onStopTestDelegate(StopTest);
                this.BeginInvoke(stopTestDelegate, new object[] { sendCommand });
                return;
            }
            // The ear button and the progress animation are reset whatever status the manager
            // reports.
            roundButtonEar.Enabled = true;

            progressIndicatorTest.Active = false;

            if (sendCommand)
                testManager.StopTest();

            // The remaining controls are unlocked only if the manager reports Stopped; otherwise
            // they stay disabled.
            if (testManager.TestStatus == TestStatus.Stopped)
            {
                startButton1.Text = Properties.Resources.Str_Start;
                comboBoxProtocols.Enabled = true;
                sessionListControl1.Enabled = true;
                this.iconButtonReport.Enabled = true;
                // Save is offered only when the hardware type is known.
                if(testManager.HardwareType != Platform.Undefined)
                    iconButtonSave.Enabled = true;
                iconButtonPrint.Enabled = true;
                iconButtonExit.Enabled = true;
                iconButtonTempSetup.Enabled = true;
                // The pressure radio buttons follow the license and data rules instead of being
                // enabled unconditionally.
                this.UpdatePressureButtonsEnable(true);
                probeView1.Enabled = true;
                menuStrip1.Enabled = true;
  

                // Moves the rejection slider back to its minimum and the leak meter back to zero
                // for the next run.
                vuSliderRejectionLevel.ValueOutput = vuSliderRejectionLevel.Minimum;

                leakMeter1.Value = 0;


                pauseButton1.Text = Properties.Resources.Str_Pause;
                pauseButton1.Enabled = false;

                // Restores the idle progress text produced by GetTimeSweeps.
                progressIndicatorTest.Text = this.GetTimeSweeps();
                
            }
        }

        /// <summary>
        /// Enables both pressure choices only with a Pressurized license, no data on either ear of
        /// the current session, and isCurrentSession true. ValidatePressureLicense then runs and
        /// may override the result.
        /// </summary>
        private void UpdatePressureButtonsEnable(bool isCurrentSession)
        {
            if (testManager.HasLicense(LicenseType.Pressurized) && !testManager.DataManagerObj.CurrentSession.HasData(EarSide.Both) && isCurrentSession == true)
            {
                this.radioButtonPeakPressure.Enabled = true;
                this.radioButtonAmbientPressure.Enabled = true;
            }
            else
            {
                this.radioButtonAmbientPressure.Enabled = false;
                this.radioButtonPeakPressure.Enabled = false;
            }

            this.ValidatePressureLicense();

        }

        /// <summary>
        /// Selects the radio button that matches the stored measurement mode.
        /// </summary>
        private void UpdatePressureButtonCheck(bool measureAtAmbient)
        {
            if (measureAtAmbient)
                this.radioButtonAmbientPressure.Checked = true;
            else
                this.radioButtonPeakPressure.Checked = true;
        }

        /// <summary>
        /// Clears the license error first, then acts only when the current session (index 0) is
        /// shown without a Pressurized license. In that case a checked peak button gets the error
        /// and ambient stays selectable so the user can switch; otherwise both buttons are
        /// disabled.
        /// </summary>
        private void ValidatePressureLicense()
        {
           
                this.errorProviderLicense.SetError(radioButtonPeakPressure, "");

            
            if (sessionListControl1.SelectedIndex == 0 && !this.testManager.HasLicense(LicenseType.Pressurized))
            {
                if (this.radioButtonPeakPressure.Checked)
                {
                    this.errorProviderLicense.SetError(radioButtonPeakPressure, Properties.Resources.Str_MissingPressureLicense);
                    this.radioButtonAmbientPressure.Enabled = true;
                    return;
                }

                this.radioButtonPeakPressure.Enabled = false;
                this.radioButtonAmbientPressure.Enabled = false;
            }
        }

        /// <summary>
        /// Clears both ears of the current session, its report, the overlay session and every view,
        /// and disables save, print and print preview. It then resets each TestButton from the
        /// protocol.
        /// </summary>
        private void Clear()
        {
            testManager.DataManagerObj.CurrentSession.Clear(EarSide.Both);
            testManager.DataManagerObj.CurrentSession.SetReport("");

            overlaySession = null;

            echoView1.Clear(EarSide.Both);
            probeView1.Clear(EarSide.Both, false);
            testSummaryTable1.Clear(true);
            bandSummaryTable1.ClearData();

            iconButtonSave.Enabled = false;
            iconButtonPrint.Enabled = false;
            printPreviewToolStripMenuItem.Enabled = false;

            // The progress text is refreshed only when a protocol with at least one test is
            // loaded.
            if (testManager.SettingHolderObj.CurrentProtocol != null)
            {
                if (testManager.SettingHolderObj.CurrentProtocol.Tests.Count > 0)
                {

                    this.progressIndicatorTest.Text = this.GetTimeSweeps();
                }
            }

            ProtocolSettings currProtocol = null;

            // In historic mode the buttons follow the loaded session's protocol instead of the
            // current one.
            if (testManager.IsHistoric == true)
                currProtocol = testManager.DataManagerObj.LoadedSession.ProtocolSettings;
            else
                currProtocol = testManager.SettingHolderObj.CurrentProtocol;

            // iii walks currProtocol.Tests in the same order as the TestButtons, so the protocol
            // needs at least as many tests as there are buttons.
            int iii = 0;

            foreach (Control ctrl in scrollPanelTests.Controls)
            {
                if (ctrl is TestButton)
                {
                    // Unlicensed tests are disabled and unchecked. A licensed test is pre-checked
                    // only when its protocol entry has AutoRun set.
                    bool showTest = testManager.HasLicense(currProtocol.Tests[iii]);
                    bool activateTest = (showTest == true && currProtocol.Tests[iii].AutoRun == true);

                    TestButton testButton = (TestButton)ctrl;

                    testButton.Enabled = showTest;
                    testButton.Checked = activateTest;
                    testButton.HasDataChecked = false;


                    iii++;
                }
            }

        }

		/// <summary>
		/// Pauses through testManager; the pause button's label then offers Resume, and ResumeTest
		/// switches it back.
		/// </summary>
		private void PauseTest()
		{
			testManager.PauseTest();
			pauseButton1.Text = Properties.Resources.Str_Resume;
		}

		private void ResumeTest()
		{
			testManager.ResumeTest();
			pauseButton1.Text = Properties.Resources.Str_Pause;
		}

		/// <summary>
		/// Rebuilds the session list with the current session fixed at index 0, followed by one
		/// date entry per stored session in DataManagerObj order.
		/// </summary>
		private void UpdateSessionCombo()
		{
            int prevSelectedIndex = 0;
            // The combo holds one item more than the stored list. If the counts still differ by
            // exactly one, the set did not grow and the old selection is kept. Example: 3 sessions
            // with 4 items keeps the selection, while 4 sessions with 4 items resets it to 0.
            if (testManager.DataManagerObj.SessionList.Count == sessionListControl1.GetItemCount() - 1) // new item (not just new selection
            {
                prevSelectedIndex = sessionListControl1.SelectedIndex;
            }

            List<string> sessionList = new List<string>();
            sessionList.Add(Properties.Resources.Str_StringCurrentSession);

            if (testManager.DataManagerObj.SessionList.Count > 0)
            {

                foreach (TESession session in testManager.DataManagerObj.SessionList)
                {
                    // The date comes from the database session when one is attached, otherwise
                    // from the session's own Created value.
                    if (session.ISession != null)
                        sessionList.Add(TEConfig.TEConfig.Configuration.SessionDate(session.ISession.CreateDate));
                    else //Loaded from F3000
                        sessionList.Add(TEConfig.TEConfig.Configuration.SessionDate(session.Created));
                }
            }

            //The first is always Current Session, and can't be deleted
            sessionListControl1.SetSessions(sessionList, prevSelectedIndex);
		}

		/// <summary>
		/// Enables Start only if a valid protocol is loaded, a current test index is at least 0,
		/// the current session is shown and the PC-controlled license is present.
		/// </summary>
		private void UpdateStartButton()
		{
            this.startButton1.Enabled = true;
			if (testManager.SettingHolderObj.CurrentProtocol == null || !testManager.SettingHolderObj.CurrentProtocol.IsValid)
				this.startButton1.Enabled = false;

			if (testManager.CurrentTestIndex < 0)
				this.startButton1.Enabled = false;

			if (this.sessionListControl1.SelectedIndex != 0)
				this.startButton1.Enabled = false;

			if (!this.hasPCControlledLicense)
				this.startButton1.Enabled = false;
		}

		/// <summary>
		/// Formats the Minutes and Seconds parts, each padded to two digits. Example: 65 s gives
		/// "01:05", and 3725 s (1 h 2 min 5 s) gives "02:05" because the hours part is not shown.
		/// </summary>
		static string FormatTime(int seconds)
		{
			TimeSpan s = TimeSpan.FromSeconds(seconds);
            return string.Format("{0}:{1}", s.Minutes.ToString().PadLeft(2, '0'), s.Seconds.ToString().PadLeft(2, '0'));
		}

		/// <summary>
		/// Opens the settings dialog on a temporary copy of the active protocol and applies the
		/// result as a temporary protocol.
		/// </summary>
		private void iconButtonTempSetup_Click(object sender, EventArgs e)
		{
            if (e != null)
            {
                // Mouse clicks other than the left button are ignored; keyboard clicks and calls
                // with null EventArgs pass through.
                if (e.GetType() == typeof(MouseEventArgs))
                {
                    if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    {
                        return;
                    }
                }
            }

			if (comboBoxProtocols.Text == "")
				return;

            if (testManager.SettingHolderObj.CurrentProtocol == null)
                return;

            // With unsaved data, Yes saves first, No clears the data and Cancel aborts before the
            // dialog opens.
            if (testManager.DataManagerObj.CurrentSession.HasData(EarSide.Both))
            {
                DialogResult res = TEMessageBox.Show(this, Properties.Resources.Str_SaveData, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (res == DialogResult.Yes)
                {
                    this.SaveSession();
                }
                else if (res == DialogResult.No)
                {
                    Clear();
                }
                else
                {
                    return;
                }
            }

            ProtocolSettings p = null;

            // Historic mode edits the loaded session's protocol; otherwise the current session's
            // protocol is edited.
            if (testManager.IsHistoric == true)
                p = testManager.DataManagerObj.LoadedSession.ProtocolSettings.Copy;
            else
                p = testManager.DataManagerObj.CurrentSession.ProtocolSettings.Copy;

            p.Temporary = true;
			SettingsDialog sd = new SettingsDialog(p, 0);
			DialogResult settingsResult = sd.ShowDialog();
			if (settingsResult == DialogResult.OK)
			{
                // An already temporary protocol is overwritten by loading p. Otherwise p becomes a
                // new temporary protocol with its own GUID and a starred name.
                if (testManager.SettingHolderObj.CurrentProtocol.Temporary)
                {
                    testManager.SettingHolderObj.LoadProtocol(p);
                    testManager.SettingHolderObj.UpdateLoadedProtocol();
                }
                else
                {
                    this.CreateTempProtocol(p, true);
                }
            }
		}

        /// <summary>
        /// Moving a marker on a stopped, non-historic session turns the current protocol into a
        /// temporary one. Once the protocol is temporary, further moves change nothing here.
        /// </summary>
        private void probeView1_ClickMarkerMoved(bool isLowerMarker, double position)
        {
            if (testManager.IsHistoric == false && testManager.TestStatus == TestStatus.Stopped)
            {
                if (testManager.SettingHolderObj.CurrentProtocol.Temporary)
                    return;
                
                ProtocolSettings tmpSetting = testManager.DataManagerObj.CurrentSession.ProtocolSettings.Copy;
                this.CreateTempProtocol(tmpSetting, false);
            }
        }

        /// <summary>
        /// Appends "*" to the name and assigns a fresh GUID so the new protocol can be told apart
        /// from its source. ReloadProtocolCombo matches by GUID and therefore selects it.
        /// </summary>
        private void CreateTempProtocol(ProtocolSettings protocolSettings, bool updateui)
        {
            protocolSettings.Name += "*";
            protocolSettings.GUID = Guid.NewGuid().ToString();
            protocolSettings.Temporary = true;
            testManager.SettingHolderObj.AddProtocol(protocolSettings);
            testManager.SettingHolderObj.LoadProtocol(protocolSettings);
            // updateui false loads the protocol without the UpdateLoadedProtocol refresh; the
            // marker path uses this.
            if (updateui)
                testManager.SettingHolderObj.UpdateLoadedProtocol();
           

            ReloadProtocolCombo(true);

            // The selection from before the temporary protocol is remembered so
            // UpdateProtocolCombo can return to it when the temporary one is removed.
            this.lastSelectedProtocolBeforeTemp = this.lastSelectedProtocol;
            this.lastSelectedProtocol = comboBoxProtocols.SelectedIndex;
        }

		/// <summary>
		/// Finds the combo index of the current protocol with IsEqual. With forceRemoveTmpProtocol,
		/// each temporary protocol is removed from both the combo and the holder, and a removed
		/// selected one is replaced by lastSelectedProtocolBeforeTemp.
		/// </summary>
		private void UpdateProtocolCombo(bool forceRemoveTmpProtocol)
		{
            List<ProtocolSettings> pl = testManager.SettingHolderObj.GetVisibleProtocols();
			int selectedIndex = -1;
            for (int i = 0; i < pl.Count; ++i)
			{
                if (pl[i].IsEqual(testManager.SettingHolderObj.CurrentProtocol))
                    selectedIndex = i;

                if (pl[i].Temporary)
				{
					if (forceRemoveTmpProtocol)
					{
                        this.comboBoxProtocols.Items.Remove(pl[i].Name);

						testManager.SettingHolderObj.RemoveProtocol(pl[i]);
						if (i == selectedIndex)
						{
							selectedIndex = this.lastSelectedProtocolBeforeTemp;
						}
					}
				}
			}
			// An index beyond the combo's items falls back to 0. A value of -1 is kept and leaves
			// the combo without a selection.
			if (selectedIndex >= this.comboBoxProtocols.Items.Count)
				selectedIndex = 0;
			
			this.comboBoxProtocols.SelectedIndex = selectedIndex;
			
		}

		/// <summary>
		/// Refills the combo from the visible protocols and selects the one whose GUID matches the
		/// current protocol, or none.
		/// </summary>
		private void ReloadProtocolCombo(bool noload = true)
		{
			this.comboBoxProtocols.Items.Clear();
			// The box is refilled with the real protocols only: a stored session's protocol item is gone.
			this.viewProtocolAdded = false;

            List<ProtocolSettings> pl = testManager.SettingHolderObj.GetVisibleProtocols();
			int selectedIndex = -1;
            for (int i = 0; i < pl.Count; ++i)
			{
                if (testManager.SettingHolderObj.CurrentProtocol != null)
                {
                    if (pl[i].GUID == testManager.SettingHolderObj.CurrentProtocol.GUID)
                        selectedIndex = i;
                }
                this.comboBoxProtocols.Items.Add(pl[i].Name);
			}
			
			// protocolChanging is raised only while SelectedIndex is set, so the change handler
			// can tell when to skip loading. It is lowered straight afterwards.
			this.protocolChanging = noload;
			this.comboBoxProtocols.SelectedIndex = selectedIndex;
			this.protocolChanging = false;
		}

        /// <summary>
        /// After the norm data dialog returns OK, stores the GUID of the norm data set returned by
        /// GetNormData(""), or an empty string when there is none, as the selected set.
        /// </summary>
        private void normDataSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ZALNERO.TEOAE.TESettingsUI.NormDataSetupDialog normDataDialog = new ZALNERO.TEOAE.TESettingsUI.NormDataSetupDialog();
            if (normDataDialog.ShowDialog() == DialogResult.OK)
            {
                string reference = "";
                TENormDataCollection tn = (TENormDataCollection)testManager.GetNormData("");
                if (tn != null)
                    reference = tn.Guid;
                Properties.Settings.Default.SelectedNormDataSetGuid = reference;
                Properties.Settings.Default.Save();
                Properties.Settings.Default.Reload();
            }

            // The echo view and the protocol combo are refreshed whether or not the dialog
            // returned OK.
            this.echoView1.SetNormData(testManager.GetNormData(""));
            
            ReloadProtocolCombo();
        }


        #region IModule Members

        public ModuleId ModuleId
        {
            get { return ModuleId.TEOAE; }
        }

        public string ModuleName
        {
            get { return Properties.Resources.Str_TEOAE; }
        }

        #endregion

        #region IModuleInterface Members

        /// <summary>
        /// Only IModuleCombined is supported, returned as this control; any other type gives null.
        /// </summary>
        public T GetInterface<T>() where T : class
        {
            Type iType = typeof(T);

            if (iType == typeof(IModuleCombined))
            {
                return this as T;
            }
            return null;
        }

        public object MainUi
        {
            get { return this; }
        }

        /// <summary>
        /// Connects the module to the suite, applies language and region, and subscribes to the
        /// suite, password and ear-side events before selecting the default ear.
        /// </summary>
        public void Initialize(ISuite suite)
        {
            suiteControl = suite;
            testManager.SuiteControl = suite;

            this.InitializeLanguage();

            if (applyRegionCode)
                testManager.SettingHolderObj.UpdateRegion(testManager.Region);


            suiteControl.SuiteRequestClosing += new SuiteRequestClosingDelegate(suiteControl_SuiteRequestClosing);
            suiteControl.SuiteLoaded += new SuiteLoadedDelegate(suiteControl_SuiteLoaded);

            // The suite's IPasswordProtection and IEarSettings are used right away, so the suite
            // must provide both.
            this.passwordProtection = suiteControl.GetInterface<IPasswordProtection>();
            this.passwordProtection.PasswordChanged += new PasswordChangedDelegate(passwordProtection_PasswordChanged);
            this.passwordProtection.LockedChanged += new LockedChangedDelegate(passwordProtection_LockedChanged);
            // A non-empty suite password puts the module into protected mode.
            if (suiteControl != null && suiteControl.Password.Length > 0)
                PasswordProtect(true);
            else
                PasswordProtect(false);

            this.earSettings = suiteControl.GetInterface<IEarSettings>();
            this.earSettings.CurrentEarSideChanged += new EarSideChangeDelegate(earSettings_CurrentEarSideChanged);

            SetEarside(earSettings.DefaultEarSide);
        }

        /// <summary>
        /// Only Left or Right is applied, so Both and any other value are ignored. A
        /// TimeoutException from SetEarside is swallowed so the suite's event does not fail.
        /// </summary>
        void earSettings_CurrentEarSideChanged(EarSide newEarSide)
        {
            try
            {
                if (newEarSide == EarSide.Left || newEarSide == EarSide.Right)
                    SetEarside(newEarSide);

            }
            catch (TimeoutException)
            {

            }
        }

        void passwordProtection_LockedChanged(bool locked)
        {
            PasswordProtect(locked);
        }

        void passwordProtection_PasswordChanged(string password)
        {
            if (suiteControl.Password.Length > 0)
                PasswordProtect(true);
            else
                PasswordProtect(false);
        }

        /// <summary>
        /// Runs the settings Upgrade once, copying user settings kept from an earlier install.
        /// Clearing UpgradeRequired and saving stops it from running again.
        /// </summary>
        private static void InitializeSettings()
        {
            if (!Properties.Settings.Default.UpgradeRequired)
                return;

            Properties.Settings.Default.Upgrade();
            Properties.Settings.Default.UpgradeRequired = false;
            Properties.Settings.Default.Save();
            Properties.Settings.Default.Reload();
        }

      
        
        

        /// <summary>
        /// Moves the session-list subscription to the newly loaded client. The old handler is
        /// removed first so updates from only one client are handled; removing a new delegate
        /// instance works because delegates compare by target and method.
        /// </summary>
        void suiteControl_SuiteLoaded(object sender, EventArgs e)
        {
            if (currentClient != null)
            {
                currentClient.SessionListUpdated -= new SessionListUpdatedDelegate(currentClient_SessionListUpdated);  
            }

            currentClient = suiteControl.Database.CurrentClient;
            currentClient.SessionListUpdated += new SessionListUpdatedDelegate(currentClient_SessionListUpdated);

            ReadClientInfo();

            // Called directly so the lists are filled now instead of waiting for the first update
            // event.
            this.currentClient_SessionListUpdated();

            if (suiteControl.Database.CurrentClient.CurrentSession == null)
            {
                this.sessionListControl1.SelectedIndex = 0;
            }
            updateAfterSaveOrStartup = false;
        }

        /// <summary>
        /// A client younger than 120 days uses the Newborn category; otherwise Male or Female
        /// follows the gender, and any other gender leaves the category unchanged. Example: a birth
        /// date 100 days ago gives Newborn.
        /// </summary>
        private void ReadClientInfo()
        {
            if ((DateTime.Now - currentClient.BirthDate).Days < 120)
            {
                TestManager.Instance().SettingHolderObj.GeneralSettings.NormCategory = NormCategory.Newborn;
            }
            else
            {
                if (currentClient.Gender == Gender.Male)
                    TestManager.Instance().SettingHolderObj.GeneralSettings.NormCategory = NormCategory.Male;
                else if (currentClient.Gender == Gender.Female)
                    TestManager.Instance().SettingHolderObj.GeneralSettings.NormCategory = NormCategory.Female;
            }
            echoView1.SetNormCategory(TestManager.Instance().SettingHolderObj.GeneralSettings.NormCategory);

        }

        /// <summary>
        /// Reloads this module's sessions from the database and, when the database's current
        /// session belongs to this module, selects it in historic mode.
        /// </summary>
        void currentClient_SessionListUpdated()
        {
            if (testManager.ModuleActive == false)
            {
                return;
            }

            IEnumerable<ISession> sessions = suiteControl.Database.CurrentClient.GetSessions(ModuleId.TEOAE);

            this.testManager.DataManagerObj.SetSessions(sessions);

            // saving is raised while the session list and selection are rebuilt, so the handlers
            // fired by that rebuild can ignore it. Every exit below clears the flag again.
            saving = true; //general flag for ignoring

            this.UpdateSessionCombo();

            ISession currentSession = suiteControl.Database.CurrentClient.CurrentSession;
            if (currentSession == null) { saving = false; return; }

            if (this.suiteControl != null && this.suiteControl.Database.CurrentClient.CurrentSession != null &&
                this.suiteControl.Database.CurrentClient.CurrentSession.Module == ModuleId.TEOAE)
            {
                testManager.IsHistoric = true;
                iconButtonReport.Enabled = true;

                // i starts counting at 1 because index 0 of the combo is the current session.
                // Example: a match on the second stored session selects index 2.
                int i = 0;
                foreach (TESession session in testManager.DataManagerObj.SessionList)
                {
                    i++;
                    if (session.ISession.CreateDate == suiteControl.Database.CurrentClient.CurrentSession.CreateDate)
                        break;
                }
                this.sessionListControl1.SelectedIndex = i;

            }

            saving = false;
            
        }

        void suiteControl_SuiteRequestClosing()
        {
        }

        /// <summary>
        /// Leaves historic mode, rebuilds the protocol combo with loading allowed, silently selects
        /// the current session, saves settings, then deactivates and closes the manager before
        /// clearing the session data.
        /// </summary>
        public void Close()
        {
            this.comboBoxProtocols.Enabled = true;
            testManager.IsHistoric = false;
            this.ReloadProtocolCombo(false);
            testManager.DataManagerObj.ResetLoadedSession();
            this.sessionListControl1.SilentSetIndex(0);
            //Save settings
            testManager.SettingHolderObj.SaveSettings(null);

            testManager.DeActivate();
            testManager.Close();

            testManager.DataManagerObj.CurrentSession.Clear(EarSide.Both);
 
        }


        public void ClearActualSession()
        {
        }


        public DateTime ActiveSession
        {
            set { }
        }



        /// <summary>
        /// Names of the visible HHU protocols, in the order the settings holder returns them.
        /// </summary>
        public System.Collections.Generic.IList<string> ProtocolList
        {
            get
            {
                List<string> list = new List<string>();

                List<ProtocolSettings> pl = TestManager.Instance().SettingHolderObj.GetVisibleHHUProtocols();

                foreach (ProtocolSettings ps in pl)
                {
                    list.Add(ps.Name);
                }

                return list;
            }
        }

        public IModuleSync ModuleSync
        {
           
            get { return this; }
           
        }

        /// <summary>
        /// Applies a hardware change on the UI thread; calls from other threads are queued with
        /// BeginInvoke and return at once.
        /// </summary>
        public void SetHardware(IGeneralHardware hardware)
        {
            if (this.InvokeRequired)
            {
                MethodInvoker invoker = delegate
                {
                    SetHardware(hardware);
                   
                };

                this.BeginInvoke(invoker);
                return;
            }

            // Without online mode the hardware is stored and the instrument image is cleared; no
            // simulation or connection handling runs.
            if (TEConfig.TEConfig.Configuration.HasOnlineMode == false)
            {
                this.labelInstrumentImage.BackgroundImage = null;
                this.testManager.Hardware = hardware;
            }
            else
            {

                if (hardware == null)
                {
                    this.testManager.Hardware = null;
                    this.labelInstrumentImage.BackgroundImage = TEConfig.TEConfig.Configuration.HardwareImageDisconnected;
                }
                else if (hardware.ConnectionType == ConnectionType.Simulated)
                {
                    this.testManager.Hardware = hardware;
                    this.labelInstrumentImage.BackgroundImage = TEConfig.TEConfig.Configuration.HardwareImageSimulation;
                    // Always true in this branch, since the connection type was just checked.
                    testManager.IsSimulated = (hardware.ConnectionType == ConnectionType.Simulated);
                    testManager.CreatePrintNormDataSettings();

                    // changingToSimuliation stays raised while the save prompt runs and is lowered
                    // in finally.
                    this.changingToSimuliation = true;
                    try
                    {
                        if (this.HasUnsavedData == true)
                        {
                            DialogResult dialogResult =
                                TEMessageBox.Show(this, Properties.Resources.Str_SaveBeforeSimulation, MessageBoxButtons.YesNo, MessageBoxIcon.Information);

                            if (dialogResult == DialogResult.Yes)
                            {
                                this.SaveSession();
                            }
                        }
                    }
                    finally
                    {
                        this.changingToSimuliation = false;
                    }
                }
                else
                {
                    this.labelInstrumentImage.BackgroundImage = TEConfig.TEConfig.Configuration.HardwareImageConnected;

                    // For Eris hardware the current session is cleared and reported as loaded
                    // before the new hardware is stored.
                    if (testManager.HardwareType == Platform.Eris)
                    {
                        testManager.DataManagerObj.CurrentSession.Clear(EarSide.Both);
                        testManager.OnSessionLoaded(true);
                    }

                    testManager.IsSimulated = false;
                    testManager.Hardware = hardware;
                    // The handler removes itself when the connection is lost, so each connection
                    // is reported once.
                    testManager.Hardware.ConnectionLost += new ConnectionLostDelegate(hardware_ConnectionLost);
                }
            }
        }

        /// <summary>
        /// Shows the disconnected image but keeps the hardware reference in testManager.
        /// </summary>
        void hardware_ConnectionLost()
        {
            testManager.Hardware.ConnectionLost -= new ConnectionLostDelegate(hardware_ConnectionLost);
            this.labelInstrumentImage.BackgroundImage = TEConfig.TEConfig.Configuration.HardwareImageDisconnected;
        }

        /// <summary>
        /// Reports the version of the assembly that contains this module.
        /// </summary>
        public string ModuleVersion
        {
            get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        #endregion
    }
}
