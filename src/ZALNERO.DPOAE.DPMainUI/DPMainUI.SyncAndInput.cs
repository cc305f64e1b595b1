/*
 * Serves the suite's calls into the DPOAE module and the keyboard and ear/protocol controls of the
 * main view. Sessions turns the selected and overlay sessions into database sessions for sync.
 * Activate and RequestDeactivate hook and unhook the shoulder-box handler, rebind the protocol
 * combo and start or stop the logic manager. PrepareSyncData and SaveToDatabase move protocol and
 * session data between a sync session and dpSessionManager. Switching ears or showing/hiding
 * protocols rebinds comboBoxProtocols and then reloads the test manager and test buttons in that
 * order. dpSessionManager, logicManager and the singletons of TestManager and
 * ProtocolSettingsCollection hold the state these paths share.
 */
namespace ZALNERO.DPOAE.DPMainUI
{
    using ZenveNo.GeneralSuiteAndModuleInterface;
    using GUserControl = ZenveNo.UI.GradientUserControl;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Xml;
    using ZenveNo;
    using ZenveNo.DatabaseInterface;
    using ZenveNo.Debug;
    using ZenveNo.GeneralHardware.Common;
    using ZenveNo.GeneralHardware.DeviceSync;
    using ZenveNo.GeneralHardware.Impedance;
    using ZenveNo.Logic;
    using ZenveNo.ModuleControlInterface;
    using ZenveNo.PrintWizard;
    using ZenveNo.UI;
    using ZenveNo.XmlTools;
    using ZALNERO.DPOAE.Data.DPSettings;
    using ZALNERO.DPOAE.DPCommon;
    using ZALNERO.DPOAE.DPSettingsUI;
    using ZALNERO.DPOAE.Data.DPTestData;
    using ZALNERO.DPOAE.DPTestLogic;
    using ZALNERO.DPOAE.DPUserGuide;
    using ZALNERO.Titan.SuiteControls;

    /// <summary>
    /// DPOAE Module
    /// </summary>
    public partial class DPMainUI : GUserControl, IModuleCombined
    {
        #region Sync-methods

        /// <summary>
        /// Result order is fixed: the selected session's database session comes first, then one per
        /// overlay session in overlay order. A session without a database session gets one from
        /// IExportHelpers, and it is saved back so later calls reuse it instead of creating
        /// another.
        /// </summary>
        public IList<ZenveNo.DatabaseInterface.ISession> Sessions
        {
            get
            {
                // SelectedIndex -1 (nothing selected) is clamped to 0, so the first session in the
                // list is used.
                var index = Math.Max(sessionListControl1.SelectedIndex, 0);
                var session = dpSessionManager.SessionList[index];
                var mainSession = session.GetISession;
                if (mainSession == null)
                {
                    var eh = suiteControl.Database.GetInterface<IExportHelpers>();
                    mainSession = eh.NewSession(dpSessionManager.SelectedSession.ProtocolName, ModuleId.DPOAE);
                    dpSessionManager.SaveISession(mainSession);
                }

                if (overlaySessions.Count > 0)
                {
                    // One Color element is written per overlay, in the same order as the overlay
                    // sessions added below. The i-th saved color therefore belongs to the (i+1)-th
                    // returned session, since the main session comes first.
                    SaveSessionColors();
                    var result = new List<ZenveNo.DatabaseInterface.ISession>();
                    result.Add(mainSession);
                    foreach (var ps in overlaySessions)
                    {
                        var olSession = ps.session.GetISession;
                        if (olSession == null)
                        {
                            var eh = suiteControl.Database.GetInterface<IExportHelpers>();
                            olSession = eh.NewSession(ps.session.ProtocolName, ModuleId.DPOAE);
                            DpSessionManager.Instance().SaveISession(ps.session, olSession);
                        }
                        result.Add(olSession);
                    }
                    return result;
                }
                else
                    return new List<ZenveNo.DatabaseInterface.ISession>() { mainSession };
            }
        }

        /// <summary>
        /// Each overlay color is stored as its signed ARGB integer text. Opaque red, for example,
        /// is stored as "-65536". Any save error is swallowed, so a failed write never stops
        /// Sessions from returning.
        /// </summary>
        private void SaveSessionColors()
        {
            System.Xml.XmlDocument doc = XmlHelper.CreateDocument("DPSessionColors");
            foreach (var ps in overlaySessions)
            {
                XmlHelper.AddElement(doc.DocumentElement, "Color", ps.color.ToArgb().ToString());
            }
            try
            {
                // Code that reads these colors back has to use this exact file name under the
                // module data path.
                doc.Save(DpSettingsDefaultValues.ModuleDataPath + "DPSesssionColors.xml");

            }
            catch { }
        }

        public void Activate()
        {
            // A call from another thread is re-posted to the UI thread with BeginInvoke and
            // returns at once, so that caller does not wait for activation to finish.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(Activate));
                return;
            }

            sessionListControl1.ExpandedHeight = ProtocolSettingsCollection.Instance().GlobalProtocolSettings.SidePanelExpandPosition;
            // The panel starts expanded only when the stored side panel position is above 0.
            // ExpandedHeight is assigned again near the end of Activate, after LoadSuiteConfig.
            sessionListControl1.Expand((ProtocolSettingsCollection.Instance().GlobalProtocolSettings.SidePanelPosition > 0), SessionListExpandSpace, true, true);

            Activated = true;

            CurrentClient_SessionListUpdated();
            this.logicManager.InitProbeStatusMonitor();
            logicManager.InitShoulderBoxButton();
            logicManager.SetTestEarOnHardware();
          
            // A new subscription is added on every activation. RequestDeactivate removes one with
            // a new delegate instance, which works because delegates with the same target and
            // method compare equal.
            logicManager.ShoulderBoxButtonPushed += new ShoulderBoxButtonPushedDeletage(ShoulderBoxButtonPushed);
            if (!logicManager.CurrentProtocol.Temporary)
            {
                ProtocolSettings lastprotocol = ProtocolSettingsCollection.Instance().GetLastSelectedSettings();
                // Assigning DataSource can raise selection events, so selectProtocolIsActive is
                // true only while the binding list is being replaced.
                selectProtocolIsActive = true;
                this.comboBoxProtocols.DataSource = ProtocolSettingsCollection.Instance().GetStandardProtocolBindingList();
                selectProtocolIsActive = false;
                if (this.comboBoxProtocols.Items.Count > 0)
                {
                    // If the last selected protocol is not in the list, IndexOf gives -1 and the
                    // combo ends with no selection. A null last protocol selects the first entry.
                    this.comboBoxProtocols.SelectedIndex = lastprotocol != null ? this.comboBoxProtocols.Items.IndexOf(lastprotocol) : 0;
                }
                else
                {
                    comboBoxProtocols.SelectedIndex = -1;
                }
            }
            else
            {
                // With a temporary protocol the combo is rebound only when hardware is connected
                // and no test holds data. Otherwise the temporary protocol stays shown.
                if (HardwareConnection.Instance().Connected && !dpSessionManager.AnyTestHasData())
                    this.comboBoxProtocols.DataSource = ProtocolSettingsCollection.Instance().GetStandardProtocolBindingList();
            }
            
             // This is posted rather than run inline, so the guide dialog opens only after
             // Activate has returned and the UI is set up.
             BeginInvoke(new MethodInvoker(() =>
            {
                // The guide is skipped during a quick start from StartTest and when there is no
                // online mode.
                if (Properties.Settings.Default.ShowUserGuide && !quickStart && DPConfig.DPConfig.Configuration.HasOnlineMode)
                {
                    UserGuideDialog dlg = new UserGuideDialog();
                    dlg.ShowUserGuideAtStartup = Properties.Settings.Default.ShowUserGuide;
                    dlg.ShowDialog(this);

                    // The dialog's startup checkbox is written back, so unticking it stops the
                    // guide from showing on later activations.
                    Properties.Settings.Default.ShowUserGuide = dlg.ShowUserGuideAtStartup;
                    Properties.Settings.Default.Save();
                    Properties.Settings.Default.Reload();
                }
                if (Graphs is DPGraphs)
                    (Graphs as DPGraphs).UpdateLayout();
            }));
            dataHasBeenSavedFromSaveAndExit = false;
            // The cast truncates the pressure, so 3.7 is shown as 3 in the Peak caption.
            int peak = (int)LogicManager.Instance().PeakPressure;
            radioButtonPeak.Text = string.Format(Properties.Resources.Peak, peak);

            // Print-to-file options are copied from the suite on each activation, so changes made
            // elsewhere while this module was inactive take effect here.
            printToFileSettings.Path = suiteControl.PrintFilePath;
            printToFileSettings.Enabled = suiteControl.PrintToFileEnable;
            printToFileSettings.OpenAfterCreation = suiteControl.PrintToFileOpenAfterCreation;
            if (suiteControl.PrintToFileEnable)
                iconButtonPrint.Image = printToFileSettings.PrintIcon;
            else
                iconButtonPrint.Image = Properties.Resources.Print_24x24;

            LoadSuiteConfig();

            // This second assignment, from SidePanelPosition, replaces the expand height set at
            // the start of Activate.
            sessionListControl1.ExpandedHeight = ProtocolSettingsCollection.Instance().GlobalProtocolSettings.SidePanelPosition;
            UpdateSessionListCheckboxes(true);

            // An ear chosen in another module while this one was inactive is taken over now.
            earSettings_CurrentEarSideChanged(earSettings.CurrentEarSide);
         }

        /// <summary>
        /// Online mode decides whether the test-running controls and menus are visible, and
        /// protocol access decides whether the protocol menus are. Without protocol access the
        /// session list moves up into menuGroupBox1's place and the controls below are recomputed.
        /// For example, a list at Y=40 with height 200 puts menuGroupBox5 at Y=245 and
        /// sessionlistDragYPosBase at 231.
        /// </summary>
        private void LoadSuiteConfig()
        {
            startButton1.Visible = DPConfig.DPConfig.Configuration.HasOnlineMode;
            progressIndicatorTest.Visible = DPConfig.DPConfig.Configuration.HasOnlineMode;
            iconButtonGuide.Visible = DPConfig.DPConfig.Configuration.HasOnlineMode;
            userGuideSetupToolStripMenuItem.Visible = DPConfig.DPConfig.Configuration.HasOnlineMode;
            pauseButton1.Visible = DPConfig.DPConfig.Configuration.HasOnlineMode;
            menuGroupBox3.Visible = DPConfig.DPConfig.Configuration.HasOnlineMode;
            menuGroupBox4.Visible = DPConfig.DPConfig.Configuration.HasOnlineMode;
            menuGroupBox7.Visible = DPConfig.DPConfig.Configuration.HasOnlineMode;
            labelInstrumentImage.Visible = DPConfig.DPConfig.Configuration.HasOnlineMode;
            generalSetupToolStripMenuItem.Visible = DPConfig.DPConfig.Configuration.HasOnlineMode;

            templateSetupToolStripMenuItem.Visible = DPConfig.DPConfig.Configuration.HasOnlineMode;


            protocolSetupToolStripMenuItem.Visible = DPConfig.DPConfig.Configuration.HasProtocolAccess;
            temporarySetupToolStripMenuItem.Visible = DPConfig.DPConfig.Configuration.HasProtocolAccess;
            showHideProtocolsToolStripMenuItem.Visible = DPConfig.DPConfig.Configuration.HasProtocolAccess;
            menuGroupBox1.Visible = DPConfig.DPConfig.Configuration.HasProtocolAccess;

            if (!DPConfig.DPConfig.Configuration.HasProtocolAccess)
            {
                sessionListControl1.Location = menuGroupBox1.Location;
                menuGroupBox5.Location = new Point(0, (sessionListControl1.Location.Y + sessionListControl1.Height) + 5);
                sessionlistDragYPosBase = sessionListControl1.Location.Y + sessionListControl1.Height - 9;
            }
        }

        /// <summary>
        /// Deactivation is refused while the test manager is running, and the module keeps focus.
        /// Otherwise the logic manager is stopped and hardware connections are cleared. The
        /// shoulder-box handler is removed in both cases, and only the next Activate adds it again.
        /// </summary>
        public bool RequestDeactivate()
        {
            bool result;
            if (logicManager.GetTestManager.IsRunning)
            {
                result = false;
                Focus();
            }
            else
            {
                Activated = false;
                result = true;
                this.logicManager.Stop();
                logicManager.ClearHardwareConnections();
                
            }
            logicManager.ShoulderBoxButtonPushed -= new ShoulderBoxButtonPushedDeletage(ShoulderBoxButtonPushed);
            return result;
        }

        /// <summary>
        /// Enumeration is lazy. The visible protocol list is read when the caller iterates, not
        /// when the property is fetched.
        /// </summary>
        public IEnumerable<Guid> ProtocolList
        {
            get
            {
                foreach (var protocol in ZALNERO.DPOAE.Data.DPSettings.ProtocolSettingsCollection.Instance().GetVisibleProtocols())
                    yield return protocol.Guid;
            }
        }

        public string GetProtocolName(Guid guid)
        {
            var protocol = ZALNERO.DPOAE.Data.DPSettings.ProtocolSettingsCollection.Instance().FindProtocolByGuid(guid);
            // An unknown guid raises ArgumentException instead of returning null.
            if (protocol == null)
                throw new ArgumentException(guid + " not found");

            return protocol.Name;
        }

        public IEnumerable<string> GetTestList(Guid guid)
        {
            // No test names are reported for any protocol.
            yield break;
        }

        public void StartTest(Side side, Guid protocolGuid, int testIndex)
        {
            var protocolSetting = ZALNERO.DPOAE.Data.DPSettings.ProtocolSettingsCollection.Instance().FindProtocolByGuid(protocolGuid);
            // The protocol is selected in the combo before the ear is set and the display
            // refreshed, so the start handler runs with that protocol and ear.
            comboBoxProtocols.SelectedIndex = comboBoxProtocols.Items.IndexOf(protocolSetting);
            logicManager.EarSide = logicManager.ConvertSuiteEarSideToImpEarSide(side);
            DisplayLogic();
            try
            {
                // quickStart is true only for the synchronous start-button call, and the finally
                // block clears it even if that call throws.
                quickStart = true;
                startButton1_Click(this, null);
            }
            finally
            { quickStart = false; }
        }

        public void StopTest()
        {
            // Stopping goes through the same start-button handler that StartTest uses.
            startButton1_Click(this, null);
        }

        public bool HasData(int testIndex)
        {
            // Reports false for every test index.
            return false;
        }

        public event TestEndedDelegate TestEnded;

        public void GetProtocolSetup(string protocolName, IProtocol protocol)
        {
            this.logicManager.GetProtocolSetup(protocolName, protocol);
        }

        public void PrepareSyncData(ZenveNo.GeneralHardware.DeviceSync.ISession session)
        {
            var xmlSetup = session.Setup;
            // The protocol is deserialized from the sync session's setup XML.
            var protocolSetting = ZenveNo.Logic.Tools.Serializer<ProtocolSettings>.LoadFromString(xmlSetup.InnerXml, true);

            // remove AutoRun
            foreach (var test in protocolSetting.Tests)
                test.CommonSettings.AutoRun = false;
            // AutoRun is turned off for every test and the protocol is marked non-temporary. It is
            // then loaded into the test manager and stored for both ears before the session is
            // cleared and test records are created.
            protocolSetting.Temporary = false;

            this.logicManager.LoadProtocolToTestManager(protocolSetting);
            ProtocolSettingsCollection.Instance().SetProtocolSettings(protocolSetting, EarSide.Both);

            dpSessionManager.ClearSession();
            this.dpSessionManager.CreateTestRecords();

            this.dpSessionManager.SetCurrentProtocolSettings();
            this.logicManager.PrepareSyncData(session);

        }

        public Side CurrentSide
        {
            set
            {
                // The property is write-only. Each assignment is passed straight to the logic
                // manager's side change for sync data.
                this.logicManager.PrepareSyncDataChangeSide(value);
            }
        }

        public void PrepareOnlineSession(ZenveNo.GeneralHardware.DeviceSync.ISession session)
        {
            // The current session is saved before the logic manager takes the online sync session.
            dpSessionManager.SaveSession();
            this.logicManager.PrepareSyncData(session);


        }

        public void SaveToDatabase(IClient client, DateTime createDate)
        {
            // Nothing is written when no test has data.
            if (!dpSessionManager.AnyTestHasData())
                return;
            
            this.dpSessionManager.SaveSession(createDate, client);
            this.dpSessionManager.CreateTestRecords();

            // An inactive module stores the data and rebuilds its test records, but refreshes its
            // combo, graphs and buttons only when it is activated.
            if (!Activated)
                return;

            UpdateSessionCombo();
            this.Graphs.ClearTest();
            this.UpdateTestButtonsForHasDataChecked();
        }

        #endregion Sync-methods

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (TestManager.Instance().CurrentTest.IsRunning())
            {
                // While a test runs, only Space, Right and Ctrl+Shift+L get through. Returning
                // false for any other key leaves it unhandled here. Because Keys values carry
                // modifiers as bit flags, each case below matches only its exact modifier
                // combination.
                if (keyData != Keys.Space && keyData != Keys.Right && keyData != (Keys.Shift | Keys.L | Keys.Control))
                    return false;
            }
            switch (keyData)
            {
                case Keys.Space:
                    // Space is consumed even when the start button is disabled, so it never
                    // reaches another control.
                    if (startButton1.Enabled)
                        startButton1_Click(null, null);
                    return true;
                case Keys.L:
                    // L and R act only when the ear differs from the requested one, because the
                    // ear click handler toggles rather than sets. Null event args get past that
                    // handler's mouse-button check.
                    if (logicManager.EarSide != EarSide.Left)
                    {
                        roundButtonEar_Click(this, null);
                    }
                    return true;
                case Keys.R:
                    if (logicManager.EarSide != EarSide.Right)
                    {
                        roundButtonEar_Click(this, null);
                    }
                    return true;
                case Keys.A:
                    // Outside the current session the key is left unhandled. Inside it, each press
                    // flips one shared flag and applies it to every enabled test button, so
                    // disabled buttons keep their state.
                    if (!DpSessionManager.Instance().SelectedSession.IsCurrent)
                        return false;
                    toggleTestsChecked = !toggleTestsChecked;

                    foreach (Control c in scrollPanelTests.Controls)
                    {
                        if (c is TestButton)
                        {
                            var testButton = c as TestButton;
                            if (testButton.Enabled)
                                testButton.Checked = toggleTestsChecked;
                        }
                    }
                    return true;
                case Keys.T:
                    this.EnterTemporarySetup();
                    return true;
                case Keys.Control | Keys.S:
                    this.Save();
                    return true;
                case Keys.Control | Keys.P:
                    Print(PrintMode.Printer);
                    return true;
                case Keys.Control | Keys.N:
                    this.Close();
                    return true;
                case Keys.Prior: // page up
                    // Page Up and Page Down move the session selection one step and stop at the
                    // first and last entries.
                    if (sessionListControl1.SelectedIndex > 0)
                        sessionListControl1.SelectedIndex -= 1;
                    return true;
                case Keys.Next: // page down
                    if (sessionListControl1.SelectedIndex < sessionListControl1.GetItemCount() - 1)
                        sessionListControl1.SelectedIndex += 1;
                    return true;
                case Keys.Down: /* next test */
                    {
                        // Only TestButton controls are counted, in the panel's control order, and
                        // the one at the current test index plus 1 is clicked. With the current
                        // index 2, the fourth TestButton is chosen. If the last test is current,
                        // nothing matches and the key is left unhandled.
                        int i = 0;
                        foreach (Control c in scrollPanelTests.Controls)
                        {
                            if (c is TestButton)
                            {
                                if (i == TestManager.Instance().IndexOf(TestManager.Instance().CurrentTest) + 1)
                                {
                                    this.OnTestButtonClick(c as TestButton, null);
                                    return true;
                                }
                                else
                                    ++i;
                            }
                        }
                        return false;
                    }
                case Keys.Up: /* previous test */
                    {
                        // This mirrors the Down case with the current index minus 1. On the first
                        // test the target is -1, nothing matches, and false is returned.
                        int i = 0;
                        foreach (Control c in scrollPanelTests.Controls)
                        {
                            if (c is TestButton)
                            {
                                if (i == TestManager.Instance().IndexOf(TestManager.Instance().CurrentTest) - 1)
                                {
                                    this.OnTestButtonClick(c as TestButton, null);
                                    return true;
                                }
                                else
                                    ++i;
                            }
                        }
                        return false;
                    }
                case Keys.Right:
                    // During a run that is not looping and while the test manager is running,
                    // Right skips to the next measure point. When no test is running, it moves the
                    // graph selection instead.
                    if (TestManager.Instance().CurrentTest != null && TestManager.Instance().CurrentTest.IsRunning())
                    {
                        if (!TestManager.Instance().CurrentTest.GetTestSettings().CommonSettings.RunInLoops &&
                            TestManager.Instance().IsRunning)
                            LogicManager.Instance().NextMeasurepoint();
                    }
                    else
                        dpGraphs1.SelectNextPoint();
                    return true;
                case Keys.Left:
                    dpGraphs1.SelectPreviousPoint();
                    return true;
                case Keys.Control | Keys.D | Keys.Shift: // Debug trace output
                    // The trace window is opened modeless with this control as its owner.
                    var toutput = new TraceOutput();
                    toutput.Show(this);
                    return true;
                case Keys.Shift | Keys.L | Keys.Control:
                    // This only sets the flag. It is one of the three keys the running-test filter
                    // above lets through.
                    DpSettingsDefaultValues.SaveProbeCheck = true;
                    return true;

            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override bool ProcessKeyPreview(ref Message m)
        {
            // When no message loop runs on this thread, messages are pre-processed here, so the
            // ProcessCmdKey shortcuts still fire.
            if (!Application.MessageLoop)
                this.PreProcessMessage(ref m);
            return base.ProcessKeyPreview(ref m);
        }

        private void OnReTestMeasurepoint(string selectionGuid)
        {
            // The point to retest is found by guid among the current test's levels for DPIO or its
            // frequencies for DPGram, and marked as manually added. Other test types mark nothing
            // but still restart.
            int testIndex = TestManager.Instance().IndexOf(TestManager.Instance().CurrentTest);
            TestType type = this.logicManager.CurrentProtocol.Tests[testIndex].CommonSettings.TestType;
            switch (type)
            {
                case TestType.DPIO:
                    foreach (var asl in this.logicManager.CurrentProtocol.Tests[testIndex].CommonSettings.Levels)
                    {
                        if (asl.Guid == selectionGuid)
                            asl.ManuallyAdded = true;
                    }
                    break;
                case TestType.DPGram:
                    foreach (var freq in this.logicManager.CurrentProtocol.Tests[testIndex].CommonSettings.Frequencies)
                    {
                        if (freq.Guid == selectionGuid)
                            freq.ManuallyAdded = true;
                    }
                    break;
            }

            // The test index and PointsAdded are set before the start handler runs, so it starts
            // on this test.
            this.logicManager.GetTestManager.Index = testIndex;
            this.logicManager.CurrentProtocol.Tests[testIndex].CommonSettings.PointsAdded = true;
            this.startButton1_Click(null, null);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            dpGraphs1.ChartMouseWheel(e);
        }

        private void roundButtonEar_Click(object sender, EventArgs e)
        {
            // Mouse clicks with any button but the left are ignored. Keyboard calls pass null
            // args, so they always continue.
            if (e != null && e.GetType() == typeof(MouseEventArgs) && (((e as MouseEventArgs).Button) != MouseButtons.Left))
                return;
            // to separate keypress ('L' and 'R') and clicking events
            this.roundButtonEarClicked = true;
            try
            {
                // Changing ear discards manually added points, so the user is asked first. Cancel
                // leaves the ear unchanged, and the finally block still clears the click flag.
                if (ManuallyAddedPoints)
                {
                    DialogResult qresult = ZenveNo.UI.MessageBox.Show(
                        this,
                        global::ZALNERO.DPOAE.DPMainUI.Properties.Resources.AddedPointsDeletion,
                        DPStatic.MessageCaption,
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button1);
                    if (qresult == DialogResult.Cancel)
                        return;
                    RemoveAdditionalTestPoints();
                    this.startButton1.Text = global::ZALNERO.DPOAE.DPMainUI.Properties.Resources.Start;
                }
                // Markers and the leak meter are cleared before the ear toggles, so no values from
                // the old ear remain.
                dpGraphs1.ClearMarkers();
                this.leakMeter1.Value = 0;
                earSettings.ToggleEarSide();
            }
            finally
            { roundButtonEarClicked = false; }
        }

        private void SetEar(EarSide side)
        {
            // Nothing happens when the side is already set. Otherwise the test buttons are rebuilt
            // before the probe status and display are refreshed for the new side.
            if (logicManager.EarSide != side)
            {
                this.logicManager.EarSide = side;
                this.UpdateTestButtons_EarSideChanged();
                this.ProbeStatusChangedGeneral(probeStatus);
                this.DisplayLogic();
            }
        }

        private void UpdateTestButtons_EarSideChanged()
        {
            // updateTestButtonsIsActive stays true for the whole rebuild and is cleared in
            // finally, even if loading fails.
            this.updateTestButtonsIsActive = true;

            try
            {
                // The current test index is read before the test is cleared and the buttons
                // reloaded, and is restored by SetTestIndex afterwards.
                var indx = this.logicManager.GetTestManager.IndexOfCurrentTest();
                this.Graphs.ClearTest();
                ProtocolSettingsCollection.Instance().SetProtocolSettings(GetProtocolSettingsFromSelectedSession(EarSide.Right), EarSide.Right);
                ProtocolSettingsCollection.Instance().SetProtocolSettings(GetProtocolSettingsFromSelectedSession(EarSide.Left), EarSide.Left);

                // An older (non-current) session can only show its own protocol, so the combo is
                // locked. The current session offers every protocol and re-enables the setup
                // controls.
                if (!dpSessionManager.IsSelectedCurrent())
                {
                    comboBoxProtocols.DataSource = new BindingList<ZALNERO.DPOAE.Data.DPSettings.ProtocolSettings>(ProtocolSettingsCollection.Instance().GetCurrentProtocol(logicManager.EarSide));
                    comboBoxProtocols.Enabled = false;
                }
                else
                {
                    comboBoxProtocols.DataSource = new BindingList<ZALNERO.DPOAE.Data.DPSettings.ProtocolSettings>(ProtocolSettingsCollection.Instance().GetAllProtocols(logicManager.EarSide));
                    comboBoxProtocols.Enabled = true;
                    iconButtonSetup.Enabled = true;
                    temporarySetupToolStripMenuItem.Enabled = true;
                }

                // The combo text is set to the selected session's protocol name. The item bound in
                // the combo is then loaded into the test manager.
                comboBoxProtocols.Text = dpSessionManager.SelectedSession.ProtocolName;

                this.logicManager.LoadProtocolToTestManager((ProtocolSettings)comboBoxProtocols.SelectedItem);
                this.LoadTestButtons();
                UpdateTestButtonsForHasDataChecked();

                this.SetTestIndex(indx);
                // Continue is shown instead of Start while manually added points remain.
                this.startButton1.Text = ManuallyAddedPoints
                  ? global::ZALNERO.DPOAE.DPMainUI.Properties.Resources.Continue
                  : global::ZALNERO.DPOAE.DPMainUI.Properties.Resources.Start;
            }
            finally
            { updateTestButtonsIsActive = false; }
        }


        private void userGuideSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UserGuideSetup dlg = new UserGuideSetup();
            dlg.ShowOnStartup = Properties.Settings.Default.ShowUserGuide;
            // The show-on-startup choice is stored only when the dialog ends with OK.
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                Properties.Settings.Default.ShowUserGuide = dlg.ShowOnStartup;
                Properties.Settings.Default.Save();
                Properties.Settings.Default.Reload();
            }

        }

        private void operationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            suiteControl.ShowInstructions(regioncode);
        }

        private void additionalInformationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            suiteControl.ShowAdditionalInformation();
        }

        private void showHideProtocolsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Showing or hiding protocols is allowed only in the current session with no test
            // data, because the protocol list and test records are rebuilt.
            if (!dpSessionManager.IsSelectedCurrent() || dpSessionManager.AnyTestHasData())
            {
                ZenveNo.UI.MessageBox.Show(this, global::ZALNERO.DPOAE.DPMainUI.Properties.Resources.CurrentSessionNoData, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            ZALNERO.DPOAE.DPSettingsUI.ShowHideProtocolsDialog diar = new ZALNERO.DPOAE.DPSettingsUI.ShowHideProtocolsDialog();
            DialogResult dresult = diar.ShowDialog(this);
            if (dresult == DialogResult.OK)
            {
                ShowHideProtocols();
                SetPermissions();
            }
        }

        /// <summary>
        /// The selection is remembered, the combo is rebound to all protocols for the current ear,
        /// and the same protocol is found again by Name. If there was no selection, the first entry
        /// is chosen.
        /// </summary>
        private void ShowHideProtocols()
        {
            var protocolSetting = (ProtocolSettings)comboBoxProtocols.SelectedItem;

            comboBoxProtocols.DataSource = new BindingList<ZALNERO.DPOAE.Data.DPSettings.ProtocolSettings>(ProtocolSettingsCollection.Instance().GetAllProtocols(logicManager.EarSide));
            this.leakMeter1.Value = 0;
            dpGraphs1.ClearMarkers();

            if (protocolSetting == null && comboBoxProtocols.Items.Count > 0)
            {
                comboBoxProtocols.SelectedIndex = 0;
            }
            else if (protocolSetting != null)
            {
                foreach (ProtocolSettings item in comboBoxProtocols.Items)
                {
                    if (item.Name == protocolSetting.Name)
                    {
                        comboBoxProtocols.SelectedIndex = comboBoxProtocols.Items.IndexOf(item);
                        break;
                    }
                }

            }

            // The test manager, test records and buttons are rebuilt only when the combo has no
            // selection or no protocol was selected before. A protocol still found by name keeps
            // its loaded tests.
            if (comboBoxProtocols.SelectedIndex == -1 || protocolSetting == null)
            {
                if (comboBoxProtocols.Items.Count > 0)
                    comboBoxProtocols.SelectedIndex = 0;

                this.logicManager.LoadProtocolToTestManager((ProtocolSettings)comboBoxProtocols.SelectedItem);
                this.dpSessionManager.CreateTestRecords();

                this.LoadTestButtons();
                if (comboBoxProtocols.Items.Count > 0)
                    this.SetTestIndex(0);
                // The Id stored is that of the protocol selected before the dialog, even when a
                // different entry is now selected.
                if (protocolSetting != null)
                    ProtocolSettingsCollection.Instance().GlobalProtocolSettings.IdOfLastSelectedProtocol = protocolSetting.Id;

                // The collection is saved only on this rebuild path.
                ProtocolSettingsCollection.Instance().Save();
            }
        }

    }
}
