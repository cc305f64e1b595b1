/*
 * Keeps the impedance module's main screen in step with the logic manager's test state and view
 * state, and turns keyboard input into module actions. UpdateControlsByState sets which buttons,
 * combos and menu items are enabled. Save output goes through EnabledSaveButton, which forces
 * saving off on simulated hardware. The settings, protocol-visibility and general-setup dialogs
 * write their results back into the logic manager, the settings holder or the suite control.
 * CheckForLicense gates test buttons and panels by license. ProcessCmdKey intercepts key-down
 * messages and hands them to KeyHandle, which maps Space, arrows, letters and Ctrl shortcuts onto
 * the same handlers the buttons use.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ManualSettings;
using ZALNERO.Titan.Suite.Impedance.ManualTestInfo;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZenveNo.ModuleControlInterface;
using ZenveNo.DatabaseInterface;
using ZenveNo.UI;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface.IMP;
using ZALNERO.Titan.Suite.Impedance.TestSettingsUI;
using ImpUIControls;

namespace ZALNERO.Titan.Suite.Impedance.Main
{
    /// <summary>
    /// The main user interface for the IMP module
    /// </summary>
    public partial class MainImpControl : GradientUserControl, IModule, ISettingObserver, ISessionObserver, IModuleSync, IPressureData, IModuleCombined
    {
        /// <summary>
        /// Has three exclusive branches. A running test locks the screen. A stopped preview, or any
        /// view while SyncListening, gives a review layout. Every other state is the idle layout,
        /// which depends on the view and on whether TestDataManager holds data. Call it after any
        /// state change, because nothing else here reapplies these flags.
        /// </summary>
        protected virtual void UpdateControlsByState()
        {
            // While playing, every control that could change protocol, session, ear, mode or age
            // is disabled. viewButton still follows hasCombinedView, so the single and combined
            // views can be toggled mid-test. startButton is not touched and keeps its previous
            // state.
            if (this.logicManager.TestState == TitanTestState.Playing)
            {
                this.printButton.Enabled = false;
                saveButton.Enabled = false;
                viewButton.Enabled = hasCombinedView;
                menuStrip1.Enabled = false;
                earSelectionButton.Enabled = false;
                setupButton.Enabled = false;
                radioAuto.Enabled = false;
                radioManual.Enabled = false;
                ReportButton.Enabled = false;
                jumptoActual.Enabled = false;
                saveAndExitButton.Enabled = false;
                sessionComboBox.Enabled = false;
                protocolComboBox.Enabled = false;
                //ISO11904-33
                comboBoxAgeSelection.Enabled = false;
                // The outer condition already guarantees Playing, so the progress indicator is
                // always switched on in this branch.
                if (this.logicManager.TestState == TitanTestState.Playing)
                {
                    progressIndicator1.Active = true;
                }
            }
            else if ((this.logicManager.ViewState == TitanViewState.PreviewView
                && this.logicManager.TestState == TitanTestState.Stoped)
                || this.logicManager.TestState == TitanTestState.SyncListening)
            {
                progressIndicator1.Active = false;
                earSelectionButton.Enabled = true;
                this.EnabledSaveButton(false);
                this.printButton.Enabled = true;
                setupButton.Enabled = true;
                radioAuto.Enabled = false;
                radioManual.Enabled = false;
                ReportButton.Enabled = true;
                // jumptoActual, whose tooltip is "go to current session", is enabled only when a
                // previewed session is on screen.
                if (this.logicManager.ViewState == TitanViewState.PreviewView)
                {
                    jumptoActual.Enabled = true ;
                }
                else
                {
                    jumptoActual.Enabled = false ;
                }
                saveAndExitButton.Enabled = true;
                sessionComboBox.Enabled = true;
                protocolComboBox.Enabled = false;
                comboBoxAgeSelection.Enabled = true;
                this.startButton.Enabled = false;
                // The menu is disabled first and re-enabled only in preview. There the setup menu
                // item is hidden while the print items are enabled.
                menuStrip1.Enabled = false;

                viewButton.Enabled = hasCombinedView;
                if (this.logicManager.ViewState == TitanViewState.PreviewView)
                {
                    menuStrip1.Enabled = true;
                    setupToolStripMenuItem1.Available = false;
                    printToolStripMenuItem3.Enabled = true;
                    printPreviewToolStripMenuItem2.Enabled = true;
                }
            }
            else
            {
                // Idle layout, reached for any state that is neither Playing, stopped preview nor
                // SyncListening, for example Stoped in EditView. Start is offered only in
                // EditView.
                if (this.logicManager.ViewState == TitanViewState.EditView)
                {
                    this.startButton.Enabled = true;
                }
                else
                {
                    this.startButton.Enabled = false;
                }
                progressIndicator1.Active = false;
                earSelectionButton.Enabled = true;
                EnabledSaveButton(true);
                this.printButton.Enabled = true;
                setupButton.Enabled = true;
                ReportButton.Enabled = true;
                jumptoActual.Enabled = false;
                saveAndExitButton.Enabled = true;
                sessionComboBox.Enabled = true;
                // The protocol and age combos are enabled here and then disabled again outside
                // EditView. The net result is that they can only be changed in EditView.
                protocolComboBox.Enabled = true;
                //ISO11904-33
                comboBoxAgeSelection.Enabled = true;
                if (this.logicManager.ViewState != TitanViewState.EditView)
                { //no change
                    protocolComboBox.Enabled = false;
                    comboBoxAgeSelection.Enabled = false;
                }
                sessionComboBox.Enabled = true;
                if (this.logicManager.ViewState == TitanViewState.EditView)
                {
                    this.radioAuto.Enabled = true;
                    this.radioManual.Enabled = true;
                    // Playing was already handled by the first branch, so in practice this sets
                    // the indicator off.
                    if (this.logicManager.TestState == TitanTestState.Playing)
                    {
                        progressIndicator1.Active = true;
                    }
                    else
                    {
                        progressIndicator1.Active = false;
                    }
                }
                else
                {
                    this.radioAuto.Enabled = false;
                    this.radioManual.Enabled = false;
                    progressIndicator1.Active = false;
                }
                // Whether measured data exists decides print, print menu items and save. It
                // overrides the unconditional printButton enable a few lines above.
                bool hasData = TestDataManager.Instance().HasData();
                printButton.Enabled = hasData;

                // In preview, save follows hasData only while SyncListening. Otherwise saveButton
                // is switched off directly, bypassing the simulation check. Outside preview, save
                // follows hasData through EnabledSaveButton.
                if (this.logicManager.ViewState == TitanViewState.PreviewView)
                {
                    //set test results to complete
                    if (this.logicManager.TestState == TitanTestState.SyncListening)
                    {
                        //end of the test must enable to print and save in the last print window
                        EnabledSaveButton(hasData);
                    }
                    else
                    {
                        saveButton.Enabled = false;
                    }
                }
                else
                {
                    //Save enabled state when loading
                    EnabledSaveButton(hasData);
                }

                viewButton.Enabled = hasCombinedView;
                menuStrip1.Enabled = true;
                setupToolStripMenuItem1.Available = true;
                // menuStrip1 was just enabled, so the two print menu items always end up matching
                // hasData here.
                if (this.menuStrip1.Enabled == true)
                {
                    printToolStripMenuItem3.Enabled = hasData;
                    printPreviewToolStripMenuItem2.Enabled = hasData;
                }
            }
        }

        /// <summary>
        /// Funnels most save-button updates. When the logic manager reports simulated hardware,
        /// save is disabled whatever the caller asks for. Otherwise the requested value is used.
        /// </summary>
        private void EnabledSaveButton(bool enabled)
        {
            if (this.logicManager.IsSimulatiomHardware())
            {
                this.saveButton.Enabled = false;
            }
            else
            {
                this.saveButton.Enabled = enabled;
            }
        }

        /// <summary>
        /// Clears and refills the protocol combo from settingsHolder's protocol names, in the order
        /// the list returns them. Off the UI thread it queues itself with BeginInvoke and returns
        /// at once, so a background caller continues before the combo is refilled. On the UI thread
        /// the refill is synchronous.
        /// </summary>
        private void ReadProtocolCombo()
        {
            if (InvokeRequired)
            {
                UpdateProtocolCombo d =
                    new UpdateProtocolCombo(ReadProtocolCombo);
                this.BeginInvoke(d);
                return;
            }
            protocolComboBox.Items.Clear();
            List<string> list = settingsHolder.GetNamesOfProtocols();
            foreach (string s in list)
                protocolComboBox.Items.Add(s);
        }

        private void logicManager_protocolEndedEvent()
        {
            
        }

        /// <summary>
        /// Creates a new session for the current client, named from ImpConstants.sessionPreName
        /// plus the current protocol name. The logic manager writes the results into it, and
        /// SafeSave persists it. The last protocol name from ProtocolSettingsHolder is then
        /// reloaded if the combo has any entries, and the report text is cleared.
        /// </summary>
        protected void Save()
        {
            ISession session = suiteControl.Database.CurrentClient.NewSession(ImpConstants.sessionPreName + logicManager.CurrentProtocolName, ModuleId.IMP);
            logicManager.Save(session);
            SafeSave(session);
            if (0 < protocolComboBox.Items.Count)
            {
                logicManager.LoadSelectedProtocol(ProtocolSettingsHolder.Instance().GetLastProtocolName());
            }
            TestDataManager.Instance().Report = "";
        }

        /// <summary>
        /// Only NoAvailableSpaceException is caught and reported in an error message box; the
        /// session is then simply not stored. Any other exception from session.Save propagates to
        /// the caller.
        /// </summary>
        protected void SafeSave(ISession session)
        {
            try
            {
                session.Save();
            }
            catch (NoAvailableSpaceException nase)
            {
                ImpConstants.IMPMessageBox(this, nase.Message,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the settings dialog for the selected protocol. In MenuSetup with a selection and
        /// current settings, it edits the current settings at index 0 as a temporary change. In
        /// ResumtSetup it edits the current settings under their own name, not as temporary. After
        /// the dialog closes, a temporary edit that differs from the stored protocol marks the
        /// combo entry with an asterisk.
        /// </summary>
        private void ShowTempSettingsDialog(TitanSetupState tss)
        {
            string name = "";
            if (protocolComboBox.SelectedItem != null)
            {
                name = protocolComboBox.SelectedItem.ToString();
            }
            TitanSetupState status = tss;
            ProtocolSettings protocolSetting = null;
            // The flag is reset first, so only the MenuSetup path with a selected protocol can
            // leave it true before the dialog opens.
            isTemporaryDialogBox = false;
            switch (tss)
            {
                
                // Both ReadOnly branches below assign identical values, so read-only and editable
                // protocols are handled the same way here.
                case TitanSetupState.MenuSetup:
                    //settings in dialog are the same as in the settings holder
                    //but stops starting 
                    //but changes in check state are changed directly 
                    //we need to remind all observers

                    if (name != "" && logicManager.CurrentSettings != null)
                    {
                        protocolSetting = logicManager.CurrentSettings;
                        if (protocolSetting != null)
                        {
                            if (protocolSetting.ReadOnly)
                            {
                                status = TitanSetupState.MenuSetup;
                                this.currentSettingsIndex = 0;
                                this.isTemporaryDialogBox = true;
                            }
                            else
                            {
                                status = TitanSetupState.MenuSetup;
                                this.currentSettingsIndex = 0;
                                this.isTemporaryDialogBox = true;
                            }
                        }
                    }
                    break;
                // Here the dialog name comes from the settings object rather than the combo text.
                // currentSettingsIndex is left at its current value.
                case TitanSetupState.ResumtSetup:
                    if (logicManager.CurrentSettings != null)
                    {
                        if (this.logicManager.CurrentSettings.ReadOnly)
                        {
                            status = TitanSetupState.ResumtSetup;
                        }
                        protocolSetting = logicManager.CurrentSettings;
                        name = protocolSetting.name;
                        this.isTemporaryDialogBox = false;
                    }
                    break;
            }
            // protocolSetting stays null when there are no current settings, or in MenuSetup when
            // nothing is selected. The dialog receives whatever was chosen above.
            SettingsDialog dialog = new SettingsDialog(protocolSetting, this.currentSettingsIndex, name, status, this.isTemporaryDialogBox);
            dialog.ShowDialog();
            // In MenuSetup the logic manager reloads the same ProtocolSettings object the dialog
            // edited, whatever the dialog result.
            if (tss == TitanSetupState.MenuSetup)
            {
                logicManager.LoadSelectedProtocol(protocolSetting);
            }
            if (name != ""
                && logicManager.CurrentSettings != null
                && this.isTemporaryDialogBox)
            {

                string nameWithOutAsterix = "";
                // TrimEnd strips every trailing asterisk, so "Tymp*" and "Tymp**" both become
                // "Tymp". That clean name is the key into the stored protocol list.
                nameWithOutAsterix = name.TrimEnd(new char[] { '*' });
                ProtocolSettings ps = null;
                if (nameWithOutAsterix != "" && this.settingsHolder.ProtocolSettinsgList.ContainsKey(nameWithOutAsterix))
                {
                    ps = this.settingsHolder.ProtocolSettinsgList[nameWithOutAsterix];
                }
                // The entry is marked only when a stored protocol exists under the clean name and
                // it is not Equal to the current settings. If they match, or no stored protocol is
                // found, the temporary flag is cleared.
                if (ps != null && !ps.Equals(logicManager.CurrentSettings))
                {
                    this.isTemporaryDialogBox = true;
                    AddAsterixToProtocolName();
                }
                else
                {
                    this.isTemporaryDialogBox = false;
                }
            }
        }

        /// <summary>
        /// Replaces the selected combo entry with the logic manager's current protocol name plus
        /// "*". For example, "Standard" becomes "Standard*". The text comes from
        /// CurrentProtocolName, not from the combo entry, so existing asterisks in the entry are
        /// not carried over. Nothing happens unless isTemporaryDialogBox is set.
        /// </summary>
        protected void AddAsterixToProtocolName()
        {
            if (this.isTemporaryDialogBox)
            {
                int index = this.protocolComboBox.SelectedIndex;
                string currentProtocolName = logicManager.CurrentProtocolName;
                currentProtocolName = currentProtocolName + "*";
                protocolComboBox.Items[index] = currentProtocolName;
            }
        }

        /// <summary>
        /// Re-runs itself on the UI thread via BeginInvoke when called from another thread. The
        /// license list is indexed in the same order as TestManager's type list. Each TestButton's
        /// Tag holds that index as an integer string, and an empty Tag counts as index 0.
        /// </summary>
        public virtual void CheckForLicense()
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new CheckForLicenseDelegate(CheckForLicense));
            }
            else
            {
                List<bool> list = LicenseHolder.Instance().GetLicenseList(TestManager.Instance().GetTypeList());
                // Auto mode: each button's enabled, checked and checkbox states all follow its
                // license. An unlicensed test is also removed from the auto run through
                // AutoRunCheckBoxChanged.
                if (!this.isManualSelected)
                {
                    foreach (Control control in this.panel1.Controls)
                    {
                        if (control is TestButton)
                        {
                            int value = 0;
                            if (control.Tag.ToString() != "")
                            {
                                value = Convert.ToInt32(control.Tag.ToString());
                            }
                            // Buttons whose index is not below the license count are left
                            // unchanged.
                            if (value < list.Count)
                            {
                                bool state = list[value];
                                (control as TestButton).Enabled = state;
                                (control as TestButton).Checked = state;
                                (control as TestButton).CheckboxEnabled = state;
                                if (!state)
                                {
                                    logicManager.AutoRunCheckBoxChanged(value, false);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Manual mode only downgrades. A checked button becomes unchecked if
                    // unlicensed; unchecked buttons are never checked here, and Enabled is not
                    // touched.
                    foreach (Control control in this.panel1.Controls)
                    {
                        if (control is TestButton)
                        {
                            int value = 0;
                            if (control.Tag.ToString() != "")
                            {
                                value = Convert.ToInt32(control.Tag.ToString());
                            }
                            if (value < list.Count)
                            {
                                bool state = list[value];
                                if ((control as TestButton).Checked)
                                {
                                    (control as TestButton).Checked = state;
                                }
                            }
                        }
                    }
                }
                // The main panel follows the license of the test at currentSettingsIndex. In
                // manual mode the control at column 0, row 2 of the manual layout follows it too,
                // and both mode radios are re-enabled.
                if (0 <= this.currentSettingsIndex &&  this.currentSettingsIndex < list.Count)
                {
                    this.mainPanel.Enabled = list[this.currentSettingsIndex];
                    if (this.isManualSelected && this.manualTableLayoutPanel.GetControlFromPosition(0, 2) != null)
                    {
                        this.manualTableLayoutPanel.GetControlFromPosition(0, 2).Enabled = list[this.currentSettingsIndex];
                        radioAuto.Enabled = true;
                        radioManual.Enabled = true;
                    }
                }
                // Without the PC-control license, start is disabled last, overriding anything set
                // earlier. This method never re-enables start.
                if (!LicenseHolder.Instance().HasLicenseToPCControl)
                {
                    this.startButton.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Tooltip texts come from the module's resource strings, so they follow the resource
        /// culture.
        /// </summary>
        private void InitializeToolTips()
        {
            this.toolTip1.SetToolTip(this.saveButton, Properties.Resources.str_SaveAndNewSession);
            this.toolTip1.SetToolTip(this.printButton, Properties.Resources.str_Print);
            this.toolTip1.SetToolTip(this.setupButton, Properties.Resources.str_TemporarySetup);
            this.toolTip1.SetToolTip(this.jumptoActual, Properties.Resources.str_GotoCurrentsession);
            this.toolTip1.SetToolTip(this.saveAndExitButton, Properties.Resources.str_SaveAndExit);
            this.toolTip1.SetToolTip(this.protocolComboBox, Properties.Resources.str_ToolTipProtocolList);
            this.toolTip1.SetToolTip(this.sessionComboBox, Properties.Resources.str_HistoricalList);
            this.toolTip1.SetToolTip(this.earSelectionButton, Properties.Resources.str_ChangeEar);
            toolTip1.SetToolTip(this.startButton, Properties.Resources.str_StartTheMeasurement);
            toolTip1.SetToolTip(this.viewButton, Properties.Resources.str_ToggleSingelCombiScreen);
            this.toolTip1.SetToolTip(this.ReportButton, Properties.Resources.str_ReportEditor);
            this.toolTip1.SetToolTip(this.iconButtonAbsorbanceExamples, Properties.Resources.str_ShowHideWBAExamples);
        }

        /// <summary>
        /// Used  to show the protocols on the screen
        /// </summary>
        /// <seealso cref="ShowHideProtocolsDialog"/>
        private void showHideProtocolsMenuItem1_Click(object sender, EventArgs e)
        {
            // Refused while measured data exists in EditView, with an information message instead
            // of the dialog.
            if (TestDataManager.Instance().HasData() && this.logicManager.ViewState == TitanViewState.EditView)
            {
                ImpConstants.IMPMessageBox(this, Properties.Resources.str_CannotEnterShowHideProtocol,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            List<string> protocolListName = settingsHolder.GetNamesOfProtocols();
            ShowHideProtocolsDialog dialog = new ShowHideProtocolsDialog(settingsHolder.GetGroupedProtocolList(),
                protocolListName);
            // After OK, the hidden and shown lists are stored and the combo is rebuilt
            // synchronously, since this runs on the UI thread. If the current protocol is still
            // listed, it is reselected by text and the method returns without reloading or calling
            // UpdateStartbutton.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                settingsHolder.UpdataHiddenProtocolList(dialog.HiddenProtocolList);
                settingsHolder.UpdateShownProtocolList(dialog.ShownProtocolList);
                ReadProtocolCombo();
                foreach (object obj in protocolComboBox.Items)
                {
                    if (obj.ToString() == logicManager.CurrentProtocolName)
                    {
                        protocolComboBox.Text = obj.ToString();
                        return;
                    }
                }
                // If the current protocol was hidden, the first listed protocol is loaded and
                // licenses are rechecked for it. UpdateStartbutton runs in this path even when the
                // combo is now empty.
                if (0 < protocolComboBox.Items.Count)
                {
                    logicManager.LoadSelectedProtocol(protocolComboBox.Items[0].ToString());
                    CheckForLicense();
                }
                UpdateStartbutton();
            }
        }

        /// <summary>
        /// On OK, the print-to-file settings are pushed into suiteControl, and the current ear is
        /// reset to the newly chosen default ear. The print button shows the print-to-file icon
        /// when printing to file is enabled, otherwise the standard print icon.
        /// </summary>
        private void generalSetupToolStripMenuItem1_Click_1(object sender, EventArgs e)
        {
            GeneralSetupDialog2 dialog = new GeneralSetupDialog2();
            dialog.EarSettings = this.earSettings;
            dialog.PrintToFileSettings = this.printToFileSettings;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                printToFileSettings = dialog.PrintToFileSettings;
                suiteControl.PrintFilePath = printToFileSettings.Path;
                suiteControl.PrintToFileEnable = printToFileSettings.Enabled;
                suiteControl.PrintToFileOpenAfterCreation = printToFileSettings.OpenAfterCreation;
                this.earSettings.DefaultEarSide = dialog.EarSide;
                this.earSettings.CurrentEarSide = this.earSettings.DefaultEarSide;
                if (printToFileSettings.Enabled)
                {
                    printButton.Image = printToFileSettings.PrintIcon;
                }
                else
                {
                    printButton.Image = ZenveNo.UI.Properties.Resources.Print_24x24;
                }
            }
        }

        /// <summary>
        /// Mouse clicks other than the left button are ignored. A null argument or non-mouse event
        /// args, as from keyboard or code, pass through. The flag is set before the suite is asked
        /// to save and exit. In manual mode all tests are stopped first.
        /// </summary>
        protected void saveAndExitButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType()== typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            fromSaveAndExitClickEvent = true;

            if (isManualSelected)
                logicManager.StopAllTests();

            ClearHasBeenInManualMode();
            suiteControl.SaveAndExit();
        }

        private void MainImpControl_VisibleChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Only key-down and system-key-down messages are examined; everything else goes straight
        /// to the base class. Tab is always consumed, so it never moves focus between controls
        /// here.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            if (msg.Msg == 0x100 || msg.Msg == 0x104)
            {
                //WM_KEYDOWN or WM_SYSKEYDOWN
                if (keyData == System.Windows.Forms.Keys.Tab)
                {
                    //TAB key handled by us
                    return true;
                }

                // If KeyHandle consumes the key, it stops here. Otherwise default processing lets
                // the focused control, such as a button, receive it.
                if (this.KeyHandle(ref msg, keyData))
                {
                    return true;
                }


                //sending key to button class (for example)
                return base.ProcessCmdKey(ref msg, keyData);
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <returns> handled? </returns>
        private bool KeyHandle(ref System.Windows.Forms.Message message,
            System.Windows.Forms.Keys keyData)
        {
            if (settingsHolder == null)
                return false;
            if (!this.isActivated)
                return false;

            if (logicManager.TestState == TitanTestState.SyncListening)
                return false;

            // Space does nothing in preview. In auto mode it starts a test in EditView and is
            // consumed in any other view too. In manual mode the result depends on the current
            // test type; an out-of-range index returns false.
            if (keyData == System.Windows.Forms.Keys.Space)
            {
                    if (this.logicManager.ViewState != TitanViewState.PreviewView)
                    {
                        if (this.isManualSelected)
                        {
                            if (0 <= this.currentSettingsIndex && this.currentSettingsIndex < this.typeList.Count)
                            {
                                // For manual tympanometry, Space goes to the manual tymp control's
                                // OnSpaceClick and is consumed even when that control is absent.
                                // The manual control list is indexed by the same
                                // currentSettingsIndex as typeList.
                                if (typeList[this.currentSettingsIndex] == TestType.Tympanometry)
                                {
                                    if (0 < this.manualControlList.Count && this.manualControlList[this.currentSettingsIndex] is ManualTympSettings)
                                    {
                                        (manualControlList[this.currentSettingsIndex] as ManualTympSettings).OnSpaceClick();
                                    }
                                    //Select show the error when doing a space click and you have selected manuall teste
                                    return true;//tympsetting is handling
                                }
                                else if (typeList[this.currentSettingsIndex] == TestType.ReflexGrowth || typeList[this.currentSettingsIndex] == TestType.WideBandTympanometry)
                                {
                                    // ReflexGrowth and WideBandTympanometry do not take Space, so
                                    // it falls through to default processing.
                                    return false;
                                }
                                else
                                {
                                    if (this.logicManager.ViewState == TitanViewState.EditView)
                                    {
                                        this.startButton_Click(null, null);
                                    }
                                    return true;
                                }
                            }
                            return false;
                        }
                        else
                        {
                            if (this.logicManager.ViewState == TitanViewState.EditView)
                            {
                                this.startButton_Click(null, null);
                            }
                            return true;
                        }
                    }
                    return false;
            }
            else
            {
                //adjust
                if (logicManager.IsRunnig() || logicManager.IsRunnig(currentSettingsIndex))
                {
                    if (this.logicManager.ViewState == TitanViewState.EditView && this.logicManager.ManualMode)
                    {
                            if (keyData == System.Windows.Forms.Keys.Right)
                            {
                                if (0 <= this.currentSettingsIndex && this.currentSettingsIndex < this.typeList.Count && typeList[this.currentSettingsIndex] == TestType.Tympanometry)
                                {
                                    // Right and Left do not change pressure directly. They post a
                                    // ManualTympTestInfo carrying a pressure-level command string
                                    // to TestManager for the current test index.
                                    ManualTympTestInfo info = new ManualTympTestInfo();
                                    info.ManualPressureLevel = "IncreaseManualPressureLevel";
                                    TestManager.Instance().SetManualTestInfo(this.currentSettingsIndex, info);
                                    return true;
                                }
                                return false;
                            }
                            else if (keyData == System.Windows.Forms.Keys.Left)
                            {
                                if (this.logicManager.ViewState == TitanViewState.EditView && this.logicManager.ManualMode && 0 <= this.currentSettingsIndex && this.currentSettingsIndex < this.typeList.Count && typeList[this.currentSettingsIndex] == TestType.Tympanometry)
                                {
                                    ManualTympTestInfo info = new ManualTympTestInfo();
                                    info.ManualPressureLevel = "DecreaseManualPressureLevel";
                                    TestManager.Instance().SetManualTestInfo(this.currentSettingsIndex, info);
                                    return true;
                                }
                                return false;
                            }
                            else if (keyData == System.Windows.Forms.Keys.M)
                            {
                                if (this.logicManager.ViewState == TitanViewState.EditView && this.logicManager.ManualMode && 0 <= this.currentSettingsIndex && this.currentSettingsIndex < this.typeList.Count && typeList[this.currentSettingsIndex] == TestType.Tympanometry)
                                {
                                    // M toggles the mode radios. Switching back to auto stops all
                                    // tests and blocks the UI thread for 100 ms before checking
                                    // radioAuto.
                                    if (this.radioAuto.Checked)
                                    {
                                        this.radioManual.Checked = true;
                                    }
                                    else
                                    {
                                        this.logicManager.StopAllTests();
                                        System.Threading.Thread.Sleep(100);
                                        this.radioAuto.Checked = true;
                                    }
                                    return true;
                                }
                                return false;
                            }
                    }
                    else
                    {
                        return false;
                    }
                }
                //Don't take any shortcuts if the test is runnig it will destroy the logic
                if (keyData.ToString() == "S, Control")
                {
                    //Shortcut for save handler code
                    if (logicManager.TestState != TitanTestState.SyncListening &&
                        logicManager.ViewState == TitanViewState.EditView &&
                        !logicManager.IsSimulatiomHardware())
                        saveButton_Click(null, null);
                    return true;
                }
                // Ctrl+P prints only when data exists and the module is not SyncListening.
                // Otherwise the key is passed on.
                if (keyData.ToString() == "P, Control")
                {
                    //Shortcut for print  handler code
                    if (logicManager.TestState != TitanTestState.SyncListening && TestDataManager.Instance().HasData())
                    {
                        this.Print();
                        return true;
                    }
                    return false;
                }
                // Ctrl+N calls comboBox1_SelectionChangeCommitted with null sender and args. That
                // handler must accept nulls for this shortcut to work.
                if (keyData.ToString() == "N, Control")
                {
                    //Shortcut for new handler code
                    if (logicManager.TestState != TitanTestState.SyncListening && logicManager.ViewState == TitanViewState.EditView)
                    {
                        this.comboBox1_SelectionChangeCommitted(null, null);
                        return true;
                    }
                    return false;
                }
                switch (keyData)
                {
                    // None and Return are swallowed. Enter therefore never reaches the focused
                    // control as a click.
                    case System.Windows.Forms.Keys.None:
                        {
                            return true;
                        }
                    case System.Windows.Forms.Keys.Return:
                        {
                            return true;
                        }
                    // Session paging works only after loadingSessionDone. PageUp moves to the
                    // lower index and PageDown to the higher one, then runs the session combo's
                    // commit handler as if the user had chosen it. At index 0, PageUp returns
                    // false; with 3 items at index 2, PageDown checks 3 < 3 and returns false.
                    case System.Windows.Forms.Keys.PageUp:
                        {
                            if (!this.loadingSessionDone)
                            {
                                return false;
                            }
                            if (0 < this.sessionComboBox.SelectedIndex)
                            {
                                this.sessionComboBox.SelectedIndex = this.sessionComboBox.SelectedIndex - 1;
                                this.comboBox2_SelectionChangeCommitted(this.sessionComboBox, null);
                                return true;
                            }
                            return false;
                        }
                    case System.Windows.Forms.Keys.PageDown:
                        {
                            if (!this.loadingSessionDone)
                            {
                                return false;
                            }
                            if (this.sessionComboBox.SelectedIndex + 1 < this.sessionComboBox.Items.Count)
                            {
                                this.sessionComboBox.SelectedIndex = this.sessionComboBox.SelectedIndex + 1;
                                this.comboBox2_SelectionChangeCommitted(this.sessionComboBox, null);
                                return true;
                            }
                            return false;
                        }
                    // L and R set the ear without any view-state check, so they also work in
                    // preview. They refresh the ear-dependent UI, and in manual tympanometry they
                    // also pass the ear to the manual tymp control. The key is always consumed.
                    case System.Windows.Forms.Keys.L:
                        {
                            earSettings.CurrentEarSide = EarSide.Left;
                            this.ChangeEarSideUpdateUIElements(null);
                            if (this.isManualSelected)
                            {
                                if (0 <= this.currentSettingsIndex && this.currentSettingsIndex < typeList.Count && typeList[this.currentSettingsIndex] == TestType.Tympanometry)
                                {
                                    if (0 < this.manualControlList.Count && this.manualControlList[this.currentSettingsIndex] is ManualTympSettings)
                                    {
                                        (manualControlList[this.currentSettingsIndex] as ManualTympSettings).ChanceSelectedEar(EarSide.Left);
                                    }
                                }
                            }
                            return true;
                        }
                    case System.Windows.Forms.Keys.R:
                        {
                            earSettings.CurrentEarSide = EarSide.Right;
                            this.ChangeEarSideUpdateUIElements(null);
                            if (this.isManualSelected)
                            {
                                if (0 <= this.currentSettingsIndex && this.currentSettingsIndex < typeList.Count && typeList[this.currentSettingsIndex] == TestType.Tympanometry)
                                {
                                    if (0 < this.manualControlList.Count && this.manualControlList[this.currentSettingsIndex] is ManualTympSettings)
                                    {
                                        (manualControlList[this.currentSettingsIndex] as ManualTympSettings).ChanceSelectedEar(EarSide.Right);
                                    }
                                }
                            }
                            return true;
                        }
                    // Outside a running test, M toggles auto/manual only in EditView while
                    // stopped. It uses the same stop-and-wait sequence when returning to auto.
                    case System.Windows.Forms.Keys.M:
                        {
                            if (logicManager.ViewState == TitanViewState.PreviewView)
                                return false;
                            if (this.logicManager.ViewState == TitanViewState.EditView && logicManager.TestState == TitanTestState.Stoped)
                            {
                                if (this.radioAuto.Checked)
                                {
                                    this.radioManual.Checked = true;
                                }
                                else
                                {
                                    this.logicManager.StopAllTests();
                                    System.Threading.Thread.Sleep(100);
                                    this.radioAuto.Checked = true;
                                }
                                return true;
                            }
                            return false;
                        }
                    // A works only in auto-mode EditView. It flips a shared flag and applies it to
                    // every TestButton's Checked state, so successive presses alternate between
                    // select-all and clear-all.
                    case System.Windows.Forms.Keys.A:
                        {
                            if (this.logicManager.ViewState == TitanViewState.EditView && !this.logicManager.ManualMode)
                            {
                                this.isSelectAllHotkeys = !this.isSelectAllHotkeys;
                                foreach (Control control in this.panel1.Controls)
                                {
                                    if (control is TestButton)
                                    {
                                        (control as TestButton).Checked = this.isSelectAllHotkeys;
                                    }
                                }
                                return true;
                            }
                            return false;
                        }
                    // P releases pressure through the manual tymp control, only in manual-mode
                    // EditView tympanometry. The key is consumed even if that control is absent.
                    case System.Windows.Forms.Keys.P:
                        {
                            if (this.logicManager.ViewState == TitanViewState.EditView && this.logicManager.ManualMode && 0 <= this.currentSettingsIndex && this.currentSettingsIndex < typeList.Count && typeList[this.currentSettingsIndex] == TestType.Tympanometry)
                            {
                                if (0 < this.manualControlList.Count && this.manualControlList[this.currentSettingsIndex] is ManualTympSettings)
                                {
                                    (manualControlList[this.currentSettingsIndex] as ManualTympSettings).OnReleasePressure();
                                }
                                return true;
                            }
                            return false;
                        }
                    // T opens the setup through the setup button's click handler, with no state
                    // check in this method.
                    case System.Windows.Forms.Keys.T:
                        {
                            setupButton_Click(null, null);
                            return true;
                        }
                    // Up and Down are delegated to ArrowKeyDown, whose result decides whether the
                    // key is consumed.
                    case System.Windows.Forms.Keys.Up:
                        {
                            return this.ArrowKeyDown(true);
                        }
                    case System.Windows.Forms.Keys.Down:
                        {
                            return this.ArrowKeyDown(false);
                        }
                    default:
                        {
                            return false;
                        }
                }
            }
        }
    }
}
