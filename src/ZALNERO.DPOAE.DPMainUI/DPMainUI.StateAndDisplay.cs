/*
 * Saves, exports and displays the DPOAE session in the main module control, and switches which
 * buttons, menus and views are available while tests run. Save calls SaveSession, which writes the
 * protocol settings, with fixed acquisition defaults, into the selected session and persists it.
 * Save then reloads the protocol list and starts fresh test records. UpdateButtonState and
 * SetState share buttonStates and buttonStatesIndex: a disable pass records each control's Enabled
 * value, and the next enable pass replays those values in the same order. Test-finished callbacks
 * move onto the UI thread first, then either start the next test or re-enable the interface.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.XPath;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.Logic.Tools;
using ZenveNo.Logic.Tools.IO;
using ZenveNo.ModuleControlInterface;
using ZenveNo.UI;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;
using ProbeStatus = ZALNERO.DPOAE.DPCommon.ProbeStatus;
using ZALNERO.DPOAE.DPSettingsUI;
using ZALNERO.DPOAE.DPTestLogic;
using ZALNERO.DPOAE.UI.DPTestUI;
using ZALNERO.Titan.SuiteControls;
using MessageBox = ZenveNo.UI.MessageBox;
using Timer = System.Windows.Forms.Timer;

#endregion

namespace ZALNERO.DPOAE.DPMainUI
{
    public partial class DPMainUI : GradientUserControl, IModule, IModuleSync, IModuleCombined
    {
        #region Export

        /// <summary>
        /// Writes the selected session's data to a user-chosen XML file. A fresh export session is
        /// built from the selected session's protocol name, stored through the session manager, and
        /// exported to a stream that is copied into the file.
        /// </summary>
        private void Export()
        {
            using (var saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Filter = @"xml files (*.xml)|*.xml|All files (*.*)|*.*";
                saveFileDialog.DefaultExt = @"xml";

                saveFileDialog.Title = Properties.Resources.ExportTitle;
                saveFileDialog.InitialDirectory = Environment.SpecialFolder.Desktop.ToString();
                saveFileDialog.OverwritePrompt = true;
                saveFileDialog.RestoreDirectory = true;

                saveFileDialog.CheckPathExists = true;
                saveFileDialog.CheckFileExists = false;

                saveFileDialog.ValidateNames = true;

                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        // Any exception from the database interface, the export or the file write
                        // ends up in the single error message below; nothing is rethrown.
                        var exportHelpers = suiteControl.Database.GetInterface<IExportHelpers>();
                        var session = exportHelpers.NewSession(dpSessionManager.SelectedSession.ProtocolName, ModuleId.DPOAE);
                        // The new session is stored before ExportCurrentSession is asked for its
                        // stream.
                        DpSessionManager.Instance().SaveISession(session);
                        var stream = exportHelpers.ExportCurrentSession(session);

                        using (var f = new FileStream(saveFileDialog.FileName, FileMode.Create))
                        {
                            // Rewinds the exported stream so the copy starts at its first byte,
                            // wherever the export left the position.
                            stream.Position = 0;
                            StreamTools.Copy(stream, f);
                            f.Close();
                        }
                    }
                    catch
                    {
                        MessageBox.Show(this, Properties.Resources.ErrorSavingSession, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
        }

        #endregion

        #region Save

        /// <summary>
        /// Persists the current session and then resets the module to the saved protocol with empty
        /// test records. saveIsActive stays raised for the whole run and is cleared in finally,
        /// even when an exception escapes.
        /// </summary>
        private void Save()
        {
            // After connection was lost, is not allowed to save data
            if (!changingToSimuliation && logicManager.IsSimulated)
            {
                MessageBox.Show(this, Properties.Resources.UnableToSaveDataInSimulationMode, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            saveIsActive = true;
            try
            {
                // The protocol name is read before the combo box is rebound below, because
                // rebinding replaces SelectedItem.
                var protocolName = ((ProtocolSettings)comboBoxProtocols.SelectedItem).Name;

                // A session without data, or one not saved, returns here, before the protocol list
                // and test records are reset.
                bool saved = false;
                if (dpSessionManager.SelectedSession.HasData())
                {
                    using (splash = new Splash(this, Properties.Resources.Saving))
                    {
                        splash.Show();
                        saved = SaveSession();
                        splash.Close();
                    }
                }
                if (!saved) return;

                // Rebinds to the standard protocols. When a temporary protocol was in use, the
                // protocol it was derived from (OriginalProtocol) is reselected; otherwise the
                // protocol that was selected before the save is reselected by name.
                comboBoxProtocols.DataSource = ProtocolSettingsCollection.Instance().GetStandardProtocolBindingList();
                comboBoxProtocols.Text = logicManager.OriginalProtocol != null ?
                    logicManager.OriginalProtocol.Name : protocolName;

                var protocol = logicManager.OriginalProtocol ?? (ProtocolSettings)comboBoxProtocols.SelectedItem;

                // The same protocol is loaded into the test manager and set for both ears, so left
                // and right start from identical settings.
                LogicManager.Instance().LoadProtocolToTestManager(protocol);
                ProtocolSettingsCollection.Instance().SetProtocolSettings(protocol, EarSide.Left);
                ProtocolSettingsCollection.Instance().SetProtocolSettings(protocol, EarSide.Right);

                dpSessionManager.CreateTestRecords();
                // Clearing OriginalProtocol ends temporary-setup mode; EnterTemporarySetup sets it
                // again on its next run.
                logicManager.OriginalProtocol = null;

                LoadTestButtons();
                roundButtonEar.Enabled = true;
                startButton1.Text = Properties.Resources.Start;
                UpdateButtonState(true);

                // Setting -1 first makes the assignment of 0 a change even when the index already
                // was 0.
                logicManager.GetTestManager.Index = -1;
                logicManager.GetTestManager.Index = 0;

                // Both the protocol and the session settings lose the temporary flag set by
                // EnterTemporarySetup.
                protocol.Temporary = false;
                dpSessionManager.SelectedSession.Settings[0].Settings.Temporary = false;

                // Records the protocol as last selected and writes the protocol collection out.
                ProtocolSettingsCollection.Instance().GlobalProtocolSettings.IdOfLastSelectedProtocol = protocol.Id;
                ProtocolSettingsCollection.Instance().Save();
            }
            finally
            {
                saveIsActive = false;
            }
        }

        #endregion

        #region SelectCurrentSession

        /// <summary>
        /// Selects the first entry of the session list and marks the test manager as not historic.
        /// The call is forwarded synchronously to the UI thread when needed. An empty list leaves
        /// the selection untouched.
        /// </summary>
        private void SelectCurrentSession()
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)SelectCurrentSession);
                return;
            }
            if (sessionListControl1.GetItemCount() <= 0)
            {
                return;
            }
            sessionListControl1.SelectedIndex = 0;
            TestManager.Instance().IsHistoric = false;
        }

        #endregion

        #region DisplayStartButton

        private void DisplayStartButton()
        {
            SetPermissions();
        }

        #endregion

        #region UpdateButtonState

        private void UpdateButtonState(bool enabled)
        {
            // Do not allow set the same state in loop
            if (enabled && buttonStates.Count == 0)
            {
                return;
            }

            // Each pass reads or appends from the start of the recorded list.
            buttonStatesIndex = 0;

            SetState(roundButtonEar, enabled);
            SetState(iconButtonSetup, enabled);
            SetState(iconButtonSave, enabled);
            SetState(iconButtonReport, enabled);
            SetState(iconButtonPrint, enabled);
            SetState(iconButtonExit, enabled);


            if (enabled)
            {
                // Save and Print are recomputed after the restore. Print is allowed for any
                // historic session, and for the current session only when it holds unsaved data.
                iconButtonSave.Enabled = HasUnsavedData;
                iconButtonPrint.Enabled =
                    !dpSessionManager.IsSelectedCurrent() ||
                    ((dpSessionManager.IsSelectedCurrent()) && (HasUnsavedData));
            }

            menuToolStripMenuItem.Enabled = enabled;
            comboBoxProtocols.Enabled = enabled;
            sessionListControl1.Enabled = enabled;


            // Menus, protocol box and session list have no saved state and simply follow the flag.
            UpdatePressureRadioButtons(enabled);

            if (enabled)
            {
                // Clearing after the restore means the next disable pass records a fresh set. Two
                // disable calls in a row append twelve entries, and the enable pass then uses only
                // the first six.
                buttonStates.Clear();
            }
        }

        #endregion

        /// <summary>
        /// The pressure choice is editable only with the peak-pressure license, while enabling, and
        /// before the current test holds data.
        /// </summary>
        private void UpdatePressureRadioButtons(bool enable)
        {
            if((licenseholder.HasLicenseToEditPeakPressure) && enable && 
                (!(dpSessionManager.CurrentTestHasData())))
            {
                radioButtonPeak.Enabled = radioButtonAmbient.Enabled = true;
            }
            else
            {
                radioButtonPeak.Enabled = radioButtonAmbient.Enabled = false;
            }

            // Without the license, a test left on peak pressure keeps the ambient button enabled
            // so the user can still switch back to ambient.
            if (!radioButtonAmbient.Enabled && radioButtonPeak.Checked && !licenseholder.HasLicenseToEditPeakPressure)
            {
                radioButtonAmbient.Enabled = true;
            }
        }

        private void UpdateTestButtonState(bool enable)
        {
            // The flag is the inverse of the argument, so a disabled state makes test button
            // clicks ignored.
            ignoreTestButtonClick = !enable;
        }

        #region SetState

        /// <summary>
        /// When enabling and a recorded value is left at buttonStatesIndex, that value is restored
        /// and the index advances. In every other case the control's current Enabled value is
        /// appended and the control takes the requested state. For example, a disable pass on a
        /// control that is currently enabled appends true and sets false.
        /// </summary>
        private void SetState(Control control, bool state)
        {
            if (state)
            {
                if (buttonStatesIndex < buttonStates.Count)
                {
                    control.Enabled = buttonStates[buttonStatesIndex++];
                    return;
                }
            }
            buttonStates.Add(control.Enabled);
            control.Enabled = state;
        }

        #endregion Control State Stuff

        #region Accessors

        /// <summary>
        /// True only when the current test is found in the test manager, a protocol is loaded, and
        /// the protocol's test at the same position has PointsAdded set. This relies on both lists
        /// using the same order.
        /// </summary>
        bool ManuallyAddedPoints
        {
            get
            {
                var manual = false;
                var index = TestManager.Instance().IndexOf(TestManager.Instance().CurrentTest);
                if (index == -1) manual = false;
                else if (logicManager.CurrentProtocol == null) manual = false;
                else manual = (logicManager.CurrentProtocol.Tests[index].CommonSettings.PointsAdded);
                return manual;
            }
        }

        #endregion

        #region Menu Item Event Handlers

        #region PasswordProtect

        /// <summary>
        /// Initially enables every setup item and disables unlock. Only when the suite has a
        /// non-empty password does protect switch setup off and unlock on, so without a password
        /// the argument has no effect.
        /// </summary>
        private void PasswordProtect(bool protect)
        {
            unlockProtectionToolStripMenuItem.Enabled = false;
            protocolSetupToolStripMenuItem.Enabled = true;
            generalSetupToolStripMenuItem.Enabled = true;
            showHideProtocolsToolStripMenuItem.Enabled = true;
            templateSetupToolStripMenuItem.Enabled = true;
            userGuideSetupToolStripMenuItem.Enabled = true;

            if (suiteControl.Password.Length > 0)
            {
                unlockProtectionToolStripMenuItem.Enabled = protect;
                protocolSetupToolStripMenuItem.Enabled = !protect;
                generalSetupToolStripMenuItem.Enabled = !protect;
                showHideProtocolsToolStripMenuItem.Enabled = !protect;
                templateSetupToolStripMenuItem.Enabled = !protect;
                userGuideSetupToolStripMenuItem.Enabled = !protect;
            }
        }

        #endregion

        #region Language

        /// <summary>
        /// Fills the language menu with one item per supported culture, storing the CultureInfo in
        /// Tag for the click handler and MarkSelectedLanguage. The check mark is refreshed each
        /// time the drop-down opens.
        /// </summary>
        private void InitializeLanguage()
        {
            languageToolStripMenuItem.DropDownOpening += (param0, param1) =>
            {
                MarkSelectedLanguage();
            };

            languageToolStripMenuItem.DropDownItems.Clear();

            foreach (CultureInfo culture in languageSupport.GetListLanguages())
            {
                var item = new ToolStripMenuItem(culture.DisplayName);
                item.BackColor = Colors.GreenLight;
                item.Name = culture.Name + "ToolStripMenuItemLangugage";
                item.Tag = culture;

                item.Click += ToolStripMenuItemLangugage_Click;

                languageToolStripMenuItem.DropDownItems.Add(item);
            }

            MarkSelectedLanguage();
        }

        private void ToolStripMenuItemLangugage_Click(object sender, EventArgs e)
        {
            // Acts only on menu items whose Tag is exactly a CultureInfo; the chosen culture name
            // is stored as the suite language and takes effect after a restart.
            if ((sender.GetType() == typeof(ToolStripMenuItem)) && (((ToolStripMenuItem)sender).Tag != null) && (((ToolStripMenuItem)sender).Tag.GetType() == typeof(CultureInfo)))
            {
                suiteControl.Language = ((CultureInfo)((ToolStripMenuItem)sender).Tag).Name;
                MessageBox.Show(this, Properties.Resources.RestartApplication, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Marks the currently selected language in the language menu
        /// </summary>
        private void MarkSelectedLanguage()
        {
            // MarkSelectedLanguage casts each item's Tag to CultureInfo, which holds for the items
            // created in InitializeLanguage.
            var marked = false;

            foreach (ToolStripMenuItem item in languageToolStripMenuItem.DropDownItems)
            {
                if (suiteControl != null && ((CultureInfo)item.Tag).Name == suiteControl.Language)
                {
                    item.Checked = true;
                    marked = true;
                }
                else
                {
                    item.Checked = false;
                }
            }

            // When no item matches the suite language, or there is no suite control, the first
            // item is checked as a fallback.
            if (!marked)
            {
                ((ToolStripMenuItem)languageToolStripMenuItem.DropDownItems[0]).Checked = true;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Stores the simple/advanced choice in the user settings, mirrors it into the logic
        /// manager, and rebuilds the graph area. It does nothing while freezeCurentView is set.
        /// </summary>
        private void SetView(bool advanced)
        {
            if (freezeCurentView) return;
            Properties.Settings.Default.ShowSimpleView = !advanced;
            Properties.Settings.Default.Save();
            logicManager.ShowSimpleView = !advanced;
            UpdateLayout();
        }

        /// <summary>
        /// Moves to newTestIndex only when it lies from 1 to Count-1; anything else selects 0. For
        /// example, with 5 tests an index of 7 or -2 gives 0, and 3 gives 3. The -1 step makes the
        /// final assignment a change.
        /// </summary>
        private void SetTestIndex(int newTestIndex)
        {
            logicManager.GetTestManager.Index = -1;

            if (logicManager.GetTestManager.Count > newTestIndex && newTestIndex > 0)
            {
                logicManager.GetTestManager.Index = newTestIndex;
            }
            else
            {
                logicManager.GetTestManager.Index = 0;
            }
        }



        // Save the given session to the database; false when it was not saved
        private bool SaveSession()
        {
            // After connection was lost, is not allowed to save data
            if (!changingToSimuliation && logicManager.IsSimulated)
            {
                return false;
            }

            // Historic sessions are read-only, so only the session marked current can be saved.
            if (!dpSessionManager.IsSelectedCurrent())
            {
                MessageBox.Show(this, Properties.Resources.OnlyCurrentSessionCanBeSaved, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // Assigns the current protocol's general settings to the session and then overwrites
            // its acquisition fields (sampling rate, FFT lengths, frequency and level range, bin
            // width) with the fixed defaults.
            dpSessionManager.SelectedSession.Settings[0].Settings = logicManager.CurrentProtocol.GeneralProtocolSettings;
            dpSessionManager.SelectedSession.Settings[0].Settings.SamplingFrequency = DpSettingsDefaultValues.SamplingFrequency;
            dpSessionManager.SelectedSession.Settings[0].Settings.FFTlength = DpSettingsDefaultValues.FftLength;
            dpSessionManager.SelectedSession.Settings[0].Settings.FFTlengthProbeCheck = DpSettingsDefaultValues.FftLengthProbeCheck;
            dpSessionManager.SelectedSession.Settings[0].Settings.MinFrequency = DpSettingsDefaultValues.MinFrequency;
            dpSessionManager.SelectedSession.Settings[0].Settings.MaxFrequency = DpSettingsDefaultValues.MaxFrequency;
            dpSessionManager.SelectedSession.Settings[0].Settings.MinLevel = DpSettingsDefaultValues.MinLevel;
            dpSessionManager.SelectedSession.Settings[0].Settings.MaxLevel = DpSettingsDefaultValues.MaxLevel;
            dpSessionManager.SelectedSession.Settings[0].Settings.BinWidth = DpSettingsDefaultValues.BinWidth;

            // When the session manager reports a failed save, the display and records are left as
            // they were.
            if (!dpSessionManager.SaveSession())
            {
                return false;
            }

            // After a successful save, the display and report text are cleared and fresh empty
            // test records are created for the next measurement.
            UpdateSessionCombo();

            // Clear display
            Graphs.ClearTest();

            // Remove descriptive text
            dpSessionManager.SelectedSession.Settings[0].Report = "";

            dpSessionManager.CreateTestRecords();

            UpdateTestButtonsForHasDataChecked();

            UpdateSessionListCheckboxes(true);
            return true;
        }



        // Update the protocol being tested
        private void EnterTemporarySetup()
        {
            // Opens the settings dialog for the current protocol and applies the result as a
            // temporary, starred copy for both ears. Requires a loaded protocol and throws
            // otherwise.
            if (logicManager.CurrentProtocol == null) throw new Exception("Current protocol not set");

            DialogResult result;
            // For a historic session, a read-only clone is shown and nothing is applied.
            if (!dpSessionManager.IsSelectedCurrent())
            {
                var protocol = (ProtocolSettings)logicManager.CurrentProtocol.Clone();
                protocol.ReadOnly = true;
                var readOnlyDialog = new SettingsDialog(protocol, logicManager.GetTestManager.CurrentTest.GetTestSettings(), true);
                readOnlyDialog.ShowDialog();
                return;
            }

            // Existing data must be dealt with first: Yes saves it, No discards it by creating new
            // records, and Cancel aborts the setup.
            if (dpSessionManager.AnyTestHasData())
            {
                result = MessageBox.Show(this, Properties.Resources.SaveAllDataMessage, DPStatic.MessageCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);
                if (result == DialogResult.Yes)
                {
                    Save();
                }
                else if (result == DialogResult.No)
                {
                    dpSessionManager.CreateTestRecords();
                }
                else return;
            }

            // Remember the current point index
            var pointIndex = logicManager.GetTestManager.Index;

            // Only the first temporary edit records the original protocol, so repeated edits still
            // lead back to the protocol that was active before any of them.
            if (logicManager.OriginalProtocol == null)
            {
                logicManager.OriginalProtocol = logicManager.CurrentProtocol;
            }

            var currentProtocol = logicManager.CurrentProtocol;

            // A non-temporary protocol is cloned and renamed, for example "Standard" becomes
            // "Standard*". A protocol that is already temporary is edited in place.
            if (!currentProtocol.Temporary)
            {
                currentProtocol = (ProtocolSettings)logicManager.CurrentProtocol.Clone();
                currentProtocol.Name += "*";
                currentProtocol.Temporary = true;
            }


            TestSettings currentTestSettings = null;
            if (logicManager.GetTestManager.CurrentTest != null)
            {
                currentTestSettings = logicManager.GetTestManager.CurrentTest.GetTestSettings();
            }
            var settingsDialog = new SettingsDialog(currentProtocol, currentTestSettings, false);
            result = settingsDialog.ShowDialog();

            // On cancel the original reference is dropped unless a temporary protocol is
            // currently loaded, which then stays in use.
            if (result != DialogResult.OK)
            {
                // On cancel, OriginalProtocol is dropped only when the loaded protocol is not
                // temporary; a temporary one stays active and keeps its original.
                if (!logicManager.CurrentProtocol.Temporary) logicManager.OriginalProtocol = null;
            }
            else
            {
                logicManager.LoadProtocolForSpecificEar(currentProtocol, EarSide.Left);
                // The right ear gets its own clone, so the two ears do not share one protocol
                // instance.
                logicManager.LoadProtocolForSpecificEar((ProtocolSettings)currentProtocol.Clone(), EarSide.Right);

                dpSessionManager.SelectedSession.Settings[0].Settings.Temporary = true;
                dpSessionManager.CreateTestRecords();
            }

            // Remove the displayed test results
            Graphs.ClearTest();

            // Set the pressure
            radioButtonPeak.Checked = TestManager.Instance().CurrentTest.TestSettings.CommonSettings.DpPressureType == EarPressureType.Peak;
            // The radio buttons are set from the current test's pressure type after the new
            // protocol has been applied.
            radioButtonAmbient.Checked = !(radioButtonPeak.Checked);

            LoadCurrentProtocolToComboBox();

            // restore the index position
            logicManager.GetTestManager.Index = -1;
            // Returns to the remembered test position when the new protocol still has that many
            // tests, otherwise to the first. For example, index 4 with 3 tests gives 0.
            logicManager.GetTestManager.Index = logicManager.GetTestManager.Count > pointIndex ? pointIndex : 0;

            // Graph visibility follows the first test's settings of the protocol shown in the
            // dialog.
            dpGraphs1.ShowResponse = currentProtocol.Tests[0].CommonSettings.ResponseVisible;
            dpGraphs1.ShowProbeCheck = currentProtocol.Tests[0].CommonSettings.ProbeCheckVisible;
            UpdateTestButtonsForHasDataChecked();
        }

        void LoadCurrentProtocolToComboBox()
        {
            // loadProtocolActive stays raised while the data source and selection change and is
            // cleared in finally, even when an exception escapes.
            loadProtocolActive = true;
            try
            {
                comboBoxProtocols.DataSource = new BindingList<ProtocolSettings>(ProtocolSettingsCollection.Instance().GetAllProtocols(logicManager.EarSide));
                // IndexOf gives -1 when the current protocol is not in the ear's list, and the
                // combo box then shows no selection.
                comboBoxProtocols.SelectedIndex = comboBoxProtocols.Items.IndexOf(logicManager.CurrentProtocol);
                LoadTestButtons();
            }
            finally
            {
                loadProtocolActive = false;
            }
        }

        /// <summary>
        /// Rebuilds one TestButton per test, stacked vertically with a 3-pixel gap. For example,
        /// with 40-pixel buttons the tops are at 0, 43 and 86.
        /// </summary>
        private void LoadTestButtons()
        {
            var y = 0;
            scrollPanelTests.Clear();
            foreach (Test test in logicManager.GetTestManager)
            {
                // important to set the autorun value for every button only the first time
                // afterwards it should be done by the user in the ui
                if (!addingMeasurePoint && !test.IsDone)
                {
                    test.AutoRun = test.TestSettings.CommonSettings.AutoRun;
                }

                // An unlicensed test gets a disabled, unchecked button; the test's own AutoRun
                // value is not changed.
                var digitOutAvailable = licenseholder.HasLicense(test, true);
                var isChecked = test.AutoRun;
                if (!digitOutAvailable)
                {
                    isChecked = false;
                }
                var button = new TestButton
                                 {
                                     Text = test.GetTestSettings().TestName,
                                     Tag = test,
                                     Location = new Point(0, y),
                                     Enabled = digitOutAvailable,
                                     Checked = isChecked,
                                     BackColor = ((logicManager.EarSide == EarSide.Left) ? Colors.Blue : Colors.Red),//available TestButton color
                                 };
                button.Activated += OnTestButtonActivated;
                button.Click += OnTestButtonClick;

                // Hovering shows that test's settings in testInfo and starts hoverTimer; leaving
                // stops the timer and hides the panel.
                button.MouseHover += (sender, e) =>
                {
                    var settings = ((Test)((TestButton)sender).Tag).GetTestSettings();
                    testInfo.SetSettings(settings);
                    hoverTimer.Enabled = true;
                };

                button.MouseLeave += (param0, param1) =>
                {
                    hoverTimer.Enabled = false;
                    testInfo.Hide();
                };
                button.CheckedStateChanged += OnCheckBoxAutoRun;
                scrollPanelTests.Controls.Add(button);
                y += button.Height + 3;
            }
        }

        #region Update GUI

        /// <summary>
        /// Puts either the simple view or the detailed graphs into the content frame, according to
        /// the setting, and carries over the ear side.
        /// </summary>
        private void UpdateLayout()
        {
            contentFrame1.SuspendLayout();

            //Save EarSide
            var earSide = Graphs == null
                              ? (Properties.Settings.Default.ShowDualView ? EarSide.Both : EarSide.Left)
                              : Graphs.EarSide;

            if (Properties.Settings.Default.ShowSimpleView)
            {
                contentFrame1.Controls.Clear();
                contentFrame1.Controls.Add(simpleView);
                Graphs = simpleView;
            }
            else
            {
                contentFrame1.Controls.Clear();
                contentFrame1.Controls.Add(dpGraphs1);
                Graphs = dpGraphs1;
            }
            Graphs.EarSide = earSide;
            if (TestManager.Instance().CurrentTest != null)
            {
                if (TestManager.Instance().CurrentTest.GetTestSettings().CommonSettings.PointsAdded)
                {
                    // Tests with manually added points use the SetTest overload that passes the
                    // ear side.
                    Graphs.SetTest(TestManager.Instance().CurrentTest, logicManager.EarSide, true);
                }
                else
                {
                    Graphs.SetTest(TestManager.Instance().CurrentTest);
                }
                
                // Removing the handler before adding it keeps a single DataReady subscription when
                // the layout is rebuilt repeatedly.
                TestManager.Instance().CurrentTest.DataReady -= CurrentTestOnDataReady;
                TestManager.Instance().CurrentTest.DataReady += CurrentTestOnDataReady;
            }

            contentFrame1.ResumeLayout();
        }

        /// <summary>
        /// Feeds each pressure reading to the leak meter. Under peak pressure the value shown is
        /// the difference from the stored peak, truncated to an integer; for example, pressure 30
        /// and peak 12 show 18. Under ambient pressure the raw value is shown.
        /// </summary>
        void CurrentTestOnDataReady(TestData data)
        {
            var currentTest = TestManager.Instance().CurrentTest;
            if (currentTest == null) return;
            var pressure = data.Pressure;
            var peak = LogicManager.Instance().PeakPressure;

            if (currentTest.TestSettings.CommonSettings.DpPressureType == EarPressureType.Peak)
            {
                leakMeter1.Value = (int)(1.0 * pressure - peak);
            }
            else
            {
                leakMeter1.Value = pressure;
            }
        }


        /// <summary>
        /// Adjusts the display depending on the which ear is an option
        /// The lauout is different if both are selected
        /// </summary>
        private void DisplayLogic()
        {
            // Update the display as per the current ear
            roundButtonEar.Image = logicManager.EarSide == EarSide.Left ?
                Properties.Resources.Ear_blue_32x32 : 
                Properties.Resources.Ear_red_32x32;

            // Update the displayed test button color
            foreach (Control c in scrollPanelTests.Controls)
            {
                // Test buttons take the ear colour: blue for left and red for right, matching
                // LoadTestButtons.
                if (c is TestButton) ((TestButton)c).BackColor = logicManager.EarSide == (EarSide.Left) ? Colors.Blue : Colors.Red;
            }

            Graphs.SelectedEarSide = logicManager.EarSide;
            Graphs.ShowSummaryView = Properties.Settings.Default.ShowSummaryView;
            // Dual view overrides the selected ear so that both ears are drawn.
            if (!checkBoxDualView.Checked)
            {
                Graphs.EarSide = logicManager.EarSide;
            }
            else Graphs.EarSide = EarSide.Both;

            // Update the indicator
            if ((probeStatus == ProbeStatus.Open) || (probeStatus == ProbeStatus.Undefined))
            {
                statusLED1.StatusColor = (logicManager.EarSide == EarSide.Left) ? StatusLED.StatusColors.Blue : StatusLED.StatusColors.Red;
                labelProbeStatus.Text = Properties.Resources.ProbeOpen;
            }
            // Update the test button state
            UpdateTestButtonsForHasDataChecked();

            // Update the save button

            iconButtonSave.Enabled = dpSessionManager.IsSelectedCurrent() && HasUnsavedData;

            // Update the print button
            iconButtonPrint.Enabled =
                !dpSessionManager.IsSelectedCurrent() ||
                ((dpSessionManager.IsSelectedCurrent()) && (HasUnsavedData));

            dpGraphs1.UpdateLayout();
        }

        /// <summary>
        /// Unchecks the button of the stopped test and turns the response graph back on. The button
        /// is found by comparing its Tag with the same Test object. Calls from other threads are
        /// queued onto the UI thread without waiting.
        /// </summary>
        void TestManagerTestStopped(Test test)
        {
            if (InvokeRequired)
            {
                MethodInvoker d = () =>
                                      {
                                          TestManagerTestStopped(test);
                                      };
                BeginInvoke(d);
                return;
            }

            if (progressIndicatorTest.Active)
            {
                progressIndicatorTest.Active = false;
            }

            foreach (Control c in scrollPanelTests.Controls)
            {
                if (!(c is TestButton)) continue;

                if (c.Tag == (object)test)
                {
                    ((TestButton)c).Checked = false;
                }
            }

            UpdateTestButtonsForHasDataChecked();
            dpGraphs1.TurnResponseGraphOn();
        }

        /// <summary>
        /// Runs on the UI thread and is ignored while the module is not activated. When
        /// Start(false) returns false, the interface is re-enabled and the finished test's measured
        /// duration for the current ear is shown. Otherwise Save and Print stay off while the next
        /// test runs.
        /// </summary>
        void TestManagerTestDone(Test test)
        {
            if (InvokeRequired)
            {
                MethodInvoker d = () =>
                                      {
                                          TestManagerTestDone(test);
                                      };
                BeginInvoke(d);
                return;
            }

            if (!Activated)
            {
                return;
            }

            TestManagerTestStopped(test);

            if (!logicManager.GetTestManager.Start(false))
            {
                // Update the GUI
                UpdateButtonState(true);
                UpdateTestButtonState(true);

                UpdateSessionListCheckboxes(true);

                var tr = dpSessionManager.GetTestRecordByName(test.GetTestSettings().TestName);

                if ((tr != null) && (tr.HasData(logicManager.EarSide)))
                {
                    var rd = tr.Data.Where(d => d.Measured.Earside == logicManager.EarSide).FirstOrDefault();
                    // Duration is shown in whole seconds, truncated; for example, 12.8 s is
                    // formatted as 12.
                    progressIndicatorTest.Text = rd != null ? FormatTime((int)rd.Measured.Duration.TotalSeconds) : string.Empty;
                }
            }
            else
            {
                iconButtonSave.Enabled = false;
                iconButtonPrint.Enabled = false;
            }
            UpdateTestButtonsForHasDataChecked();
        }

        /// <summary>
        /// Same stop handling and duration display as TestManagerTestDone, but it neither checks
        /// activation nor starts another test, and only TestManagerTestStopped is moved onto the UI
        /// thread.
        /// </summary>
        void ManualTestDone(Test test)
        {
            TestManagerTestStopped(test);
            var tr = dpSessionManager.GetTestRecordByName(test.GetTestSettings().TestName);

            if ((tr != null) && (tr.HasData(logicManager.EarSide)))
            {
                var rd = tr.Data.Where(d => d.Measured.Earside == logicManager.EarSide).FirstOrDefault();
                progressIndicatorTest.Text = rd != null ? FormatTime((int)rd.Measured.Duration.TotalSeconds) : string.Empty;
            }
        }
        #endregion

    }
}
