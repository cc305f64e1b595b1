/*
 * Handles the impedance module's main-screen events for picking a protocol or a stored session,
 * saving, printing and showing probe status. Protocol and session changes follow the same order:
 * stop any manual test, offer to save unsaved edit-view data, force the UI back to automatic mode,
 * then have the logic manager load the protocol or session and refresh settings, buttons and the
 * age selector. The session combo keeps the current session at index 0 and the stored IMP sessions
 * after it in database order, so entry i maps to stored session i-1. Every print path hands
 * session lists and the current protocol's print template to the suite's print wizard, then
 * repaints the test panels. Handlers that may be raised off the UI thread re-post themselves with
 * BeginInvoke first.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using System.IO;

using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.TestSettingsUI;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.Properties;

using ZenveNo;
using ZenveNo.DatabaseInterface;
using ZenveNo.ModuleControlInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface.IMP;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.PrintWizard;
using ZenveNo.UI;

using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ImpConfig;
using ImpUIControls;
using ZenveNo.PrintWizard.GeneralPrintElements;

using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

using Resources = ZALNERO.Titan.Suite.Impedance.Properties.Resources;
#endregion

namespace ZALNERO.Titan.Suite.Impedance.Main
{
    public partial class MainImpControl : ZenveNo.UI.GradientUserControl, IModule, ISettingObserver, ISessionObserver, ZenveNo.ModuleControlInterface.IModuleSync, ZenveNo.GeneralSuiteAndModuleInterface.IMP.IPressureData, IModuleCombined
    {
        #region Events

        /// <summary>
        /// Event after protocol was selected in the protocol dropdown menu
        /// </summary>
        /// <param name="sender">Owner of the event</param>
        /// <param name="e">Event arguments</param>
        protected virtual void comboBox1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Two flags steer the save step further down. While toSave stays true the user is
            // asked there. toSilentSave alone makes that step save without asking. Both start
            // true, so outside manual mode the later prompt is shown.
            bool toSave = true;
            bool toSilentSave = true;
            // In manual mode on real hardware the question is asked here, before the running test
            // is stopped. Yes becomes a silent save later, No skips saving, and Cancel abandons
            // the change before anything is stopped or loaded.
            if (isManualSelected && !logicManager.IsSimulatiomHardware())
            {
                var res = ImpConstants.IMPMessageBox(this, Resources.str_SaveBeforeProtocolChange,
                                                            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                switch (res)
                {
                    case DialogResult.No:
                        toSave = false;
                        toSilentSave = false;                        
                        break;
                    case DialogResult.Yes:
                        toSave = false;
                        toSilentSave = true;
                        break;
                    case DialogResult.Cancel:
                        return;
                }
            }

            string protocolName = "";

            #region Struktur for Changed Protocol-Save-Mechanism

            // With no selected item, protocolName stays empty, so no protocol is loaded below, but
            // the save step and the switch to automatic mode still run.
            if (protocolComboBox.SelectedItem != null)
            {
                protocolName = protocolComboBox.SelectedItem.ToString();             
                //Is a Test Runniung.

                if (logicManager.IsRunnig(currentSettingsIndex))
                {
                    logicManager.StopManualTest();
                }
            }
            // The non-empty check keeps Length - 1 at zero or more, so Substring cannot fail. An
            // entry one character longer than the current settings name, such as "AdultX" for
            // "Adult", gives buffer "Adult" and is treated as the current protocol.
            if (isTemporaryDialogBox && protocolName != "")
            {
                string buffer = protocolName.Substring(0, protocolName.Length - 1);
                if (buffer == logicManager.CurrentSettings.name)
                {
                    protocolName = logicManager.CurrentSettings.name;
                }
                // The SelectedIndex > -1 check keeps the Items indexer in range. The combo entry
                // is renamed to the bare protocol name.
                if ((buffer == logicManager.CurrentSettings.name) && (0 < protocolComboBox.Items.Count) && (protocolComboBox.SelectedIndex > -1))
                {
                    protocolComboBox.Items[protocolComboBox.SelectedIndex] = buffer;
                }
            }

            #endregion

            //If the simulation hardware is used, there is no need for saving or
            //any further hardware communication.
            //The communication could crash.
            if (this.logicManager.IsSimulatiomHardware() == false)
            {
                //Test data exists
                if ((TestDataManager.Instance().HasData()) &&
                    (this.logicManager.ViewState == TitanViewState.EditView))
                {
                    //Current settings new needed during the "HasData()" test.
                    //Ear side needed
                    if (this.logicManager.CurrentSettings != null)
                    {
                        // autoRadioValideState is cleared while manual mode is still checked,
                        // ahead of the forced switch to automatic further down.
                        if (radioAuto.Checked == false)
                        {
                            autoRadioValideState = false;
                        }


                        // Inside this hardware branch, toSave is still true only when the first
                        // prompt was skipped because manual mode was not selected.
                        if (toSave == true)
                        {
                            var res = ImpConstants.IMPMessageBox(this, Resources.str_SaveBeforeProtocolChange,
                                                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                            switch (res)
                            {
                                case DialogResult.Cancel:
                                    // Cancel puts the combo back on the protocol that is still
                                    // loaded and aborts the change. Setting SelectedIndex from
                                    // code does not raise SelectionChangeCommitted, so this
                                    // handler does not run again. If the name is not found,
                                    // FindStringExact returns -1 and the combo shows no selection.
                                    protocolComboBox.SelectedIndex = protocolComboBox.FindStringExact(logicManager.CurrentProtocolName);
                                    return;

                                // No matches neither case, so the data stays unsaved and the
                                // protocol change goes ahead.
                                case DialogResult.Yes: Save();
                                    break;
                            }
                        }
                        else if (toSilentSave == true)
                        {
                            Save();
                        }
                    }
                }
            }

            // Each protocol change ends in automatic mode. Setting Checked raises the radio
            // button's change event only when the state actually flips.
            if (radioAuto.Checked == false)
            {
                radioAuto.Checked = true;
            }


            // UpdateAgeSelection runs only after a successful load, so the age box reflects the
            // new protocol's test list.
            try
            {
                if (protocolName != "")
                {
                    logicManager.LoadSelectedProtocol(protocolName);
                    UpdateAgeSelection();
                }
            }
            catch (System.NullReferenceException)
            {
                // If loading throws a NullReferenceException, the first protocol in the holder's
                // list is loaded instead. That fallback call is not guarded, and with an empty
                // list nothing is loaded.
                ImpConstants.IMPMessageBox(this, Resources.str_CannotLoadProtocol, MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (0 < settingsHolder.GetNamesOfAllProtocols().Count)
                {
                    this.logicManager.LoadSelectedProtocol(this.settingsHolder.GetNamesOfAllProtocols()[0]);
                }
            }


            // Cleared after every change so the name-trimming step above applies only to the next
            // change that follows a temporary dialog.
            this.isTemporaryDialogBox = false; 

            ClearHasBeenInManualMode();
            CheckForLicense();
        }



        /// <summary>
        /// Shows menuGroupBox2 and gives row 2 of the left layout a height of 44 when the current
        /// protocol holds at least one of five listed test types. Otherwise it hides the box and
        /// sets the row height to 0 so no empty gap remains. With no current settings the box is
        /// hidden. The loop only ever sets the flag, so the order of tests does not matter.
        /// </summary>
        private void UpdateAgeSelection()
        {
            bool isISIa = false;
            if (this.logicManager.CurrentSettings != null)
            {
                foreach (TestSettings testSetting in this.logicManager.CurrentSettings.TestsList)
                {
                    if (testSetting.Testtype == TestType.WideBandTympanometry)
                    {
                        isISIa = true;
                    }
                    if (testSetting.Testtype == TestType.WideBandAbsorbance)
                    {
                        isISIa = true;
                    }
                    if (testSetting.Testtype == TestType.WideBandReflex)
                    {
                        isISIa = true;
                    }
                    if (testSetting.Testtype == TestType.ClassificationPredictors)
                    {
                        isISIa = true;
                    }
                    if (testSetting.Testtype == TestType.ResearchData)
                    {
                        isISIa = true;
                    }
                }
            }

            if (isISIa)
            {
                this.menuGroupBox2.Visible = true;
                this.leftTableLayoutPanel.RowStyles[2].Height = 44;
            }
            else
            {
                this.menuGroupBox2.Visible = false;
                this.leftTableLayoutPanel.RowStyles[2].Height = 0;
            }
        }


        /// <summary>
        /// Key down on start button event. If F2 function is performed.
        /// </summary>
        /// <param name="sender">Owner of the event</param>
        /// <param name="e">Event arguments</param>
        private void startButton_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // F2 while the start button has focus runs its click handler with null event args, the
            // same as a non-mouse click.
            if (e.KeyCode == Keys.F2)
            {
                startButton_Click(this, null);
            }
        }


        private void roundButton1_Click(object sender, EventArgs e)
        {
            // Only left mouse clicks act. A null e, from the keyboard or a direct call, passes.
            // The exact GetType comparison inspects only MouseEventArgs itself.
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs))
                {
                    if(((MouseEventArgs)e).Button != MouseButtons.Left)
                        return;
                }
            }

            // Without a combined panel the toggle is ignored and isCombinedView keeps its value.
            if (combinedPanel == null)
                return;
            this.isCombinedView = !this.isCombinedView;
            SetCombinedViewButton(this.isCombinedView);
        }




        private void MainImpForm_Load(object sender, EventArgs e)
        {
            UpdateEarSelectionButton();
            // Each run of Load adds another CheckForLicense subscription to the singleton's event.
            LicenseHolder.Instance().LicenseChangeEvent += this.CheckForLicense;
            InitializeToolTips();
            AdjustManinMenu();
        }

        /// <summary>
        /// Turns on AutoSize for the menu strip and four of its items. Any exception is swallowed,
        /// so a failure leaves the menu as designed.
        /// </summary>
        private void AdjustManinMenu()
        {
            try
            {
                this.menuStrip1.AutoSize = true;
                setupToolStripMenuItem1.AutoSize = true;
                printToolStripMenuItem.AutoSize = true;
                editToolStripMenuItem.AutoSize = true;
                helpToolStripMenuItem1.AutoSize = true;
            }
            catch
            {
                //Nothing to do       
            }
        }

        /// <summary>
        /// Update all GUI state after all settings (Session etc.) have been loaded.
        /// </summary>
        protected virtual void UpdateUIAfterLoadedSettings()
        {
            // This can be called off the UI thread. In that case it queues itself on the UI thread
            // with BeginInvoke and returns at once, so the caller does not wait for the update.
            if (this.InvokeRequired)
            {
                UpdateUIAfterLoadedSettingsDelegate updateUIAfterLoadedSettingsDelegate = new UpdateUIAfterLoadedSettingsDelegate(this.UpdateUIAfterLoadedSettings);
                this.BeginInvoke(updateUIAfterLoadedSettingsDelegate);
                return;
            }
            // This reads Database and CurrentClient without the null checks that
            // UpdateSessionsComboBox makes.
            ISession iSession = this.suiteControl.Database.CurrentClient.CurrentSession;
            // A current session that belongs to this module is loaded as-is.
            if (iSession != null && iSession.Module == ModuleId.IMP)
            {
                // The local working state is stored under the last protocol name first, before
                // Load replaces it with the session's data.
                logicManager.SaveActualSessionLocal(settingsHolder.GetLastProtocolName());
                this.logicManager.Load(iSession);
                this.LoadSettings();
                // Setting firstUpdate makes UpdateSessionsComboBox run the session-selection
                // handler once, which loads whichever combo entry matches the current session.
                this.firstUpdate = true;
                this.UpdateSessionsComboBox();
                this.UpdateTestButtons();
                isActivated = true;
                this.dataHasBeenSavedFromSaveAndExit = false;
            }
            else
            {
                // Without an IMP session, the protocol combo is refilled and the last used
                // protocol is selected.
                this.ReadProtocolCombo();
                string lastProtocolName = this.settingsHolder.GetLastProtocolName();
                int protocolIndex = this.protocolComboBox.FindStringExact(lastProtocolName);
                // If the last name is missing, the index is -1, the combo is left without a
                // selection and no protocol is loaded. Setting SelectedIndex from code does not
                // raise SelectionChangeCommitted.
                this.protocolComboBox.SelectedIndex = protocolIndex;
                try
                {
                    if (protocolIndex > -1)
                    {
                        this.logicManager.LoadSelectedProtocol(lastProtocolName);
                    }
                }
                catch (System.NullReferenceException)
                {
                    // Falls back to the first stored protocol when loading the last one throws a
                    // NullReferenceException. With no protocols nothing is loaded.
                    if (0 < settingsHolder.GetNamesOfAllProtocols().Count)
                    {
                        this.logicManager.LoadSelectedProtocol(this.settingsHolder.GetNamesOfAllProtocols()[0]);
                    }
                }

                this.UpdateSessionsComboBox();

                InitializeAgeSelector();
                UpdateAgeSelection();
            }
        }   

        protected virtual void UpdateSessionsComboBox()
        {
            // Index 0 is always the current-session placeholder. The handler for this combo relies
            // on stored sessions starting at index 1.
            this.sessionComboBox.Items.Clear();
            this.sessionComboBox.Items.Add(Resources.str_currentSession);
            this.sessionComboBox.SelectedIndex = 0;
            try
            {
                if (this.suiteControl != null && this.suiteControl.Database != null && this.suiteControl.Database.CurrentClient != null)
                {
                    ISession currentSession = this.suiteControl.Database.CurrentClient.CurrentSession;
                    IEnumerable<ISession> sessions = this.suiteControl.Database.CurrentClient.GetSessions(ModuleId.IMP);
                    if (sessions != null)
                    {
                        // Sessions are added in the order GetSessions returns them. The selection
                        // handler indexes the same enumeration with SelectedIndex - 1, so both
                        // must see the same order.
                        foreach (ISession current in sessions)
                        {
                            this.sessionComboBox.Items.Add(ImpConfig.ImpConfig.Configuration.SessionDate(current.CreateDate));
                        }

                        string sessionDate;
                        // The item-count test always holds here because of the placeholder. A
                        // current session from another module falls back to the placeholder.
                        if (currentSession != null && 0 < this.sessionComboBox.Items.Count && currentSession.Module == ModuleId.IMP)
                        {
                            sessionDate = ImpConfig.ImpConfig.Configuration.SessionDate(currentSession.CreateDate);
                            // IndexOf matches on the formatted date text and returns the first
                            // equal entry. If two sessions format to the same text, the earlier
                            // one is selected.
                            int sessionIndex = this.sessionComboBox.Items.IndexOf(sessionDate);
                            if (sessionIndex != -1)
                            {
                                this.sessionComboBox.SelectedIndex = sessionIndex;
                            }
                            else
                            {
                                this.sessionComboBox.SelectedIndex = 0;
                            }
                        }
                        else
                        {
                            this.sessionComboBox.SelectedIndex = 0;
                        }

                        // Runs the selection handler once after UpdateUIAfterLoadedSettings set
                        // firstUpdate. The real combo is passed because the handler returns at
                        // once on a null sender.
                        if (this.firstUpdate)
                        {
                            this.comboBox2_SelectionChangeCommitted(this.sessionComboBox, null);
                            this.firstUpdate = false;
                        }
                        // Control states are refreshed only when a session list was returned.
                        this.UpdateControlsByState();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while filling the combo is shown to the user as a warning with the
                // exception text, and the combo keeps whatever was added before the error.
                ImpConstants.IMPMessageBox(this, "Somethingwent wrong in UpdateSessionsCombobox: Message = " + ex.Message + ", InnerException = " + ex.InnerException, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region Save button related methods

        /// <summary>
        /// Save button click related screenshooting and saving.
        /// </summary>
        /// <param name="sender">Owner of event</param>
        /// <param name="e">Event arguments</param>
        public virtual void saveButton_Click(object sender, EventArgs e)
        {
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs))
                {
                    if (((MouseEventArgs)e).Button != MouseButtons.Left)
                        return;
                }
            }
            // A running manual test is stopped before Save so the stored data is not changing
            // during the save.
            if (isManualSelected)
            {
                logicManager.StopAllTests();
            }
            Save();
            if (isManualSelected)
            {
                // autoRadioValideState is cleared before the switch to automatic, as in the
                // protocol-change path.
                autoRadioValideState = false;
                radioAuto.Checked = true;
            }
            ClearHasBeenInManualMode();
        }

        #endregion

        #region Print and screenshot related methods
        private void printButton_Click(object sender, EventArgs e)
        {
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs))
                {
                    if (((MouseEventArgs)e).Button != MouseButtons.Left)
                        return;
                }
            }
            // The flag is true only for the duration of this Print call, so print-to-file output
            // happens only when the print button starts it.
            printButtonPushed = true;
            Print();
            printButtonPushed = false;
        }

        protected virtual void Print()
        {
            // Nothing is printed when the logic manager has no suite control.
            if (LogicManager.Instance().GetSuiteControl() != null)
            {
                IPrintWizard iPrintWizard = LogicManager.Instance().GetSuiteControl().GetInterface<IPrintWizard>();
                List<ISession> sessionList = new List<ISession>();
                // Every module's sessions are passed, not just this module's, so the template can
                // draw on all of them.
                foreach (IModule current in this.suiteControl.Modules)
                {
                    sessionList.AddRange(current.Sessions);
                }
                iPrintWizard.CurrentSessionsList = SessionConverter.ToStringArray(sessionList);
                // This reads CurrentSettings without a null check, so a protocol must be loaded
                // before printing.
                iPrintWizard.TemplateId = this.logicManager.CurrentSettings.PrintTempletId;            
                // A PDF is written only when print-to-file is enabled and the print button started
                // the call. Otherwise the report goes to the printer.
                if (this.printToFileSettings.Enabled && printButtonPushed)
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    string text = "";
                    if (this.currentClient.PropertyExists("Id"))
                    {
                        text = this.currentClient["Id"].ToString();
                    }
                    // The file name is the client Id plus last name, or plus first name for a disk
                    // database. With Id "17" and last name "Smith" the name is "17 Smith". Without
                    // an Id, " Smith" is trimmed to "Smith" below.
                    string defaultFilename = text + " " + this.currentClient.LastName;
                    if (this.suiteControl.Database.DatabaseType == DatabaseType.DiskDatabase)
                    {
                        defaultFilename = text + " " + this.currentClient.FirstName;
                    }
                    // PrintToFile returns the path it wrote. The cursor is put back to the arrow
                    // only after the call returns.
                    string text2 = iPrintWizard.PrintToFile(this.suiteControl.PrintFilePath, defaultFilename.Trim(), FileType.PDF, this.suiteControl.IsBetaVersion);
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;
                    // The file is opened only if it exists. Process.Start opens it with the
                    // application associated with the file type, and any failure there becomes an
                    // informational message.
                    if (this.printToFileSettings.OpenAfterCreation && File.Exists(text2))
                    {
                        try
                        {
                            System.Diagnostics.Process.Start(text2);
                        }
                        catch
                        {
                            ImpConstants.IMPMessageBox(this, Resources.String_UnableToReadPDF, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
                else
                {
                    iPrintWizard.Print(PrintMode.Printer);
                }
                InvalidateAllControls();
            }
        }

        protected virtual ISession GetSessionToPrint()
        {
            ISession iSession;
            // In preview view the loaded session is printed after a temporary save. Otherwise a
            // new IMP session named after the current protocol is created and filled with the
            // current data.
            IExportHelpers interface2 = this.suiteControl.Database.GetInterface<IExportHelpers>();
            try
            {
                if (this.logicManager.ViewState == TitanViewState.PreviewView)
                {
                    // The loaded session's platform and firmware version are copied to the
                    // database before the temporary save.
                    string platform = TestDataManager.Instance().iSession.Platform;
                    string firmwareVersion = TestDataManager.Instance().iSession.FirmwareVersion;
                    this.suiteControl.Database.Platform = platform;
                    this.suiteControl.Database.PlatformVersion = firmwareVersion;
                    this.logicManager.SaveTemporary(TestDataManager.Instance().iSession);
                    return TestDataManager.Instance().iSession;
                }
                iSession = interface2.NewSession(this.logicManager.CurrentProtocolName, ModuleId.IMP);
                this.logicManager.Save(iSession);
            }
            catch (Exception)
            {
                // Any exception, from either path above, ends in a freshly created session. If the
                // non-preview path fails after NewSession, this creates a second session.
                iSession = interface2.NewSession(this.logicManager.CurrentProtocolName, ModuleId.IMP);
                this.logicManager.Save(iSession);
            }
            return iSession;
        }

        /// <summary>
        /// Print current report
        /// </summary>
        /// <param name="sender">Owner of the event</param>
        /// <param name="e">Event arguments</param>
        private void printToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            if (LogicManager.Instance().GetSuiteControl() != null)
            {
                IPrintWizard iPrintWizard = LogicManager.Instance().GetSuiteControl().GetInterface<IPrintWizard>();
                // Unlike the other print paths, this one prints only the single session that
                // GetSessionToPrint returns.
                ISession session = this.GetSessionToPrint();
                ISession[] session_list = new ISession[]
                {
                    session
                };
                iPrintWizard.CurrentSessionsList = SessionConverter.ToStringArray(session_list);
                iPrintWizard.TemplateId = this.logicManager.CurrentSettings.PrintTempletId;
                iPrintWizard.Print(PrintMode.Printer);
                this.InvalidateAllControls();
            }
        }

        private void printPreviewToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            if (LogicManager.Instance().GetSuiteControl() != null)
            {
                IPrintWizard iPrintWizard = LogicManager.Instance().GetSuiteControl().GetInterface<IPrintWizard>();
                List<ISession> sessionList = new List<ISession>();
                foreach (IModule current in this.suiteControl.Modules)
                {
                    sessionList.AddRange(current.Sessions);
                }
                // Same session gathering as Print, but it always opens the print preview and
                // ignores the print-to-file settings.
                iPrintWizard.CurrentSessionsList = SessionConverter.ToStringArray(sessionList);
                iPrintWizard.TemplateId = this.logicManager.CurrentSettings.PrintTempletId;
                iPrintWizard.Print(PrintMode.PrintPreview);           
                this.InvalidateAllControls();
            }
        }

        protected void InvalidateAllControls()
        {
            // Only the first child of mainPanel is examined, and only when it is a ZenveNo
            // TableLayoutPanel.
            if (mainPanel.Controls.Count > 0)
            {
                var mainTable = mainPanel.Controls[0] as ZenveNo.UI.TableLayoutPanel;
                if (mainTable != null)
                {
                    // foreach casts every child to TitanUserControl, so each control in the table
                    // must be one, or an InvalidCastException is thrown.
                    foreach (TitanUserControl titanUserControl in mainTable.Controls)
                    {
                        titanUserControl.InvalidateAll();
                    }
                }
            }
        }

        protected virtual void printlayoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (LogicManager.Instance().GetSuiteControl() != null)
            {
                IPrintWizard iPrintWizard = LogicManager.Instance().GetSuiteControl().GetInterface<IPrintWizard>();
                List<ISession> sessionList = new List<ISession>();
                foreach (IModule current in this.suiteControl.Modules)
                {
                    sessionList.AddRange(current.Sessions);
                }
                iPrintWizard.CurrentSessionsList = SessionConverter.ToStringArray(sessionList);
                iPrintWizard.TemplateId = this.logicManager.CurrentSettings.PrintTempletId;
                // Same as the preview path but opens the wizard's layout mode.
                iPrintWizard.Print(PrintMode.PrintLayout);
                this.InvalidateAllControls();
            }
        }


        #endregion

        #region View drop-down menu related methods

        /// <summary>
        /// First it stops all tests, then views the selected session.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void comboBox2_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // A null sender returns before anything is stopped or loaded, so callers must pass the
            // combo itself.
            if (sender == null)
            {
                return;
            }
            // loadingSessionDone stays false until the session and its settings are fully loaded
            // at the end of this method.
            loadingSessionDone = false;
            ZenveNo.UI.ComboBox comboBox = (ZenveNo.UI.ComboBox)sender;
            // The chosen index is saved first because stopping manual mode can change the combo's
            // selection. It is restored afterwards.
            int selectedIndex = comboBox.SelectedIndex;
            if (radioManual.Checked)
            {
                // In manual mode all tests are stopped and the UI is switched to automatic before
                // any session is loaded.
                logicManager.StopAllTests();
                if (logicManager.IsRunnig(currentSettingsIndex))
                {
                    logicManager.StopManualTest();
                }               
                radioAuto.Checked = true;
                // If automatic mode could not be set, the combo goes back to the current session
                // and the method returns with loadingSessionDone still false.
                if (!radioAuto.Checked)
                {
                    this.sessionComboBox.SelectedIndex = 0;
                    return;
                }
                sessionComboBox.SelectedIndex = selectedIndex;
            }

            // Index 0 reloads the live working session. Any other index opens a stored session.
            if (comboBox.SelectedIndex == 0)
            {
                if (logicManager.LoadActualSession() == true)
                {
                    LoadSettings();
                    sessionComboBox.SelectedIndex = 0;
                    UpdateControlsByState();
                }
                else
                {
                    // If no live session can be restored, the last used protocol is loaded
                    // instead.
                    logicManager.LoadSelectedProtocol(ProtocolSettingsHolder.Instance().GetLastProtocolName());
                }
                CheckForLicense();
                // DisposeAllControlls is false for the live session and true for a stored one.
                logicManager.DisposeAllControlls = false;            
                AddAsterixToProtocolName();
            }
            else
            {
                // The live state is stored locally before a stored session replaces it, so
                // choosing index 0 later can bring it back.
                logicManager.SaveActualSessionLocal();
                List<ISession> sessionList = new List<ISession>(suiteControl.Database.CurrentClient.GetSessions(ModuleId.IMP));
                // Combo index i maps to stored session i-1. Choosing index 3 loads sessions[2].
                // The list is re-read here, so its order must match the one used when the combo
                // was filled.
                ISession session = sessionList[sessionComboBox.SelectedIndex - 1];

                // The report text is cleared so a text from the previous session does not carry
                // over.
                TestDataManager.Instance().Report = "";
                try
                {
                    logicManager.Load(session);
                }
                catch (NullReferenceException)
                {
                    ImpConstants.IMPMessageBox(this, Resources.str_CannotLoadSession, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // If the stored session cannot be loaded, the live session is restored and the
                    // combo is pointed back at it.
                    if (logicManager.LoadActualSession() == true)
                    {
                        sessionComboBox.SelectedIndex = 0;
                    }
                }

                LoadSettings();
                InitializeAgeSelector();

                // The stored session's protocol name is appended to the protocol combo and
                // selected. Add appends an entry each time, even if that name is already listed.
                int index = protocolComboBox.Items.Add(logicManager.CurrentSettings.name);
                protocolComboBox.SelectedIndex = index;
                logicManager.DisposeAllControlls = true;
            }            
            UpdateControlsByState();
            UpdateTestButtons();
            loadingSessionDone = true;
        }

        #endregion

        #region Probe dropdown related methods

        /// <summary>
        /// Probe status event handler. Updates UI elements that are affected by probe status.
        /// </summary>
        /// <param name="probeStatus"></param>
        private void MainImpControl_ProbeStatusEvent(ProbeStatus probeStatus)
        {
            // Probe events can arrive off the UI thread. The handler re-posts itself with the
            // status and returns at once.
            if (this.InvokeRequired)
            {
                ProbeStatusHandler probeStatusHandler = new ProbeStatusHandler(MainImpControl_ProbeStatusEvent);
                this.BeginInvoke(probeStatusHandler, new object[]
                {
                    probeStatus
                });
                return;
            }
            // A probe type mismatch shows a warning, clears the test index and refreshes the start
            // button, then returns without recording the status or changing the LED.
            if (probeStatus == ProbeStatus.ProbeTypeDisagree)
            {
                ImpConstants.IMPMessageBox(this, Resources.str_ProbeNotCalibrated, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.testIndex = -1;
                this.UpdateStartbutton();
                return;
            }
            // Settings are reloaded when an open probe is detected, but only outside a combined
            // protocol, outside synchronised playback and when no test has just finished.
            if (probeStatus == ProbeStatus.DetectingStimulus
                && logicManager.CombinedProtocol == false
                && logicManager.TestState != TitanTestState.SyncPlaying
                && this.onTestDone == false)
            {
                this.LoadSettings();

                this.UpdateStartbutton();
            }
            this.probe_Status = probeStatus;
            this.UpdateProbeStatusUIElements(probeStatus);
            // Unplugging the probe during a running test stops all tests.
            if (probeStatus == ProbeStatus.NotConnected && this.logicManager.IsRunnig())
            {
                this.logicManager.StopAllTests();
            }
            // Any disconnect sets HWMaximalConvert's flag. The test-setup menu checks it through
            // CheckNewHWMaximalAvailable.
            if (this.probe_Status == ProbeStatus.NotConnected)
            {
                HWMaximalConvert.NewHWMaximalAvailable = true;
            }
        }

        /// <summary>
        /// Updates UI elements that are affected by probe status.
        /// </summary>
        /// <param name="probeStatus"></param>
        private void UpdateProbeStatusUIElements(ProbeStatus probeStatus)
        {
            ProbeStatus probeStatus2 = probeStatus;
            switch (probeStatus2)
            {
                // Open probe: right ear shows blinking green, left shows steady green, so the two
                // sides can be told apart.
                case ProbeStatus.DetectingStimulus:
                    if (this.logicManager.Earside == EarSide.Right)
                    {
                        this.statusLED1.StatusColor = StatusLED.StatusColors.GreenBlink;
                    }
                    else
                    {
                        this.statusLED1.StatusColor = StatusLED.StatusColors.Green;
                    }
                    this.labelProbeStatus.Text = Resources.str_Open;
                    return;

                // Blocked, leaking and too-noisy states all use red and differ only in the label
                // text.
                case ProbeStatus.ProbeTipBlocked:
                    this.statusLED1.StatusColor = StatusLED.StatusColors.Red;
                    this.labelProbeStatus.Text = Resources.srt_Blocking;
                    return;

                case ProbeStatus.ProbeTipLeaking:
                    this.statusLED1.StatusColor = StatusLED.StatusColors.Red;
                    this.labelProbeStatus.Text = Resources.str_Leaking;
                    return;

                // In-ear and measuring share the same blue LED and label.
                case ProbeStatus.ProbeTipInEar:
                case ProbeStatus.Measuring:
                    this.statusLED1.StatusColor = StatusLED.StatusColors.Blue;
                    this.labelProbeStatus.Text = Resources.str_InEar;
                    return;

                case ProbeStatus.NotConnected:
                    this.statusLED1.StatusColor = StatusLED.StatusColors.Gray;
                    this.labelProbeStatus.Text = Resources.str_NoProbe;
                    return;

                case ProbeStatus.BackgroundNoiseTooHigh:
                    this.statusLED1.StatusColor = StatusLED.StatusColors.Red;
                    this.labelProbeStatus.Text = Resources.str_TooNoisy;
                    return;


                // Any other status is shown like an open probe, with the same ear-dependent green.
                default:
                    if (this.logicManager.Earside == EarSide.Right)
                    {
                        this.statusLED1.StatusColor = StatusLED.StatusColors.GreenBlink;
                    }
                    else
                    {
                        this.statusLED1.StatusColor = StatusLED.StatusColors.Green;
                    }
                    this.labelProbeStatus.Text = Resources.str_Open;
                    return;
            }
        }


        #endregion

        #region Test setup menu related functions

        /// <summary>
        /// If the test setup menu closed with OK buton it will save it.
        /// </summary>
        /// <param name="sender">Owner of the event</param>
        /// <param name="e">Eent arguments</param>
        private void testSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The reflex zoom window is closed and the hardware-maximum flag is checked before the
            // designer opens.
            this.CloseReflexZoomForm();
            this.CheckNewHWMaximalAvailable();
            // In manual mode the tests are stopped and saving is offered. Here No and Cancel both
            // just skip saving and do not abort.
            if (this.radioManual.Checked)
            {
                this.logicManager.StopAllTests();
                this.logicManager.StopManualTest();

                    if (!this.logicManager.IsSimulatiomHardware() && TestDataManager.Instance().HasData() && this.logicManager.ViewState == TitanViewState.EditView && this.logicManager.CurrentSettings != null)
                    {
                        DialogResult dialogResult = ImpConstants.IMPMessageBox(this, Resources.str_SaveBeforeProtocolChange, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (dialogResult == DialogResult.Yes)
                        {
                            this.Save();
                        }
                    }
                    // autoRadioValideState is turned off only while automatic mode is forced, then
                    // turned back on. If manual is still checked afterwards, the setup dialog is
                    // not opened.
                    this.autoRadioValideState = false;
                    this.radioAuto.Checked = true;
                    this.autoRadioValideState = true;
                    if (this.radioManual.Checked)
                    {
                        return;
                    }               
            }

            // Unsaved edit-view data on real hardware is offered for saving again here. Cancel
            // aborts before the designer opens, and No opens it without saving.
            if (!this.logicManager.IsSimulatiomHardware() && TestDataManager.Instance().HasData() && this.logicManager.ViewState == TitanViewState.EditView && this.logicManager.CurrentSettings != null)
            {
                DialogResult dialogResult2 = ImpConstants.IMPMessageBox(this, Resources.str_SaveBeforeProtocolChange, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                switch (dialogResult2)
                {
                    case DialogResult.Cancel:
                        return;
                    case DialogResult.Yes:
                        this.Save();
                        break;
                }
            }
            TestProtocolDesignerDialog testProtocolDesignerDialog = new TestProtocolDesignerDialog(logicManager.GetSuiteControl());
            testProtocolDesignerDialog.panelExports = this.PanelExports;
            DialogResult dialogResult3 = testProtocolDesignerDialog.ShowDialog();            

            // Apply counts like OK even if the dialog was then cancelled, so applied panel exports
            // are taken over and the protocol named in the dialog's combo is loaded.
            if (dialogResult3 == DialogResult.OK || testProtocolDesignerDialog.HasApplyBeenPressed)
            {
                this.SuspendLayout();
                this.PanelExports = testProtocolDesignerDialog.panelExports;
                this.ResumeLayout();
                if (testProtocolDesignerDialog.testComboBox.Text != "")
                {
                    ZALNERO.Titan.Suite.Impedance.ImpTestLogic.LogicManager.Instance().LoadSelectedProtocol(testProtocolDesignerDialog.testComboBox.Text);
                }
            }
            else
            {
                // Without OK or Apply, the combo is refilled and the protocol in use is selected
                // again if it still exists.
                this.ReadProtocolCombo();
                int protocolIndex = -1;
                if (this.currentSettings != null)
                {
                    protocolIndex = this.protocolComboBox.FindStringExact(this.currentSettings.name);
                }
                // protocolIndex is 0 or more only when currentSettings was not null, so name is
                // safe to read here.
                if (protocolIndex >= 0 && this.currentSettings.name != "")
                {
                    this.protocolComboBox.SelectedIndex = protocolIndex;
                }
                else
                {
                    // If the protocol in use is gone or unnamed, the UI and the logic manager are
                    // cleared and the first listed protocol is selected. This selection is made
                    // from code, so it does not raise SelectionChangeCommitted.
                    this.protocolComboBox.Items.Clear();
                    this.Reset();
                    this.logicManager.ClearAll();
                    this.ReadProtocolCombo();
                    if (this.protocolComboBox.Items.Count > 0)
                    {
                        this.protocolComboBox.SelectedIndex = 0;
                    }
                }
            }
            ClearHasBeenInManualMode();
        }

        /// <summary>
        /// Close event. System default or overriden in child classes.
        /// </summary>
        /// <param name="sender">Owner of the event</param>
        /// <param name="e">Event arguments</param>
        public virtual void exitToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            
        }
        #endregion
    }
}
