/*
 * Implements the suite-facing side of the TE main control: activation and deactivation,
 * unsaved-data and session queries, saving to the database, the online-mode calls that pick
 * protocols and start or stop tests, keyboard shortcuts, password locking of setup menus, report
 * editing, export and printing. Nearly every member delegates to testManager, whose DataManagerObj
 * holds the current buffer session and, when IsHistoric is set, a loaded session that takes its
 * place. Activate prepares the screen each time the module is shown, and its first run also fills
 * the protocol combo and layout, guarded by initiated. PrepareSyncData stores the buffer before
 * clearing it, and SaveToDatabase(IClient, DateTime) restores it after the synced data has been
 * saved.
 */
#define CALIB_NEW

namespace ZALNERO.TEOAE.TEMainUI
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using ZenveNo.DatabaseInterface;
    using ZenveNo.FileLocation;
    using ZenveNo.GeneralHardware;
    using ZenveNo.GeneralHardware.DeviceSync;
    using ZenveNo.GeneralSuiteAndModuleInterface;
    using ZenveNo.Logic;
    using ZenveNo.Logic.Tools.IO;
    using ZenveNo.ModuleControlInterface;
    using ZenveNo.PrintWizard;
    using ZenveNo.PrintWizard.GeneralPrintElements.Data;
    using ZenveNo.Report;
    using ZenveNo.ReportWPF;
    using ZenveNo.UI;

    using ZALNERO.TEOAE.TECommon;
    using ZALNERO.TEOAE.TELogic;
    using ZALNERO.TEOAE.TETestData;
    using ZALNERO.TEOAE.UI.TETestUI;
    using ZALNERO.TEOAE.UI.TEUserGuide;

    using ZALNERO.Titan.CommonTools;
    using ZALNERO.Titan.SuiteControls;
    using System.Reflection;
    using ZALNERO.TEOAE.TESettingsUI;

    using ISession = ZenveNo.DatabaseInterface.ISession;

    #endregion

    /// <summary>
    /// This is the main class for the TE module.
    /// It implements the modules interface, and thus it is loaded by the suite.
    /// </summary>
    public partial class TEMainUI : GradientUserControl, IModule, IModuleSync, IModuleCombined
    {
        #region Methods

        #region Public members

        /// <summary>
        /// Called by the suite each time the module is shown. When called from another thread it is
        /// queued on the UI thread with BeginInvoke and returns at once, so the caller does not
        /// wait for activation to finish.
        /// </summary>
        public void Activate()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(Activate));
                return;
            }
            // The session list is emptied on every activation and refilled later by
            // currentClient_SessionListUpdated.
            testManager.DataManagerObj.SessionList.Clear();
            // One-time setup: initiated becomes true at the end of this block, so protocol combo
            // filling and layout run on the first activation only.
            if (!initiated)
            {
                // Check whether the defaults for SIII are present  - if not then create them
                if (!ConfigurationFileReader.DoesConfigFileContainValidSIIISection())
                {
                    ConfigurationFileManager.UpdateConfigurationSection(ConfigurationSectionName.SIIISetup);
                }
                sessionListControl1.ExpandedHeight = testManager.SettingHolderObj.GeneralSettings.SidePanelExpandPosition;
                sessionListControl1.Expand(
                    testManager.SettingHolderObj.GeneralSettings.SidePanelPosition > 0,
                    SessionListExpandSpace,
                    true,
                    true);
                UpdateProbeStatus(StatusLED.StatusColors.Blue, String.Empty);
                comboBoxProtocols.Items.Clear();
                List<ProtocolSettings> protocolList = testManager.SettingHolderObj.GetVisibleProtocols();
                ReloadProtocolCombo(true);
                // Selects the visible protocol whose GUID equals the last loaded one, using index
                // i of protocolList as the combo index, so ReloadProtocolCombo must have added the
                // same protocols in the same order. With several matches the last one stays
                // selected.
                for (int i = 0; i < protocolList.Count; i++)
                {
                    if (testManager.SettingHolderObj.GeneralSettings.LastLoadedProtocolGUID ==
                        protocolList[i].GUID)
                    {
                        comboBoxProtocols.SelectedIndex = i;
                        LastSelectedProtocol = i;
                    }
                }

                // When no protocol matched and lastSelectedProtocol is still -1, the first combo
                // entry is selected; an empty combo keeps no selection.
                if (lastSelectedProtocol == -1 && comboBoxProtocols.Items.Count > 0)
                {
                    comboBoxProtocols.SelectedIndex = 0;
                }
                SetEarside(testManager.EarSide);
                SetTableLayout();
                echoView1.UpdateTest();
                echoView1.UpdateBarView();

                initiated = true;
            }
            // A current session of this module on the client switches the manager to historic
            // mode, so HasUnsavedData, Sessions, reports and export work on LoadedSession; nothing
            // here sets it back to false.
            if (suiteControl.Database.CurrentClient.CurrentSession != null
                && suiteControl.Database.CurrentClient.CurrentSession.Module
                == ModuleId.TEOAE)
            {
                testManager.IsHistoric = true;
            }
            //demo check
            if (TEConfig.TEConfig.Configuration.IsDemo)
            {
                // In demo configurations the dialog appears only when the suite reports that the
                // client count is not acceptable.
                if (!suiteControl.ClientCountOk())
                {
                    FormDemoDialog.ShowDialog(this, true);
                }
            }
            testManager.Activate();
            // Paired with the unsubscription in RequestDeactivate; each Activate must be followed
            // by a successful RequestDeactivate before the next one, or the handler is attached
            // twice and runs twice per push.
            testManager.onShoulderBoxButtonPush += testManager_onShoulderBoxButtonPush;

            if (testManager.SettingHolderObj.UserGuideData.showGuidance)
            {
                // BackgroundWorker throws InvalidOperationException on RunWorkerAsync while it is
                // still busy, so guidance started by a previous activation must have finished.
                guidanceBackgroundWorker.RunWorkerAsync();
            }

            // The cast drops any fraction; for example a floating neutral pressure of -3.9 daPa is
            // shown as -3 in the peak button label.
            int neutralPressure = (int)testManager.NeutralPressure;
            leakMeter1.Value = 0;
            radioButtonPeakPressure.Text = Properties.Resources.Str_Peak + " (" + neutralPressure + " "
                                           + Properties.Resources.String_daPa + ")";

            // Any overlay chosen in a previous activation is dropped, so Sessions returns only the
            // current session until a new overlay is set.
            overlaySession = null;

            UpdateProtocolCombo(true);
            currentClient_SessionListUpdated();
            // The protocol was loaded before the session list was filled; Start follows the list.
            UpdateStartButton();

            // Runs after the one-time SetEarside(testManager.EarSide), so on every activation the
            // configured default ear side is what remains selected.
            SetEarside(earSettings.DefaultEarSide);

            ShallRunCavityCheck();
            // hasBeenTestedOnce stays true from here until RequestDeactivate succeeds.
            hasBeenTestedOnce = true;

            // Print-to-file settings are copied from the suite on each activation, so changes made
            // in the suite while the module was hidden take effect here; the print button icon
            // follows the Enabled flag.
            printToFileSettings.Path = suiteControl.PrintFilePath;
            printToFileSettings.Enabled = suiteControl.PrintToFileEnable;
            printToFileSettings.OpenAfterCreation = suiteControl.PrintToFileOpenAfterCreation;

            if (printToFileSettings.Enabled)
            {
                iconButtonPrint.Image = printToFileSettings.PrintIcon;
            }
            else
            {
                iconButtonPrint.Image = Properties.Resources.Print_24x24;
            }
            probeView1.Activate(1);
            LoadSuiteConfig();
            // Runs after the layout set up above, so on every activation the expanded height ends
            // up at SidePanelPosition, replacing the SidePanelExpandPosition value set on the
            // first activation.
            sessionListControl1.ExpandedHeight = testManager.SettingHolderObj.GeneralSettings.SidePanelPosition;
        }

        /// <summary>
        /// Shows or hides controls from two configuration flags: HasOnlineMode governs the test,
        /// guidance and general setup controls, HasProtocolAccess the protocol group and protocol
        /// menus.
        /// </summary>
        private void LoadSuiteConfig()
        {
            startButton1.Visible = TEConfig.TEConfig.Configuration.HasOnlineMode;
            pauseButton1.Visible = TEConfig.TEConfig.Configuration.HasOnlineMode;
            iconButtonGuide.Visible = TEConfig.TEConfig.Configuration.HasOnlineMode;
            userGuideSetupToolStripMenuItem.Visible = TEConfig.TEConfig.Configuration.HasOnlineMode;
            menuGroupBox3.Visible = TEConfig.TEConfig.Configuration.HasOnlineMode;
            progressIndicatorTest.Visible = TEConfig.TEConfig.Configuration.HasOnlineMode;
            menuGroupBox4.Visible = TEConfig.TEConfig.Configuration.HasOnlineMode;
            menuGroupBox7.Visible = TEConfig.TEConfig.Configuration.HasOnlineMode;
            labelInstrumentImage.Visible = TEConfig.TEConfig.Configuration.HasOnlineMode;
            generalSetupToolStripMenuItem.Visible = TEConfig.TEConfig.Configuration.HasOnlineMode;
            templateSetupToolStripMenuItem.Visible = TEConfig.TEConfig.Configuration.HasOnlineMode;
            menuGroupBox1.Visible = TEConfig.TEConfig.Configuration.HasProtocolAccess;
            protocolSetupToolStripMenuItem.Visible = TEConfig.TEConfig.Configuration.HasProtocolAccess;
            temporarySetupToolStripMenuItem.Visible = TEConfig.TEConfig.Configuration.HasProtocolAccess;
            showHideProtocolsToolStripMenuItem.Visible = TEConfig.TEConfig.Configuration.HasProtocolAccess;

            // Without protocol access the session list moves up into the hidden protocol group's
            // place. Example: a list at Y 40 with height 200 puts menuGroupBox5 at Y 245 and the
            // drag base at Y 231, 9 pixels above the list's bottom edge.
            if (!TEConfig.TEConfig.Configuration.HasProtocolAccess)
            {
                sessionListControl1.Location = menuGroupBox1.Location;
                menuGroupBox5.Location = new System.Drawing.Point(0, sessionListControl1.Location.Y + sessionListControl1.Height + 5);
                sessionlistDragYPosBase = sessionListControl1.Location.Y + sessionListControl1.Height - 9;
            }
        }

        private bool ShallRunCavityCheck()
        {        
            return false;
        }

        /// <summary>
        /// Returns false and keeps focus while a test is running, so the suite stays on this
        /// module; otherwise it deactivates the manager, detaches the shoulder box handler and
        /// allows the switch.
        /// </summary>
        public bool RequestDeactivate()
        {
            if (testManager.TestStatus == TestStatus.Running)
            {
                Focus();
                return false;
            }
            hasBeenTestedOnce = false;
            testManager.DeActivate();
            testManager.onShoulderBoxButtonPush -= testManager_onShoulderBoxButtonPush;
            return true;
        }

        /// <summary>
        /// Checked in this order: during a switch to simulation HasDataNoSimulationCheck on both
        /// ears decides, in historic mode the loaded session is checked, otherwise the buffer
        /// session on both ears.
        /// </summary>
        public bool HasUnsavedData
        {
            get
            {
                if (changingToSimuliation)
                {
                    return testManager.DataManagerObj.CurrentSession.HasDataNoSimulationCheck(EarSide.Both);
                }
                if (testManager.IsHistoric)
                {
                    return testManager.DataManagerObj.CurrentSessionHasDataInHistoric();
                }
                return testManager.DataManagerObj.CurrentSession.HasData(EarSide.Both);
            }
        }

        /// <summary>
        /// Returns the session to print or export: LoadedSession's in historic mode, otherwise the
        /// buffer's. If that has no database session yet, reading this property creates one named
        /// after the filtered protocol name (empty when there is no protocol) and saves the buffer
        /// into it, so the getter writes to the database. An overlay session, when set, comes
        /// second.
        /// </summary>
        public IList<ISession> Sessions
        {
            get
            {
                ISession currentSession = testManager.DataManagerObj.CurrentSession.ISession;
                if (testManager.IsHistoric)
                {
                    currentSession = testManager.DataManagerObj.LoadedSession.ISession;
                }
                if (currentSession == null)
                {
                    // Buffer has not been saved, so manually creating a session from it
                    IExportHelpers exports = suiteControl.Database.GetInterface<IExportHelpers>();
                    string name = String.Empty;
                    if (testManager.DataManagerObj.CurrentSession.ProtocolSettings != null)
                    {
                        name = TEStatics.FilterProtocolname(testManager.DataManagerObj.CurrentSession.ProtocolSettings.Name);
                    }
                    currentSession = exports.NewSession(name, ModuleId.TEOAE);
                    testManager.SaveCurrentSession(currentSession, false);
                }
                if (overlaySession != null)
                {
                    return new List<ISession>{
                        currentSession,
                        overlaySession.ISession,
                    };
                }
                return new List<ISession>{currentSession};
            }
        }

        public void StartProtocol(Side side, string protocolName)
        {
            TEMessageBox.Show(this, "StartProtocol::Not implemented", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void SetRegionCode(RegionCode regionCode)
        {
            testManager.Region = regionCode;
        }

        public void GetProtocolSetup(string protocolName, IProtocol protocol)
        {
            testManager.GetProtocolSetup(protocolName, protocol);
        }

        /// <summary>
        /// Sessions of other modules are ignored, while a null session still goes through. The
        /// buffer is stored before clearing so that SaveToDatabase(IClient, DateTime) can bring it
        /// back with RestoreCurrentSession after the synced data is saved.
        /// </summary>
        public void PrepareSyncData(ZenveNo.GeneralHardware.DeviceSync.ISession session)
        {
            if (session != null && session.ModuleId != ModuleId.TEOAE)
            {
                return;
            }
            testManager.DataManagerObj.StoreCurrentSession(true);
            testManager.DataManagerObj.CurrentSession.Clear(EarSide.Both);
            testManager.PrepareSyncData(session);
        }

        public Side CurrentSide
        {
            set
            {
                // Write-only: the suite's Side is converted to the module's EarSide and passed on
                // to the sync preparation.
                EarSide side = testManager.ConvertSuiteEarSideToTEEarSide(value);
                testManager.PrepareSyncDataChangeSide(side);
            }
        }

        /// <summary>
        /// Called when starting an online session
        /// </summary>
        /// <param name="session">A session of module type Data</param>
        public void PrepareOnlineSession(ZenveNo.GeneralHardware.DeviceSync.ISession session)
        {
        }

        #endregion

        #region Save

        /// <summary>
        /// Saves the buffer or the edited historic session and resets the screen for a new test.
        /// Nothing happens on the offline platform unless switching to simulation, or when there is
        /// no data to save.
        /// </summary>
        private void SaveSession()
        {
            if (testManager.HardwareType == Platform.Offline && !changingToSimuliation)
            {
                return;
            }

            if (testManager.IsHistoric)
            {
                if (!testManager.DataManagerObj.CurrentSessionHasDataInHistoric())
                {
                    return;
                }
            }
            else if (!testManager.DataManagerObj.CurrentSession.HasDataNoSimulationCheck(EarSide.Both))
            {
                return;
            }
            // saving is cleared in finally even if SaveCurrentSession throws or returns false.
            // Returning from inside try skips the reset of updateAfterSaveOrStartup after the
            // block; SaveToDatabase() resets that flag itself.
            saving = true;
            try
            {
                updateAfterSaveOrStartup = true;
                if (!testManager.SaveCurrentSession())
                {
                    return;
                }
                Clear();
                UpdateProtocolCombo(true);
                // After a successful save the session list jumps to its first entry and Save is
                // disabled.
                sessionListControl1.SelectedIndex = 0;
                UpdatePressureButtonsEnable(true);
                iconButtonSave.Enabled = false;
            }
            finally
            {
                saving = false;
            }
            updateAfterSaveOrStartup = false;
        }

        public void SaveToDatabase()
        {
            updateAfterSaveOrStartup = true;
            SaveSession();
            updateAfterSaveOrStartup = false;
        }

        #endregion

        #region ON-LINE MODE: IModuleSync members

        /// <summary>
        /// Online sync entry point: stores the synced test data as a new session of the given
        /// client, dated createDate and named with the session prefix plus the current protocol
        /// name, then brings back the buffer stored by PrepareSyncData.
        /// </summary>
        public void SaveToDatabase(IClient client, DateTime createDate)
        {
            // the session has data
            if (!(testManager.DataManagerObj.CurrentSession.HasData(EarSide.Both)))
            {
                return;
            }

            ISession currentSession = client.NewSession(TEConstants.sessionPreName + testManager.SettingHolderObj.CurrentProtocol.Name, ModuleId.TEOAE, createDate);
            testManager.SaveCurrentSession(currentSession, true);

            testManager.DataManagerObj.CurrentSession.Clear(EarSide.Both);
            Clear();
            UpdateSessionCombo();
            iconButtonSave.Enabled = true;

            // The GUID returned with the restored buffer is matched against the protocol list, and
            // loading the matching protocol puts the combo back on it; an unknown GUID leaves the
            // protocol unchanged.
            string guid = testManager.DataManagerObj.RestoreCurrentSession(true);

            //update combobox (protocol) to display original protocol
            foreach (ProtocolSettings protocolSetting in testManager.SettingHolderObj.ProtocolList)
            {
                if (protocolSetting.GUID == guid)
                {
                    testManager.SettingHolderObj.LoadProtocol(protocolSetting);
                    break;
                }
            }
        }

        #endregion

        #region ON-LINE MODE: IModuleCombined members

        /// <summary>
        /// Yields the GUIDs of the visible protocols only. Because this is an iterator, the list is
        /// read when the caller enumerates, and a GUID string that does not parse makes new Guid
        /// throw FormatException at that point.
        /// </summary>
        IEnumerable<Guid> IModuleCombined.ProtocolList
        {
            get
            {
                foreach (ProtocolSettings protocol in testManager.SettingHolderObj.GetVisibleProtocols())
                {
                    yield return new Guid(protocol.GUID);
                }
                yield break;
            }
        }

        /// <summary>
        /// Compares against Guid.ToString(), which gives lowercase hyphenated text, so stored GUID
        /// strings must have that exact form to match. The loop does not stop early, so with
        /// duplicate GUIDs the last match wins; an unknown GUID throws ArgumentException.
        /// </summary>
        public string GetProtocolName(Guid guid)
        {
            List<ProtocolSettings> protocollist = testManager.SettingHolderObj.ProtocolList;
            ProtocolSettings requestedSetting = null;
            foreach (ProtocolSettings protocolSetting in protocollist)
            {
                if (protocolSetting.GUID == guid.ToString())
                {
                    requestedSetting = protocolSetting;
                }
            }
            if (requestedSetting == null)
            {
                throw new ArgumentException(guid + " not found");
            }
            return requestedSetting.Name;
        }

        /// <summary>
        /// Same lookup as GetProtocolName, but as an iterator: the ArgumentException for an unknown
        /// GUID is raised when enumeration starts, not when the method is called. Names come from
        /// the protocol's switchable tests in list order.
        /// </summary>
        public IEnumerable<string> GetTestList(Guid guid)
        {
            ProtocolSettings requestedSetting = null;
            foreach (ProtocolSettings protocolSetting in testManager.SettingHolderObj.ProtocolList)
            {
                if (protocolSetting.GUID == guid.ToString())
                {
                    requestedSetting = protocolSetting;
                }
            }
            if (requestedSetting == null)
            {
                throw new ArgumentException(guid + " not found");
            }
            SwitchableTestList testList = new SwitchableTestList();
            testManager.GetSwitchableTests(requestedSetting, testList);
            foreach (SwitchableTest test in testList)
            {
                yield return test.TestName;
            }
        }

        /// <summary>
        /// Selects the protocol by finding its settings object among the combo items; if it is not
        /// there, IndexOf gives -1 and the combo ends with no selection. The ear side then comes
        /// from the test manager before the start button handler runs.
        /// </summary>
        public void StartTest(Side side, Guid protocolGuid, int testIndex)
        {
            // Select the right protocol
            foreach (ProtocolSettings protocolSetting in testManager.SettingHolderObj.ProtocolList)
            {
                if (protocolGuid.ToString() == protocolSetting.GUID)
                {
                    int protocolIndex = comboBoxProtocols.Items.IndexOf(protocolSetting);
                    comboBoxProtocols.SelectedIndex = protocolIndex;
                    break;
                }
            }

            // The side could be set in a disabled Test (BV)
            earSettings.CurrentEarSide = testManager.EarSide;

            // Start the test
            startButton1_Click(this, null);
        }

        /// <summary>
        /// Uses the same start button handler as StartTest, passing null event arguments in both.
        /// </summary>
        public void StopTest()
        {
            startButton1_Click(this, null);
        }

        /// <summary>
        /// An empty test list gives false without indexing; otherwise testIndex must be a valid
        /// index into Tests, and only data on the ear side currently selected in earSettings
        /// counts.
        /// </summary>
        public bool HasData(int testIndex)
        {
            if (testManager.DataManagerObj.CurrentSession.Tests.Count > 0 &&
                testManager.DataManagerObj.CurrentSession.Tests[testIndex].HasData(earSettings.CurrentEarSide))
            {
                return true;
            }
            return false;
        }

        #endregion

        #region Mouse

        private void progressIndicatorTest_MouseClick(object sender, MouseEventArgs e)
        {
            // Each click flips timerClick.
            timerClick = !timerClick;
        }

        private void progressIndicatorTest_MouseLeave(object sender, EventArgs e)
        {
            progressIndicatorTest.Cursor = Cursors.Arrow;
        }

        private void progressIndicatorTest_MouseEnter(object sender, EventArgs e)
        {
            // The hand cursor is shown only while a test is running or paused; MouseLeave restores
            // the arrow.
            if (testManager.TestStatus == TestStatus.Running || testManager.TestStatus == TestStatus.Paused)
            {
                progressIndicatorTest.Cursor = Cursors.Hand;
            }
        }

        #endregion

        #region Keyboard handling

        // ReSharper disable once RedundantOverridenMember
        protected override bool ProcessKeyPreview(ref Message m)
        {
            // When this thread runs no Windows Forms message loop, the message is passed to
            // PreProcessMessage here before the shortcut check.
            if (!Application.MessageLoop)
            {
                PreProcessMessage(ref m);
            }
            if (KeyHandle(ref m, Keys.None))
            {
                return true;
            }
            return base.ProcessKeyPreview(ref m);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only messages with one of these two codes are handled. keyData carries modifiers, so
            // Ctrl+S arrives as Keys.S | Keys.Control and matches that case in KeyHandle.
            if (msg.Msg == 0x0100 || msg.Msg == 0x0104)
            {
                // Tab is consumed, so Tab never moves focus between controls inside this module.
                if (keyData == Keys.Tab)
                {
                    return true;
                }
                if (KeyHandle(ref msg, keyData))
                {
                    return true;
                }
                return base.ProcessCmdKey(ref msg, keyData);
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Maps keys to actions and returns true when the key is consumed. While a test runs only
        /// Space is handled, so it can still reach the start button; with no testManager nothing is
        /// handled.
        /// </summary>
        private bool KeyHandle(ref Message msg, Keys keyData)
        {
            if (testManager == null || (testManager.TestStatus == TestStatus.Running && keyData != Keys.Space))
            {
                return false;
            }

            switch (keyData)
            {
                case Keys.Space:
                    // Space is consumed even when the start button is disabled, so it never
                    // reaches the focused control.
                    if (startButton1.Enabled)
                    {
                        startButton1_Click(null, null);
                    }

                    return true;
                case Keys.L:
                    earSettings.CurrentEarSide = EarSide.Left;
                    return true;
                case Keys.R:
                    earSettings.CurrentEarSide = EarSide.Right;
                    return true;
                case Keys.A:
                    if (testManager.IsHistoric)
                    {
                        return false;
                    }
                    // A flips one shared state and applies it to every enabled test button: a
                    // press checks them when toggleTestsChecked was false, the next unchecks them.
                    // Disabled buttons keep their state, and historic mode leaves the key
                    // unhandled.
                    toggleTestsChecked = !toggleTestsChecked;
                    foreach (Control control in scrollPanelTests.Controls)
                    {
                        if (control is TestButton)
                        {
                            TestButton testbutton = control as TestButton;
                            if (testbutton.Enabled)
                            {
                                testbutton.Checked = toggleTestsChecked;
                            }
                        }
                    }
                    return true;
                case Keys.T:
                    iconButtonTempSetup_Click(null, null);
                    return true;
                case Keys.S | Keys.Control:
                    SaveSession();
                    return true;
                case Keys.P | Keys.Control:
                    Print(PrintMode.SilentPrint);
                    return true;
                case Keys.N | Keys.Control:
                    Clear();
                    foreach (Control control in scrollPanelTests.Controls)
                    {
                        if (control is TestButton)
                        {
                            TestButton button = (TestButton)control;
                            button.HasDataChecked = false;
                        }
                    }
                    // Going through -1 makes the change to 0 a real change even when the first
                    // entry was already selected.
                    sessionListControl1.SelectedIndex = -1;
                    sessionListControl1.SelectedIndex = 0;
                    iconButtonSave.Enabled = false;
                    return true;
                case Keys.PageUp:
                    if (sessionListControl1.SelectedIndex > 0)
                    {
                        sessionListControl1.SelectedIndex--;
                    }
                    return true;
                case Keys.PageDown:
                    // PageUp and PageDown move one entry and stop at the ends; GetItemCount() - 1
                    // is the last valid index.
                    if (sessionListControl1.SelectedIndex < sessionListControl1.GetItemCount() - 1)
                    {
                        sessionListControl1.SelectedIndex++;
                    }
                    return true;
                case Keys.Down:
                    // Down passes the control that follows the current test's button, in the
                    // panel's collection order, to the test-button handler. If the current button
                    // is last or not found, false lets normal key processing go on. Each
                    // TestButton's Tag must hold a boxed int, or the cast throws.
                    bool foundCurrent = false;
                    foreach (Control control in scrollPanelTests.Controls)
                    {
                        if (foundCurrent)
                        {
                            OnTestButtonClick(control, null);
                            return true;
                        }
                        if (control is TestButton)
                        {
                            int controlIndex = (int)((TestButton)control).Tag;
                            if (controlIndex == testManager.CurrentTestIndex)
                            {
                                foundCurrent = true;
                            }
                        }
                    }
                    return false;
                case Keys.S:
                // These keys are left to normal processing even when no test runs.
                case Keys.O | Keys.Control:
                case Keys.Right:
                case Keys.Left:
                    return false;
                case Keys.Up:
                    // Up remembers the last TestButton seen and selects it when the current test's
                    // button is reached; when the current button is first, prevButton is still
                    // null and false is returned.
                    TestButton prevButton = null;
                    foreach (Control control in scrollPanelTests.Controls)
                    {
                        if (control is TestButton)
                        {
                            int controlIndex = (int)((TestButton)control).Tag;
                            if (controlIndex == testManager.CurrentTestIndex && prevButton != null)
                            {
                                OnTestButtonClick(prevButton, null);
                                return true;
                            }
                            prevButton = (TestButton)control;
                        }
                    }
                    return false;
                case Keys.Home:
                    sessionListControl1.SelectedIndex = 0;
                    return true;
                case Keys.End:
                    // End selects the last entry; with an empty list this sets -1.
                    sessionListControl1.SelectedIndex = sessionListControl1.GetItemCount() - 1;
                    return true;
                default:
                    return false;
            }
        }

        #endregion
        
        
        /// <summary>
        /// Every setup menu item is enabled first. Only when the suite has a non-empty password
        /// does active decide: true locks the setup items and enables Unlock, false does the
        /// opposite. Without a suite or password everything is enabled and Unlock stays disabled,
        /// whatever active is.
        /// </summary>
        private void PasswordProtect(bool active)
        {
	        unlockProtectionToolStripMenuItem.Enabled = false; 
	        protocolSetupToolStripMenuItem.Enabled = true;
             generalSetupToolStripMenuItem.Enabled = true;
             showHideProtocolsToolStripMenuItem.Enabled = true;
             userGuideSetupToolStripMenuItem.Enabled = true;
             templateSetupToolStripMenuItem.Enabled = true;
            if (suiteControl != null && suiteControl.Password.Length > 0)
            {
                unlockProtectionToolStripMenuItem.Enabled = active; 
                  protocolSetupToolStripMenuItem.Enabled = !active;
                generalSetupToolStripMenuItem.Enabled = !active;
                showHideProtocolsToolStripMenuItem.Enabled = !active;
                userGuideSetupToolStripMenuItem.Enabled = !active;
                templateSetupToolStripMenuItem.Enabled = !active;
            }
            
        }

        #region Password Control

        private void changePasswordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            passwordProtection.ShowPasswordDialog();
        }

        private void unlockProtectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            passwordProtection.ShowUnlockDialog();
        }

        #endregion

        #region Pets

        private void userGuideSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog receives the test manager's UserGuideData, whose showGuidance setting
            // Activate reads to decide whether guidance starts.
            UserGuideSetup userGuideSetup = new UserGuideSetup(testManager.SettingHolderObj.UserGuideData);
            userGuideSetup.ShowDialog(this);
        }

        #endregion



        #region Report and export

        /// <summary>
        /// called when 'created report' is pressed in the upper right corner
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void iconButtonReport_Click(object sender, EventArgs e)
        {
            // A null e, from a programmatic call, passes; a mouse click with any button other than
            // the left one is ignored.
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }
            // The report comes from the loaded session in historic mode, else from the buffer; a
            // missing report becomes empty so the HTML check below cannot fail on null.
            String oldReport = testManager.DataManagerObj.CurrentSession.Report;
            if (testManager.IsHistoric)
            {
                oldReport = testManager.DataManagerObj.LoadedSession.Report;
            }
            if (oldReport == null)
            {
                oldReport = String.Empty;
            }

            bool isReadOnlyReport = IsReadOnlyReport();

            string newReport;
            // HTML content is recognised when "<html" occurs anywhere in the report, including
            // position 0. Any other report goes to the WPF template editor.
            if (oldReport.ToLower().IndexOf("<html", 0) >= 0)
            {
                // Creation of a Smart-Report (Smart-Reports are HTML based)
                using (EditorForm reportEditor = new EditorForm(null, oldReport, isReadOnlyReport, isReadOnlyReport))
                {
                    // Shows the Editor form
                    reportEditor.ShowDialog();

                    newReport = reportEditor.Report;
                }
            }
            else
            {
                // Non-HTML reports open in the WPF editor built on the settings' template document
                // element; the result of IsReadOnlyReport is passed to both editors.
                ReportEditorWPF reportEditor = new ReportEditorWPF(testManager.SettingHolderObj.TemplateDocument.DocumentElement,
                    oldReport, isReadOnlyReport );
                reportEditor.ShowDialog();
                newReport = reportEditor.GetReport();
            }

            if (testManager.IsHistoric)
            {
                TESession tesession = testManager.DataManagerObj.LoadedSession;
                if (!tesession.SetReport(newReport))
                {
                    // Session can only be stored on the current platform
                    // Slow and ugly hack, time is critical

                    string platform = tesession.ISession.Platform;
                    string firmware = tesession.ISession.FirmwareVersion;
                    // The suite database's Platform and PlatformVersion are kept here so they can
                    // be put back once UpdateHistoricSession has run under the session's own
                    // values.
                    string oldPlatform = suiteControl.Database.Platform;
                    string oldFirmware = suiteControl.Database.PlatformVersion;
                    suiteControl.Database.Platform = platform;
                    suiteControl.Database.PlatformVersion = firmware;
                    testManager.DataManagerObj.UpdateHistoricSession(tesession.ISession);
                    suiteControl.Database.Platform = oldPlatform;
                    suiteControl.Database.PlatformVersion = oldFirmware;
                }
            }
            else
            {
                testManager.DataManagerObj.CurrentSession.SetReport(newReport);
            }
            // The template is saved after every report edit, whether or not the text changed, to
            // the module data path plus the report template file name.
            testManager.SettingHolderObj.Savetemplate(TEConstants.ModuleDataPath + TEConstants.ReportTemplate);
            iconButtonReport.Enabled = true;
        }

        /// <summary>
        /// Exports one session: a new session object named after the buffer's filtered protocol
        /// name receives the buffer or, in historic mode, the loaded session, and its exported
        /// stream is written to the chosen file.
        /// </summary>
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog s = new SaveFileDialog();
            s.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
            s.DefaultExt = "xml";
            s.Title = Properties.Resources.String_ExportCurrentSession;
            s.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            s.OverwritePrompt = true;
            s.RestoreDirectory = true;
            s.CheckPathExists = true;
            s.CheckFileExists = false;

            if (s.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            try
            {
                IExportHelpers exports = suiteControl.Database.GetInterface<IExportHelpers>();
                // The name always comes from the buffer's protocol, even in historic mode; a null
                // protocol or any other failure in this block is caught and reported with the
                // export error message.
                ISession fakesession = exports.NewSession(TEStatics.FilterProtocolname(testManager.DataManagerObj.CurrentSession.ProtocolSettings.Name), ModuleId.TEOAE);
                TESession tesession = testManager.DataManagerObj.CurrentSession;
                if (testManager.IsHistoric)
                {
                    tesession = testManager.DataManagerObj.LoadedSession;
                }
                testManager.DataManagerObj.SaveSession(
                    fakesession,
                    tesession,
                    true);
                Stream st = exports.ExportCurrentSession(fakesession);
                using (FileStream outfile = new FileStream(s.FileName, FileMode.Create))
                {
                    // The export stream is rewound before copying so everything written to it is
                    // copied; FileMode.Create overwrites an existing file, which the dialog has
                    // already confirmed.
                    st.Position = 0;
                    StreamTools.Copy(st, outfile);
                    outfile.Close();
                }
            }
            catch
            {
                TEMessageBox.Show(this, Properties.Resources.String_ErrorExporting, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        #endregion

        #region Print

        private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Print(PrintMode.PrintPreview);
        }

        private void printTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Print(PrintMode.PrintLayout);
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Print(PrintMode.Printer);
        }

        /// <summary>
        /// Nothing prints without a suite. The Sessions lists of all modules are collected for the
        /// print wizard, including this module's own getter, which can create and save a database
        /// session for an unsaved buffer.
        /// </summary>
        private void Print(PrintMode mode)
        {
            if (suiteControl != null)
            {
                InitializeNormData();
                //PRINT WIZARD
                IPrintWizard prnw = suiteControl.GetInterface<IPrintWizard>();
                List<ISession> sessions = new List<ISession>();
                foreach (IModule module in suiteControl.Modules)
                {
                    if (module.Sessions != null)
                    {
                        sessions.AddRange(module.Sessions);
                    }
                }
                prnw.CurrentSessionsList = SessionConverter.ToStringArray(sessions);
                // The print template comes from the loaded session's protocol in historic mode,
                // else from the buffer's; with no protocol TemplateId is left as it was.
                if (testManager.IsHistoric && testManager.DataManagerObj.LoadedSession != null && 
                    testManager.DataManagerObj.LoadedSession.ProtocolSettings != null)
                {
                    prnw.TemplateId = testManager.DataManagerObj.LoadedSession.ProtocolSettings.printTemplateID;
                }
                else if (!testManager.IsHistoric && testManager.DataManagerObj.CurrentSession != null
                    && testManager.DataManagerObj.CurrentSession.ProtocolSettings != null)
                {
                    prnw.TemplateId = testManager.DataManagerObj.CurrentSession.ProtocolSettings.printTemplateID;
                }
                // Ctrl+P sends SilentPrint; with print-to-file on, that writes a PDF instead of
                // calling the wizard's Print. In other modes, or with print-to-file off, the
                // wizard prints in the given mode.
                if (suiteControl.PrintToFileEnable && mode == PrintMode.SilentPrint)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    string subjectId = string.Empty;
                    if (currentClient.PropertyExists("Id"))
                    {
                        subjectId = currentClient["Id"].ToString();
                    }

                    // The file name is the subject Id plus last name, or first name for a disk
                    // database, trimmed. Example: Id 17 with an empty name gives "17 ", trimmed to
                    // "17"; without an Id property the name alone remains.
                    string subjectname = subjectId + " " + currentClient.LastName;
                    if (suiteControl.Database.DatabaseType == DatabaseType.DiskDatabase)
                    {
                        subjectname = subjectId + " " + currentClient.FirstName;
                    }

                    string filename = prnw.PrintToFile(suiteControl.PrintFilePath, subjectname.Trim(), FileType.PDF,
                        suiteControl.IsBetaVersion);
                    Cursor.Current = Cursors.Arrow;
                    // The PDF is opened with its associated program only when the suite asks for
                    // it and the file exists; a failure to launch shows a message instead of
                    // throwing.
                    if (suiteControl.PrintToFileOpenAfterCreation && File.Exists(filename))
                    {
                        try
                        {
                            Process.Start(filename);
                        }
                        catch
                        {
                            TEMessageBox.Show(this, Properties.Resources.String_UnableToReadPDF, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                else
                {
                    prnw.Print(mode);
                }
            }
        }

        #endregion

        #endregion
    }
}
