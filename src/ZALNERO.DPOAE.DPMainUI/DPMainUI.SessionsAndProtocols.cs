/*
 * Drives the DPOAE main control's session list, protocol selection, test start/continue/interrupt,
 * pressure controls and the resizable session side panel. Callbacks from the logic layer, such as
 * the no-probe and test-started handlers, re-post themselves onto the UI thread before touching
 * any control. Picking a session runs SessionChangedCommonPart: it sets the selected session,
 * rebuilds the per-ear protocol settings from that session's records, rebinds the protocol combo,
 * loads the protocol into the test manager and reloads the test buttons. Changing protocol goes
 * through ProtocolChangedCommonPart in much the same order. Flags such as selectSessionIsActive
 * and sessionlistChanging stop handlers from re-entering while controls are changed in code, and
 * the code treats list index 0 as the current session and higher indices as historic ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.ModuleControlInterface;
using ZenveNo.UI;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPMainUI.Properties;
using ZALNERO.DPOAE.DPTestLogic;
using ZALNERO.DPOAE.DPUserGuide;
using ZALNERO.DPOAE.UI.DPTestUI;
using MessageBox = ZenveNo.UI.MessageBox;
using ZALNERO.Titan.SuiteControls;

namespace ZALNERO.DPOAE.DPMainUI
{
    public partial class DPMainUI : GradientUserControl, IModule, IModuleSync, IModuleCombined
    {
        #region LogicHandler Methods
        /// <summary>
        /// Handles loss of the probe; it only acts when a test is actually running, so an unplugged
        /// probe while idle is ignored.
        /// </summary>
        private void OnNoProbe()
        {
            // Called from a non-UI thread, it queues itself with BeginInvoke and returns at once,
            // so the caller does not wait for the dialog below.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(OnNoProbe));
                return;
            }
            
            if (!logicManager.GetTestManager.IsRunning) return;
            
            // Stops the test through the start button's click handler, so the button's own stop
            // path runs before the buttons and progress indicator are updated.
            InterruptTest();
            UpdateButtonState(true);
            if (progressIndicatorTest.Active) progressIndicatorTest.Active = false;
            UpdateTestButtonsForHasDataChecked();
            // The message is shown only after the controls are updated, so the UI already reflects
            // the stopped test while the dialog is open.
            MessageBox.Show(this,
                            Resources.ProbeDisconnectedDuringTest,
                            DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Marshals to the UI thread with a closure so the test argument is kept for the queued
        /// call.
        /// </summary>
        private void TestManagerTestStarted(Test test)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => TestManagerTestStarted(test)));
                return;
            }

            // A null record makes the peak label show the live peak pressure when the current
            // session is selected.
            UpdatePressureControls(null);

            if (!progressIndicatorTest.Active) progressIndicatorTest.Active = true;

            dpGraphs1.TurnResponseGraphOff();
            dpGraphs1.UpdateLayout();
        }
        #endregion

        /// <summary>
        /// Resumes a paused test. When the control is Activated, CurrentTimeSpan is restored from
        /// the recorded duration of the current test on the current ear, so elapsed time carries on
        /// from the recording; with no data for that ear it restarts at zero.
        /// </summary>
        private void ContinueTest()
        {
            var test = TestManager.Instance();
            if (Activated)
            {
                var testname = test.CurrentTest.TestSettings.TestName;
                var trData = dpSessionManager.GetTestRecordByName(testname);
                if (trData != null)
                {
                    // FirstOrDefault gives null when no data entry matches the ear, which the next
                    // line maps to TimeSpan.Zero.
                    var recordedData =
                        trData.Data.Where(d => d.Measured.Earside == logicManager.EarSide).FirstOrDefault();

                    CurrentTimeSpan = recordedData != null ? recordedData.Measured.Duration : TimeSpan.Zero;
                }
            }

            // Markers are cleared before logicManager.Continue, so old markers are not mixed with
            // the resumed measurement.
            dpGraphs1.ClearMarkers();
            logicManager.Continue();
            startButton1.Text = Resources.Stop;
            pauseButton1.Enabled = true;
        }

        /// <summary>
        /// Resets the elapsed time and both ears' added-points flags and clears the graphs before
        /// logicManager.Start, so a new run begins on empty graphs; it always returns true.
        /// </summary>
        private bool StartTest()
        {
            CurrentTimeSpan = new TimeSpan();
            hasAddedPointsLeft = hasAddedPointsRight = false;
            Graphs.ClearTest();
            logicManager.Start();
            // Change startbutton to stop
            startButton1.Text = Resources.Stop;
            // enable probe and ear pause button
            pauseButton1.Enabled = true;
            return true;
        }

        /// <summary>
        /// The previous selection is kept only when the control's item count still matches the
        /// session list; otherwise it falls back to index 0.
        /// </summary>
        private void UpdateSessionCombo()
        {
            int selectedIndex = 0;
            if (sessionListControl1.GetItemCount() == dpSessionManager.SessionList.Count)
                selectedIndex = sessionListControl1.SelectedIndex;
            var sessions = new List<string>();
            if (dpSessionManager.SessionList.Count > 0)
                foreach (ZALNERO.DPOAE.Data.DPTestData.Session session in dpSessionManager.SessionList)
                {
                    // The current session gets a fixed label; other sessions show a date, taken
                    // from the linked ISession's CreateDate when present, else from the session's
                    // own Created time.
                    if (session.IsCurrent)
                        sessions.Add(Resources.String_CurrentSession);
                    else
                    {
                        //Get iSession, so a session which has been produced in the sorter suite
                        if (session.GetISession != null)
                            sessions.Add(DPConfig.DPConfig.Configuration.SessionDate(session.GetISession.CreateDate));
                        else
                            sessions.Add(DPConfig.DPConfig.Configuration.SessionDate(session.Created));
                    }
                }

            sessionListControl1.SetSessions(sessions, selectedIndex);

            // The database's current session then overrides the selection if a session with the
            // same creation date is found; sessionnr counts the loop position so it ends on the
            // matching index.
            var selectedSessionQueryValue = suiteControl.Database.CurrentClient.CurrentSession;
            if (selectedSessionQueryValue != null)
            {
                var sessionnr = -1;
                bool isFound = false;
                foreach (ZALNERO.DPOAE.Data.DPTestData.Session ses in dpSessionManager.SessionList)
                {
                    sessionnr++;
                    // The module test does not change between iterations, so when the database
                    // session is not a DPOAE one nothing is found and the selection is left as set
                    // above.
                    if ((ses.Created == selectedSessionQueryValue.CreateDate) && (selectedSessionQueryValue.Module == ModuleId.DPOAE))
                    {
                        isFound = true;
                        break;
                    }
                }
                if (isFound) sessionListControl1.SelectedIndex = sessionnr;
            }
        }

        /// <summary>
        /// Below one hour the result is minutes:seconds, otherwise hours:minutes, each padded to
        /// two digits; for example 125 gives "02:05" and 3725 gives "01:02".
        /// </summary>
        private static string FormatTime(int seconds)
        {
            string s;
            TimeSpan ts = TimeSpan.FromSeconds(seconds);
            if (seconds < 3600)
                s = string.Format("{0}:{1}", ts.Minutes.ToString().PadLeft(2, '0'), ts.Seconds.ToString().PadLeft(2, '0'));
            else
                s = string.Format("{0}:{1}", ts.Hours.ToString().PadLeft(2, '0'), ts.Minutes.ToString().PadLeft(2, '0'));
            return s;
        }

        /// <summary>
        /// Ages under 30 days select the newborn norms whatever the gender; for example 20 days
        /// gives Newborn, 45 days and Female gives Female, and an unset gender gives None.
        /// </summary>
        private void SetNormDataSetOnAgeGender(TimeSpan age, Gender gender)
        {
            if (age.TotalDays < 30)
            {
                dpGraphs1.SelectedNormCategory = NormCategory.Newborn;
            }
            else
            {
                if (gender == Gender.Female)
                    dpGraphs1.SelectedNormCategory = NormCategory.Female;
                else if (gender == Gender.Male)
                    dpGraphs1.SelectedNormCategory = NormCategory.Male;
                else
                    dpGraphs1.SelectedNormCategory = NormCategory.None;
            }
        }

        /// <summary>
        /// The start button is enabled first and each following check can only disable it, so the
        /// checks may run in any order without re-enabling it.
        /// </summary>
        private void SetPermissions()
        {
            startButton1.Enabled = true;
            if (TestManager.Instance().CurrentTest != null)
            {
                // License checks apply only once the license data is ready and only to the current
                // session at index 0.
                if (licenseholder.IsReady && sessionListControl1.SelectedIndex == 0)
                {
                    UpdatePressureRadioButtons(licenseholder.HasLicenseToEditPeakPressure);

                    // Special case which sometimes happens (due to PUD bugs) that edit Peak Presssure radio button
                    // is disabled and also not checked.
                    if (!radioButtonPeak.Enabled && !radioButtonPeak.Checked)
                    {
                        // Reloading the test buttons is used to recover when the peak radio button
                        // is found both disabled and unchecked.
                        LoadTestButtons();
                    }

                    // Without the PC-controlled license no test may be started, so every test
                    // button is unchecked and disabled as well.
                    if (!LogicManager.Instance().GetLicense.HasLicenseToPcControlled)
                    {
                        startButton1.Enabled = false;
                        foreach (Control control in scrollPanelTests.Controls)
                        {
                            if (control is TestButton)
                            {
                                ((TestButton)control).Checked = false;
                                ((TestButton)control).CheckboxEnabled = false;
                                ((TestButton)control).Enabled = false;
                            }
                        }
                    }
                }
            }
            // A historic session cannot be measured into while a probe is connected.
            if (!dpSessionManager.IsSelectedCurrent() && probeConnectedStatus)
            {
                startButton1.Enabled = false;
            }

            // With an empty protocol list there is nothing to start.
            if (comboBoxProtocols.Items.Count == 0)
            {
                startButton1.Enabled = false;
            }
        }
        
        /// <summary>
        /// Public entry point that behaves exactly like a click on the start button.
        /// </summary>
        public void InterruptTest()
        {
            startButton1_Click(this, new EventArgs());
        }

        public void ResetLevelExceeded()
        {
            logicManager.ResetLevelExceeded();
        }

        private void ProtocolChangedRegularModeNoData()
        {
            ProtocolChangedCommonPart(null);
        }

        /// <summary>
        /// Asks whether to keep the data before a protocol change; the simulation prompt offers
        /// only Yes or No, the normal prompt also Cancel.
        /// </summary>
        private void ProtocolChangedRegularModeWithData()
        {
            DialogResult result;
            if (changingToSimuliation)
            {
                // Popup
                result = MessageBox.Show(this, Resources.SaveBeforeSimulation,
                                DPStatic.MessageCaption, MessageBoxButtons.YesNo,
                                MessageBoxIcon.Information);
            }
            else
            {
                result = MessageBox.Show(this, Resources.SaveAllDataMessage,
                                DPStatic.MessageCaption, MessageBoxButtons.YesNoCancel,
                                MessageBoxIcon.Information);
            }
            
            // Yes saves and No discards the temporary graph data; both then continue with the
            // protocol change below.
            if (result == DialogResult.Yes)
            {
                // Save the record
                Save();
            }
            else if (result == DialogResult.No)
            {
                // Remove temp data
                Graphs.ClearTest();
            }
            else
            {
                // When going to m&til earside, and earside0 has no data, then the ear side
                // will be switched to earside1. After pressing the cancel on the dialog, the
                // comboBoxProtocols.SelectedItem will be null and the protocol combobox cannot
                // be filled anymore. This code solves it.

                cancellingSelectProtocol = true;
                // Cancel or a closed dialog puts the combo back on the logic manager's current
                // protocol, with cancellingSelectProtocol raised only while that reselection
                // happens, and returns without changing protocol.
                if (logicManager.CurrentProtocol != null)
                {
                    comboBoxProtocols.SelectedIndex = comboBoxProtocols.Items.IndexOf(logicManager.CurrentProtocol);
                }
                cancellingSelectProtocol = false;
                return;
            }

            ProtocolChangedCommonPart(null);
        }

        private void DpGraphs1OnMeasurePointClicked(DPTestLine line)
        {
            return;
        }

        /// <summary>
        /// Only acts on the current session. The new settings are the stored copy named like
        /// currentSettings when one is given, else the combo's selected item; they are applied to
        /// both ears and loaded into the test manager, then the combo is reselected and the test
        /// buttons rebuilt.
        /// </summary>
        private void ProtocolChangedCommonPart(ProtocolSettings currentSettings)
        {
            // The test index is read before the new protocol is loaded, because loading replaces
            // the current test; it is restored near the end.
            int testIndex = logicManager.GetTestManager.IndexOfCurrentTest();
            ProtocolSettings newSettings = null;

            if (!dpSessionManager.SelectedSession.IsCurrent)
            {
                return;
            }

            if (currentSettings != null)
            {
                // This is the protocol that already is the current protocol in the test manager,
                // but that needs to be updated with the changed settings sofar.
                newSettings = ProtocolSettingsCollection.Instance().GetNamedProtocolSettings(currentSettings.Name);
            }

            if (newSettings == null)
            {
                // (The protocol that youâ€™ll get after switching to an ear side for which
                // the protocol hasnâ€™t been touched yet.)
                newSettings = (ProtocolSettings) comboBoxProtocols.SelectedItem;
            }

            if (newSettings != null)
            {
                ProtocolSettingsCollection.Instance().SetProtocolSettings(newSettings, EarSide.Left);
                ProtocolSettingsCollection.Instance().SetProtocolSettings(newSettings, EarSide.Right);
            }

            // Assigning a new BindingList as DataSource resets the combo's selection, which is why
            // the protocol is reselected further down.
            comboBoxProtocols.DataSource =
                new BindingList<ProtocolSettings>(ProtocolSettingsCollection.Instance().GetAllProtocols(logicManager.EarSide));

            dpGraphs1.ClearMarkers();
            leakMeter1.Value = 0;
            logicManager.LoadProtocolToTestManager(newSettings);

            if (newSettings != null)
            {
                comboBoxProtocols.SelectedIndex =
                    comboBoxProtocols.Items.IndexOf(newSettings);
            }
            // When newSettings is not among the bound items, its name is at least shown as the
            // combo text.
            if (comboBoxProtocols.SelectedIndex == -1 && newSettings != null)
            {
                comboBoxProtocols.Text = newSettings.Name;
            }

            // Settings[0] must exist here; the session's settings are marked non-temporary before
            // the test records are created.
            dpSessionManager.SelectedSession.Settings[0].Settings.Temporary = false;
            dpSessionManager.CreateTestRecords();

            LoadTestButtons();

            // Try to keep the same test-button selected as before.
            SetTestIndex(testIndex);

            // Null or temporary settings stop here, so the setup controls are not touched and they
            // are never saved as the last selected protocol.
            if (newSettings == null || newSettings.Temporary)
            {
                return;
            }

            iconButtonSetup.Enabled = true;
            temporarySetupToolStripMenuItem.Enabled = true;

            startButton1.Text = Resources.Start;
            UpdatePressureControls(null);
            // Tests[0] must exist: the first test's settings decide whether the response and
            // probe-check graphs are shown.
            dpGraphs1.ShowResponse = newSettings.Tests[0].CommonSettings.ResponseVisible;
            dpGraphs1.ShowProbeCheck = newSettings.Tests[0].CommonSettings.ProbeCheckVisible;

            // save last selected protocol for the instrument, so it can be shown the next time.
            ProtocolSettingsCollection.Instance().GlobalProtocolSettings.IdOfLastSelectedProtocol = newSettings.Id;
            // Persists the collection so the last selected protocol id survives a restart.
            ProtocolSettingsCollection.Instance().Save();
        }

        /// <summary>
        /// Does nothing without a current test. The peak button is checked from the test's pressure
        /// type and ambient gets the opposite state, so exactly one of the two is checked.
        /// </summary>
        private void UpdatePressureControls(TestRecord tr)
        {
            var currentTest = TestManager.Instance().CurrentTest;
            if (currentTest == null)
            {
                return;
            }

            radioButtonPeak.Checked = currentTest.TestSettings.CommonSettings.DpPressureType == EarPressureType.Peak;
            radioButtonAmbient.Checked = !radioButtonPeak.Checked;

            // For a historic session with a record, the label shows the recorded peak pressure:
            // Data[0] for the left ear, Data[1] for the right, so a record viewed on the right ear
            // needs two data entries.
            if (tr != null && sessionListControl1.SelectedIndex > 0)
            {
                if (TestManager.Instance().EarSide == EarSide.Left)
                {
                    radioButtonPeak.Text = string.Format(Resources.Peak, tr.Data[0].Measured.PeakPressure);
                }
                else
                {
                    radioButtonPeak.Text = string.Format(Resources.Peak, tr.Data[1].Measured.PeakPressure);
                }
            }
            else if (sessionListControl1.SelectedIndex == 0)
            {
                // The cast to int drops any fractional part of the live peak pressure before it is
                // formatted.
                int peak = (int) LogicManager.Instance().PeakPressure;
                radioButtonPeak.Text = string.Format(Resources.Peak, peak);
            }

            // Pressure choices are editable only when no test is running and the current session
            // is selected.
            bool isPeakPressureEnabled = !logicManager.GetTestManager.IsRunning && !(sessionListControl1.SelectedIndex > 0);

            UpdatePressureRadioButtons(isPeakPressureEnabled);
            // The error is cleared first, so the missing-license mark appears only while peak is
            // checked without the edit license.
            errorProvider1.SetError(radioButtonPeak, "");
            if (radioButtonPeak.Checked && !licenseholder.HasLicenseToEditPeakPressure)
            {
                errorProvider1.SetError(radioButtonPeak, Resources.MissingLicense);
                // Ambient is enabled in that case so the user can move off the unlicensed peak
                // setting.
                radioButtonAmbient.Enabled = true;
            }

            // The leak meter is reset to 0 in both cases; it is disabled only for historic
            // sessions.
            if (sessionListControl1.SelectedIndex > 0)
            {
                leakMeter1.Value = 0;
                leakMeter1.Enabled = false;
            }
            else
            {
                leakMeter1.Enabled = true;
                leakMeter1.Value = 0;
            }
           
            
            // Runs after UpdatePressureRadioButtons so this license check has the last word on the
            // peak button.
            if (licenseholder.IsReady && !licenseholder.HasLicenseToEditPeakPressure)
            {
                radioButtonPeak.Enabled = false;
            }
        }

        /// <summary>
        /// Rebuilds the whole view for the session now selected in the list, re-enabling all test
        /// buttons first so earlier greying does not carry over.
        /// </summary>
        private void SessionChangedCommonPart()
        {
            // Try to keep the same test-button selected as before.
            // Precondition is that the number and names of the tests does not change.
            int testIndex = logicManager.GetTestManager.IndexOfCurrentTest();

            roundButtonEar.Enabled = true;
            startButton1.Text = Resources.Start;

            // Undo grayed Rtest and Dptg
            foreach (Control control in scrollPanelTests.Controls)
            {
                if (control is TestButton)
                {
                    control.Enabled = true;
                }
            }

            // The control's SelectedIndex is used directly as an index into SessionList, so both
            // must list sessions in the same order.
            dpSessionManager.SetSelectedSession(dpSessionManager.SessionList[sessionListControl1.SelectedIndex]);

            Graphs.ClearTest();

            // The current session uses the device's specifications, a historic one those stored
            // with the session.
            if (dpSessionManager.SelectedSession.IsCurrent)
            {
                logicManager.InitDeviceSpecifications();
            }
            else
            {
                logicManager.InitSessionSpecifications(dpSessionManager.SelectedSession);
            }

            // Both ears' protocol settings are rebuilt from the selected session's test records
            // before the combo is rebound below.
            ProtocolSettingsCollection.Instance().SetProtocolSettings(
                GetProtocolSettingsFromSelectedSession(EarSide.Right), EarSide.Right);
            ProtocolSettingsCollection.Instance().SetProtocolSettings(
                GetProtocolSettingsFromSelectedSession(EarSide.Left), EarSide.Left);

            // A historic session is shown with only its own protocol, the combo locked and the
            // setup menu hidden; the current session gets the full list.
            if (!dpSessionManager.IsSelectedCurrent())
            {
                dpGraphs1.TurnResponseGraphOff();
                comboBoxProtocols.DataSource =
                   new BindingList<ProtocolSettings>(ProtocolSettingsCollection.Instance().GetCurrentProtocol(
                       logicManager.EarSide));
                comboBoxProtocols.Enabled = false;
                setupToolStripMenuItem.Visible = false;
            }
            else
            {
                dpGraphs1.TurnResponseGraphOn();
                comboBoxProtocols.DataSource =
                    new BindingList<ProtocolSettings>(ProtocolSettingsCollection.Instance().GetAllProtocols(
                        logicManager.EarSide));
                comboBoxProtocols.Enabled = true;
                iconButtonSetup.Enabled = true;
                setupToolStripMenuItem.Visible = true;
            }
            comboBoxProtocols.Text = dpSessionManager.SelectedSession.ProtocolName;
                // Whatever item the combo holds after its text is set, possibly null, is loaded
                // into the test manager.
                logicManager.LoadProtocolToTestManager((ProtocolSettings)comboBoxProtocols.SelectedItem);

            LoadTestButtons();
            DisplayLogic();

            // Selecting session also autoselect one of the tests
            int testIndexWithData = UpdateTestButtonsForHasDataChecked();
            // An index other than -1 from the has-data update takes precedence over the test index
            // saved at the start.
            if (testIndexWithData != -1)
            {
                SetTestIndex(testIndexWithData);
            }
            else
            {
                // Try to keep the same test-button selected as before.
                SetTestIndex(testIndex);
            }
        }

        /// <summary>
        /// Builds protocol settings from the selected session's records rather than from the stored
        /// protocols; the name and temporary flag come from the session and the print template from
        /// the logic manager's current protocol, which must not be null.
        /// </summary>
        private ProtocolSettings GetProtocolSettingsFromSelectedSession(EarSide side)
        {
            var protocolSettings = new ProtocolSettings
                                       {
                                           Name = dpSessionManager.SelectedSession.ProtocolName,
                                           Temporary = dpSessionManager.SelectedSession.Settings[0].Settings.Temporary,
                                           PrintTemplateID = logicManager.CurrentProtocol.PrintTemplateID
                                       }; 

            // One TestSettings is added per test record, in record order.
            foreach (TestRecord record in dpSessionManager.SelectedSession.Test)
            {
                var testSettings = new TestSettings();
                testSettings.TestName = record.TestName;
                // If no related data is found, take first item from the data list
                if (record.Data.Count == 1)  // Only one item, take the lot
                {
                    // A single data entry serves both ears.
                    testSettings.CommonSettings = record.Data[0].Settings;
                }
                else
                {
                    // With two entries the one measured on the requested ear wins; for example
                    // Data[0] Left, Data[1] Right and side Right gives Data[1].Settings.
                    testSettings.CommonSettings = record.Data[0].Measured.Earside == side ? record.Data[0].Settings : record.Data[1].Settings;
                }
                protocolSettings.Tests.Add(testSettings);
            }

            return protocolSettings;
        }

        public bool ApplyRegionCode
        {
            set
            {
            }
        }

        private void UpdateSessionListCheckboxes(bool uncheckall)
        {
            // Off the UI thread the update is queued with BeginInvoke rather than run directly.
            if (InvokeRequired)
            {
                var m = new onUpdateSessionListCheckboxesDelegate(UpdateSessionListCheckboxes);
                BeginInvoke(m, new object[] { uncheckall });
            }
            else
            {
                // Each item is unchecked when uncheckall is set or the selected session has no
                // data.
                var session = dpSessionManager.SelectedSession;
                for (int i = 0; i < dpSessionManager.SessionList.Count; i++)
                {
                    if (uncheckall || !session.HasData())
                    {
                        sessionListControl1.SetItemCheck(i, false);
                    }

                    // Mark current session as unselectable when current session is selected.
                    // Also, if current session has no data, prevent selection of current session.
                    // Mark session which is selected as unselectable.
                    if ((sessionListControl1.SelectedIndex == 0 && !dpSessionManager.SessionList[0].HasData()) ||
                        (i == (sessionListControl1.SelectedIndex) || (i == 0 && !dpSessionManager.SessionList[0].HasData())))
                    {
                        sessionListControl1.SetItemCheck(i, false);
                        sessionListControl1.SetItemEnable(i, false);
                    }
                    else
                    {
                        // Other items are enabled only if they can be overlaid with the current
                        // test's settings, so a current test must exist here.
                        sessionListControl1.SetItemEnable(i, dpSessionManager.SessionList[i].IsOverlayable(TestManager.Instance().CurrentTest.TestSettings.CommonSettings));
                    }
                }
            }
            if (uncheckall)
            {
                // Resetting the colour stack lets overlay colours start over once all checks are
                // cleared.
                colorStack.Reset();
            }
        }

        /// <summary>
        /// Converts screen to client coordinates by subtracting the client origin's screen
        /// position; with the origin at (100,200), the point (150,260) becomes (50,60).
        /// </summary>
        private Point ScreenToClient(Point screenPoint)
        {
            var topleft = PointToScreen(ClientRectangle.Location);
            return new Point(screenPoint.X - topleft.X, screenPoint.Y - topleft.Y);
        }

        #region IModule Members

        public void StopModule()
        {
        }
        #endregion

        /// <summary>
        /// Remote controlling the suite to show a specific test in a specific protocol.
        /// </summary>
        /// <param name="side">
        /// Determines what to do with the ear(s) the test in the protocol must be performed 
        /// </param>
        /// <param name="protocolGuid">
        /// The GUID of the protocol
        /// </param>
        /// <param name="testIndex">
        /// The index of the test within the protocol.
        /// </param>
        public void ShowTest(ZenveNo.GeneralHardware.DeviceSync.Side side, Guid protocolGuid, int testIndex)
        {
        }

        /// <summary>
        /// The current session is never read-only, and neither is any session with no database or a
        /// remote database.
        /// </summary>
        public bool IsReadOnlyReport()
        {
            // If current session then not read only.
            if (sessionListControl1.SelectedIndex == 0) return false;

            // If no dongle then always false.
            if (suiteControl.Database.DatabaseType == DatabaseType.None || suiteControl.Database.DatabaseType == DatabaseType.RemoteDatabase) return false; 

            // If standalone, no internet check is done. So, a newly loaded previously created record with a
            // date older than today will still be available when making new measurements. This to support usage inside a production environment.
            // Also for 3i, protection of reports based on day is skipped.
            if (suiteControl.Database.DatabaseType == DatabaseType.DiskDatabase)
            {
                DateTime date = dpSessionManager.SelectedSession.GetISession.CreateDate;
                DateTime createDate = date.Date;
                return createDate.Equals(DateTime.Now.Date) ? false : true;
            }

            // All other database types make historic sessions read-only.
            return true;
        }

        private void sessionListControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored while another selection, protocol, checkbox or save operation is running, or
            // before the control is Activated.
            if (selectSessionIsActive || selectProtocolIsActive || selectCheckBoxActive || saveIsActive || !Activated) return;

            // Overlays and their colours are dropped before switching, since they are tied to
            // indices in the old view.
            dpGraphs1.ClearOverlay();
            overlaySessions.Clear();
            colorStack.Reset();

            // When current session is selected then the rtest and dptg must be greyed.
            DisplayStartButton();

            // The try/finally clears the flag even if the session change throws, so later
            // selections are not blocked for good.
            selectSessionIsActive = true;
            try
            {
                SessionChangedCommonPart();
                UpdateSessionListCheckboxes(true);
            }
            finally
            {
                selectSessionIsActive = false;
            }

            // The test manager is flagged historic for every index above 0.
            TestManager.Instance().IsHistoric = sessionListControl1.SelectedIndex > 0;
        }

        /// <summary>
        /// Adds or removes a session overlay when a list item is checked; sessionlistChanging stops
        /// nested calls caused by the changes made here.
        /// </summary>
        private void sessionListControl1_CheckedChanged(object sender, EventArgs e)
        {
            if (sessionlistChanging)
            {
                return;
            }
            sessionlistChanging = true;
            var item = (SessionListItem)sender;
            // The item's Tag holds the session index; Convert.ToInt16 throws for a tag that is not
            // a number in Int16 range.
            int sessionindex = Convert.ToInt16(item.Tag);
            if (item.Checked)
            {
                // A checked item takes the next colour from the stack and gets a matching print
                // entry and graph overlay.
                Color color = colorStack.Pop();
                item.ForeColor = color;
                overlaySessions.Add(new PrintSession(dpSessionManager.SessionList[sessionindex], sessionindex, color));
                dpGraphs1.AddOverlay(dpSessionManager.SessionList[sessionindex], sessionindex, color,
                    TestManager.Instance().CurrentTest.TestSettings.CommonSettings);
            }
            else
            {
                // Only the first print entry with this index is removed; breaking out at once
                // avoids changing the list while enumerating it.
                foreach (PrintSession s in overlaySessions)
                {
                    if (s.index == sessionindex)
                    {
                        overlaySessions.Remove(s);
                        break;
                    }
                }
                item.ForeColor = Color.Black;
                var color = dpGraphs1.RemoveOverlay(sessionindex);
                // Black is not pushed back, so the stack holds only overlay colours.
                if (color != Color.Black)
                {
                    colorStack.Push(color);
                }
            }
            sessionlistChanging = false;
        }

        /// <summary>
        /// Opens the list to the stored expand position minus 46, with 46 as the floor; a stored
        /// 200 gives 154 and a stored 80 gives 46.
        /// </summary>
        private void sessionListControl1_Expanded(object sender, EventArgs e)
        {
            int setPos = ProtocolSettingsCollection.Instance().GlobalProtocolSettings.SidePanelExpandPosition - 46;
            if (setPos < 46)
                setPos = 46;
            UpdateSidePanel(setPos, true);
            // During initialization the persisted side panel position is left unchanged.
            if (!initializing)
            {
                ProtocolSettingsCollection.Instance().GlobalProtocolSettings.SidePanelPosition =
                    ProtocolSettingsCollection.Instance().GlobalProtocolSettings.SidePanelExpandPosition;
            }

        }

        /// <summary>
        /// Moves by the list's height above 46, shrinking it back to that height; a height of 246
        /// gives a move of -200. A stored position of 0 marks the panel as collapsed.
        /// </summary>
        private void sessionListControl1_Collapsed(object sender, EventArgs e)
        {
            // Move buttons back
            int setPos = -(sessionListControl1.Height - 46);

            UpdateSidePanel(setPos, true);
            ProtocolSettingsCollection.Instance().GlobalProtocolSettings.SidePanelPosition = 0;
        }

        private void sessionListControl1_DragMouseDown(object sender, EventArgs e)
        {
            sessionlistDrag = true;
            // The drag start is kept in client coordinates so later moves can be measured from it.
            sessionlistDragYPos = ScreenToClient(MousePosition).Y;
        }


        private void sessionListControl1_DragMouseUp(object sender, EventArgs e)
        {
            sessionlistDragYPos = ScreenToClient(MousePosition).Y;
            // Both stored positions take the new height, so the next expand returns to the size
            // left by the drag.
            ProtocolSettingsCollection.Instance().GlobalProtocolSettings.SidePanelPosition =
                sessionListControl1.Height;
            ProtocolSettingsCollection.Instance().GlobalProtocolSettings.SidePanelExpandPosition =
                sessionListControl1.Height;
            sessionlistDrag = false;
        }

        /// <summary>
        /// A zero move is ignored. With protocol access the four group boxes below the list are
        /// shifted by the move; otherwise only group box 5 is placed 5 pixels under the list.
        /// </summary>
        private void UpdateSidePanel(int move, bool updateOwnGroupbox)
        {
            if (move == 0) return;

            if (DPConfig.DPConfig.Configuration.HasProtocolAccess)
            {
                menuGroupBox7.Location = new Point(menuGroupBox7.Location.X, menuGroupBox7.Location.Y + move);
                menuGroupBox5.Location = new Point(menuGroupBox5.Location.X, menuGroupBox5.Location.Y + move);
                menuGroupBox4.Location = new Point(menuGroupBox4.Location.X, menuGroupBox4.Location.Y + move);
                menuGroupBox3.Location = new Point(menuGroupBox3.Location.X, menuGroupBox3.Location.Y + move);
            }
            else
            {
                menuGroupBox5.Location = new Point(0, sessionListControl1.Location.Y + sessionListControl1.Height + 5);
            }

            if (updateOwnGroupbox)
            {
                // The list itself is resized by the same amount, and Update repaints at once so
                // the panel follows the mouse.
                sessionListControl1.Expand(sessionListControl1.Height + move, false);
            }
            Update();
        }

        private void sessionListControl1_DragMouseMove(object sender, EventArgs e)
        {
            if (!sessionlistDrag) return;

            // The move is the mouse's travel since the last handled position, and currentLength is
            // the list's height above 46.
            int move = ScreenToClient(MousePosition).Y - sessionlistDragYPos;
            int currentLength = sessionListControl1.Height - 46;
            if (currentLength + move == 0)
                return;
            // A move that would shrink the list below 46 is cut to land on it; at height 100
            // (length 54) a move of -80 becomes -54.
            if (currentLength + move < 0)
            {
                move -= (currentLength + move);
            }
            
            sessionlistDragYPos = sessionlistDragYPos + move;
            // Dragging downward ends the drag when there is no free space left below the panel.
            if ((SessionListExpandSpace < 0) && (move > 0))
            {
                sessionlistDrag = false;
                return;
            }
            int toplength = sessionListControl1.Height - 46;
            // Dragging upward ends the drag when the list is already shorter than 46.
            if ((toplength < 0) && (move < 0))
            {
                sessionlistDrag = false;
                return;
            }

            UpdateSidePanel(move, true);
        }

        /// <summary>
        /// Free vertical space for the session list: from the bottom of group box 7 to the top of
        /// the instrument image, or without protocol access from 6 pixels below group box 5 to the
        /// top of group box 6. For example a top of 500 with box 7 at 400 and 80 high gives 20; a
        /// negative value means no room.
        /// </summary>
        private int SessionListExpandSpace
        {
            get
            {
                int menugroupboxoffsetheight;
                int menugroupboxoffset2height;
                {
                    Point location = labelInstrumentImage.Location;
                    menugroupboxoffsetheight = location.Y;
                }
                {
                    Point location = menuGroupBox7.Location;
                    menugroupboxoffset2height = location.Y + menuGroupBox7.Height;
                }
                if (!DPConfig.DPConfig.Configuration.HasProtocolAccess)
                {
                    Point location = menuGroupBox6.Location;
                    menugroupboxoffsetheight = location.Y;
                    menugroupboxoffset2height = menuGroupBox5.Location.Y + menuGroupBox5.Height + 6;

                }
                return menugroupboxoffsetheight - menugroupboxoffset2height;
            }
        }



        #region License Aid
        public void ReloadProtocols()
        {
        }
        #endregion

        /// <summary>
        /// Disposes the designer's component container when called from Dispose rather than a
        /// finalizer, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
