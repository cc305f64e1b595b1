/*
 * Lets the user step through the test buttons with the arrow keys, export the current protocol
 * settings to an XML file, and reach the manual, password and unlock menus. It also locks or
 * unlocks the setup menus depending on whether a suite password is set. ShowTest selects a test
 * index and lays out the auto/manual panels by test type. IsReadOnlyReport decides whether the
 * selected session may still be edited. currentSettingsIndex, logicManager and suiteControl carry
 * the state these members share.
 */
using System;
using System.IO;
using System.Windows.Forms;


using ImpEnum = ZALNERO.Titan.Suite.Impedance.Enums;
using ZenveNo.UI;
using ZALNERO.Titan.Suite.Impedance.ControlMessage;
using ZenveNo.ModuleControlInterface;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;

using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;

namespace ZALNERO.Titan.Suite.Impedance.Main
{
    public partial class MainImpControl : GradientUserControl, IModule, ISettingObserver, ISessionObserver, IModuleSync, ZenveNo.GeneralSuiteAndModuleInterface.IMP.IPressureData, IModuleCombined
    {
        /// <summary>
        /// Selects the neighbouring test button by calling OnTestClick on it. If the neighbour
        /// index falls outside panel1's controls, it goes back to button 0 in both directions. For
        /// example, with 5 buttons and currentSettingsIndex 4, Down tests index 5, which is not
        /// below 5, so button 0 is selected; Up from index 0 also lands on 0. Returns false only
        /// when there are no buttons, and true otherwise, even when GetTestButton yields null.
        /// </summary>
        bool ArrowKeyDown(bool isArrowUp)
        {
            if (panel1.Controls.Count == 0)
                return false;

            if (isArrowUp)
            {
                if (0 <= (currentSettingsIndex - 1) && (currentSettingsIndex - 1) < panel1.Controls.Count)
                {
                    TestButton btn = GetTestButton(currentSettingsIndex - 1);
                    if (btn != null)
                        OnTestClick(btn, null);
                }
                else
                {
                    TestButton btn = GetTestButton(0);
                    if (btn != null)
                        OnTestClick(btn, null);
                }
            }
            else
            {
                if (0 <= (currentSettingsIndex + 1) && (currentSettingsIndex + 1) < panel1.Controls.Count)
                {
                    TestButton btn = GetTestButton(currentSettingsIndex + 1);
                    if (btn != null)
                        OnTestClick(btn, null);
                }
                else
                {
                    TestButton btn = GetTestButton(0);
                    if (btn != null)
                        OnTestClick(btn, null);
                }
            }
            return true;
        }

        /// <summary>
        /// When no message loop is running on this thread, the message is passed to
        /// PreProcessMessage first. KeyHandle then gets a chance to consume the key; returning true
        /// stops further preview processing.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            if (!Application.MessageLoop)
                PreProcessMessage(ref m);

            if(KeyHandle(ref m, Keys.None))
                return true;

            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// Rejects an empty path and any path that contains one of the three settings file names.
        /// Contains is a case-sensitive substring test, so a name such as "CopyOfSuiteSettings.xml"
        /// is also refused.
        /// </summary>
        bool IsLegalName(string p)
        {
            if (p == "")
                return false;
            if (p.Contains("ImpUserSettings.xml"))
                return false;
            if ( p.Contains("SuiteSettings.xml"))
                return false;

            if (p.Contains("ImpFactorySettings.xml"))
                return false;

            return true;
        }

        void Export()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
            saveFileDialog.DefaultExt = "xml";
            saveFileDialog.Title = Impedance.Properties.Resources.textExportTitle;
            saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            saveFileDialog.OverwritePrompt = true;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CheckPathExists = true;
            saveFileDialog.CheckFileExists = false;


            // result starts as None and the dialog's FileName starts empty, so the dialog is
            // always shown at least once. It is shown again until a legal name is chosen or the
            // user cancels, with a warning after each illegal choice.
            DialogResult result = DialogResult.None;
            while (!IsLegalName(saveFileDialog.FileName) && result != DialogResult.Cancel)
            {
                result = saveFileDialog.ShowDialog();
                if (!IsLegalName(saveFileDialog.FileName) && result != DialogResult.Cancel)
                    ImpCommon.ImpConstants.IMPMessageBox(
                        this,
                        Impedance.Properties.Resources.textIlligalFileName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
            }

            // Only an OK result writes anything; a cancel ends the export silently.
            if (result == DialogResult.OK)
            {
                try
                {
                    ZenveNo.DatabaseInterface.IExportHelpers ieh = suiteControl.Database.GetInterface<ZenveNo.DatabaseInterface.IExportHelpers>();

                    // A fresh export session is named after the current protocol and tagged with
                    // the IMP module id, then filled by logicManager.Save before it is exported.
                    ZenveNo.DatabaseInterface.ISession isess = ieh.NewSession(logicManager.CurrentProtocolName, ZenveNo.DatabaseInterface.ModuleId.IMP);

                    logicManager.Save(isess);

                    Stream strm = ieh.ExportCurrentSession(isess);

                    // FileMode.Create replaces an existing file, which the dialog has already
                    // asked the user to confirm.
                    using (FileStream fs = new FileStream(saveFileDialog.FileName, FileMode.Create))
                    {
                        // The exported stream is rewound because its position may be at the end
                        // after being written; copying without this could produce an empty file.
                        strm.Position = 0;
                        ZenveNo.Logic.Tools.IO.StreamTools.Copy(strm, fs);
                        fs.Close();
                    }
                }
                catch
                {
                    ImpCommon.ImpConstants.IMPMessageBox(
                        this,
                        Impedance.Properties.Resources.textErrorWritingFile,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
        }
        private void exportToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Export();
        }

        private void operationManualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The instructions shown depend on the region code currently selected in the settings.
            suiteControl.ShowInstructions(settingsHolder.SelectedRegionCode);
        }

        private void additionalInformationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            suiteControl.ShowAdditionalInformation();
        }

        private void changePasswordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.suiteControl.PasswordDialog();
        }

        private void unlockProtectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            passwordProtection.ShowUnlockDialog();
        }

        /// <summary>
        /// The password argument is not used; protection is switched on whenever the suite password
        /// is non-empty and off otherwise.
        /// </summary>
        void passwordProtection_PasswordChanged(string password)
        {
            if (suiteControl.Password.Length > 0)
            {
                PasswordProtect(true);
                return;
            }
            else
            {
                PasswordProtect(false);
            }
        }

        /// <summary>
        /// Does nothing while the menu strip is disabled. It first restores the unlocked state:
        /// unlock item disabled, setup items enabled. Only when a suite password exists does
        /// protect take effect, disabling the setup items and enabling the unlock item. With an
        /// empty password the menus stay open even if protect is true.
        /// </summary>
        private void PasswordProtect(bool protect)
        {
            if (!this.menuStrip1.Enabled)
                return;

            try
            {
                unlockProtectionToolStripMenuItem.Enabled = false;

                testSetupToolStripMenuItem.Enabled = true;
                showHideProtocolsMenuItem1.Enabled = true;
                generalSetupToolStripMenuItem1.Enabled = true;

                if (suiteControl.Password.Length > 0)
                {
                    unlockProtectionToolStripMenuItem.Enabled = protect;

                    testSetupToolStripMenuItem.Enabled = !protect;
                    showHideProtocolsMenuItem1.Enabled = !protect;
                    generalSetupToolStripMenuItem1.Enabled = !protect;
                }
            }
            catch { 
                //Ignore errors
            }
        }
        private void comboBoxAgeSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The displayed item text is mapped to an age category, so the combo box entries must
            // match the keys WBTAgeGroupDictionary understands.
            var item = comboBoxAgeSelection.SelectedItem.ToString();
            ImpEnum.AgeCategory category = WBTAgeGroupDictionary.GetAgeCategoryEnum(item);
            this.logicManager.SetClientAgeCategory(category);
        }

        private void iconButtonAbsorbanceExamples_Click(object sender, EventArgs e)
        {
            // Mouse clicks other than left-button clicks are ignored; null or non-mouse event
            // arguments, such as keyboard activation, go through.
            if (e != null && e.GetType() == typeof(MouseEventArgs))
            {
                var mouseArgs = (MouseEventArgs)e;
                if (mouseArgs.Button != MouseButtons.Left)
                    return;
            }

            // The message is sent to the test observer with ShowExamples set to false.
            ShowWBAExampelsMessage sendMessage = new ShowWBAExampelsMessage();
            sendMessage.ShowExamples = false;
            testObs.SendMessageToControl(sendMessage);
        }

        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
            //ignore
        }

        private void leftTableLayoutPanel_Paint(object sender, PaintEventArgs e)
        {

        }

        #region IModule Members

        /// <summary>
        /// Write-only; the value is only stored in applyRegionalCode here.
        /// </summary>
        public bool ApplyRegionCode
        {
            set
            {
                this.applyRegionalCode = value;
            }
        }

        public void StopModule()
        {
            // Stops every test before refreshing the controls, so the refresh sees the stopped
            // state.
            this.logicManager.StopAllTests();
            UpdateControlsByState();
        }

        /// <summary>
        /// side and protocolGuid are not used. The index is written to the field, the TestObserver
        /// singleton and logicManager before the settings are looked up. All three therefore
        /// already point at the new index if the method returns early because no settings exist for
        /// it.
        /// </summary>
        public void ShowTest(ZenveNo.GeneralHardware.DeviceSync.Side side, Guid protocolGuid, int testIndex)
        {
            currentSettingsIndex = testIndex; 
            ZALNERO.Titan.Suite.Impedance.TestObserver.Instance().SetTestIndex(currentSettingsIndex);

            this.logicManager.CurrentSettingsIndex = currentSettingsIndex;
            ZALNERO.Titan.Suite.Impedance.ImpSettingsData.TestSettings test = this.logicManager.GetTestSettings(currentSettingsIndex);
            if (test == null)
            {
                return;
            }

            // A Pause test shows its media and comment in a modal dialog, but only when the module
            // is activated and in automatic mode. The dialog is held in icloseDialog only while it
            // is open.
            if (
                test.Testtype == Impedance.Enums.TestType.Pause
                && isActivated
                && !isManualSelected 
                )
            {
                PauseTestDialog ptd = new PauseTestDialog(
                    ((ZALNERO.Titan.Suite.Impedance.ImpSettingsData.PauseSettings)test).MediaPath
                    , ((ZALNERO.Titan.Suite.Impedance.ImpSettingsData.PauseSettings)test).Comment
                    );

                icloseDialog = ptd;
                ptd.ShowDialog();
                icloseDialog = null;
            }

            // Combined view swaps in the combined test button only when combinedPanel exists;
            // otherwise the normal manual group layout is restored.
            if (this.isCombinedView && runInCombinedView && !(combinedPanel == null))
            { // show testbutton
                SetCombinedViewButton(true);
            }
            else
            {
                if (this.manuelMenuGroupBox.Controls.Count > 3)
                {
                    //Remove when running a new test (in combined mode testbuttons are swapped)
                    this.manuelMenuGroupBox.Controls.RemoveAt(3);
                }

                // In automatic mode the left layout's second row is reset to the standard manual
                // group height, and the code below may change it again.
                if (this.isManualSelected)
                {
                    LoadManualControl(manualControlList[currentSettingsIndex], test.Testtype);
                }
                else
                {
                    this.leftTableLayoutPanel.RowStyles[1].Height = manualGroupBoxHeight; 
                }  
                SetCombinedViewButton(false);
            }

            // In manual mode the type-dependent layout below is skipped entirely.
            if (this.isManualSelected)
            {
                LoadManualControl(manualControlList[currentSettingsIndex], test.Testtype);
                return;
            }

            // Tympanometry and reflex tests show both control sets, with manual rows of 28 and 40
            // and a left row of 70.
            if (test.Testtype == Impedance.Enums.TestType.Tympanometry ||
                test.Testtype == Impedance.Enums.TestType.ReflexThreshold ||
                test.Testtype == Impedance.Enums.TestType.ReflexGrowth)
            {
                ShowAutoManualControls(true, true);
                this.manualTableLayoutPanel.RowStyles[0].Height = 28;
                this.manualTableLayoutPanel.RowStyles[1].Height = 40;
                this.leftTableLayoutPanel.RowStyles[1].Height = 70;
                return;
            }
            //SFCTwoFreq
            else if (test.Testtype == Impedance.Enums.TestType.WideBandAbsorbance)
            {
                // Wide-band absorbance hides the first control set and collapses the first manual
                // row to 0.
                ShowAutoManualControls(false, true);
                this.manualTableLayoutPanel.RowStyles[0].Height = 0;
                this.manualTableLayoutPanel.RowStyles[1].Height = 60;
                this.leftTableLayoutPanel.RowStyles[1].Height = 60;
                return;
            }
            else
            {
                // All other types keep the first manual row and collapse the second. They then
                // fall through to decide whether the manual group is shown at all.
                this.manualTableLayoutPanel.RowStyles[0].Height = 28;
                this.manualTableLayoutPanel.RowStyles[1].Height = 0;
            }
                /*
                 * Check if the protocol contains wet resistance or any other test the requires manual input
                 */
                if (test.Testtype == Impedance.Enums.TestType.ClassificationPredictors ||
                    test.Testtype == Impedance.Enums.TestType.ResearchData ||
                    test.Testtype == Impedance.Enums.TestType.WideBandReflex ||
                    test.Testtype == Impedance.Enums.TestType.NoTest ||
                    test.Testtype == Impedance.Enums.TestType.Pause)
                {
                    // These types need no auto/manual controls, so the whole group row is
                    // collapsed to 0.
                    ShowAutoManualControls(false, false);
                    this.leftTableLayoutPanel.RowStyles[1].Height = 0;
                }
                else
                {
                    ShowAutoManualControls(true, true);
                    this.leftTableLayoutPanel.RowStyles[1].Height = manualGroupBoxHeight;
                }
        }
        #endregion

        public bool IsReadOnlyReport() 
        {
            if(sessionComboBox.SelectedIndex == 0)//New report
                return false;

            if (this.suiteControl.Database.DatabaseType == ZenveNo.DatabaseInterface.DatabaseType.None)
                return false;

            if(this.suiteControl.Database.DatabaseType == ZenveNo.DatabaseInterface.DatabaseType.RemoteDatabase)
                return false; //May be edited - unsigned sessions

            // DiskDatabase sessions stay editable only on the calendar day their session was created;
            // any later day makes them read-only.
            if (this.suiteControl.Database.DatabaseType == ZenveNo.DatabaseInterface.DatabaseType.DiskDatabase)
            { //only from same day (only local device)
                // Only the calendar dates in local time are compared. For example, a session
                // created at 23:59 becomes read-only at 00:01 the next day.
                DateTime softwareLoadDate = Titan.Suite.Impedance.ImpTestData.TestDataManager.Instance().iSession.CreateDate;
                return !softwareLoadDate.Date.Equals(DateTime.Now.Date);
            }

            // Any other database type makes the report read-only.
            return true;
        }

        public void ReloadProtocols()
        {
            
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The designer components are released only on an explicit Dispose, not from a
            // finalizer.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
    }
}
