/*
 * Handles the test list and test-control events of the main measurement screen. Each TestButton in
 * scrollPanelTests carries its Test in Tag; clicking one makes that test current, and activation
 * then sets up licensing, the views, both ears' graphs, recorded data and duration text. Adding a
 * frequency or level swaps the protocol for temporary copies per ear, inserts the point and
 * re-selects the test to refresh the UI. The start and pause buttons drive logicManager. The view
 * checkboxes and norm selectors save to Settings.Default. Shared flags such as initializing,
 * freezeCurentView, addingMeasurePoint and rejectionLevelHasChanged coordinate these handlers.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.Logic.Tools;
using ZenveNo.ModuleControlInterface;
using ZenveNo.StandardCommunication;
using ZenveNo.UI;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;
using ProbeStatus = ZALNERO.DPOAE.DPCommon.ProbeStatus;
using ZALNERO.DPOAE.DPMainUI.Properties;
using ZALNERO.DPOAE.DPTestLogic;
using ZALNERO.DPOAE.DPUserGuide;
using ZALNERO.DPOAE.UI.DPTestUI;
using ZALNERO.Titan.SuiteControls;
using Debug = System.Diagnostics.Debug;
using Frequency = ZALNERO.DPOAE.Data.DPSettings.Frequency;
using Level = ZALNERO.DPOAE.Data.DPSettings.Level;
using MessageBox = ZenveNo.UI.MessageBox;
using NormCategory = ZALNERO.DPOAE.DPCommon.NormCategory;
using Test = ZALNERO.DPOAE.DPTestLogic.Test;
using Timer = System.Windows.Forms.Timer;

namespace ZALNERO.DPOAE.DPMainUI
{
    public partial class DPMainUI : GradientUserControl, IModule, IModuleSync, IModuleCombined
    {
        #region private methods

        #region UI changed methods

        /// <summary>
        /// Marks each test button with whether the session holds data for its name on the current
        /// ear. Returns the zero-based position of the first button with data, counting only
        /// TestButtons, or -1 when none has any. E.g. with buttons A, B, C where only B and C have
        /// data, it returns 1.
        /// </summary>
        private int UpdateTestButtonsForHasDataChecked()
        {
            var index = -1;
            var testIndex = 0;

            // Other controls in the panel are skipped and do not advance testIndex, so the result
            // follows button order rather than control order.
            foreach (Control control in scrollPanelTests.Controls)
            {
                if (control is TestButton)
                {
                    var testButton = (TestButton) control;
                    if (dpSessionManager.HasData(control.Text, logicManager.EarSide))
                    {
                        testButton.HasDataChecked = true;
                        if (index == -1)
                        {
                            index = testIndex;
                        }
                    }
                    else
                    {
                        testButton.HasDataChecked = false;
                    }
                    testIndex++;
                }
            }
            return index;
        }

        /// <summary>
        /// Finds the clicked button's position in the test manager by comparing its Tag with each
        /// test in enumeration order, then reports that position and the checked state to the logic
        /// manager. selectCheckBoxActive stays true for the whole call and is cleared in finally,
        /// even if the callback throws.
        /// </summary>
        public void OnCheckBoxAutoRun(object sender, EventArgs e)
        {
            selectCheckBoxActive = true;

            try
            {
                var index = -1;
                // index starts at -1 and is incremented before the compare, so the first test is
                // position 0; every matching test is reported, not only the first.
                foreach (var test in logicManager.GetTestManager)
                {
                    index++;
                    if (test == ((TestButton) sender).Tag)
                    {
                        logicManager.AutoRunCheckBoxChanged(index, ((TestButton) sender).Checked);
                    }
                }
            }
            finally
            {
                selectCheckBoxActive = false;
            }
        }

        /// <summary>
        /// Deactivates all test buttons, then reactivates only those whose Tag is the newly current
        /// test.
        /// </summary>
        private void TestManagerTestChanged(Test test)
        {
            foreach (Control control in scrollPanelTests.Controls)
            {
                if (control is TestButton)
                {
                    ((TestButton) control).Active = false;
                    if (control.Tag == test)
                    {
                        ((TestButton) control).Active = true;
                    }
                }
            }

            // The slider and the off checkbox are loaded from the test's settings only until the
            // user changes the rejection level. After that the user's value is kept across test
            // switches and pushed into each activated test instead.
            if (!rejectionLevelHasChanged)
            {
                vuSliderRejectionLevel.Value = test.GetTestSettings().CommonSettings.RejectionLevel;
                checkBoxRLOff.Checked = test.GetTestSettings().CommonSettings.RejectionLevelOff;
                rejectionLevelHasChanged = false;
            }
        }

        /// <summary>
        /// Non-left mouse clicks are ignored; keyboard or programmatic clicks, with other or null
        /// event args, pass through.
        /// </summary>
        private void OnTestButtonClick(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof (MouseEventArgs) &&
                ((MouseEventArgs) e).Button != MouseButtons.Left)
            {
                return;
            }

            // && binds tighter than ||, so this reads (same test and already active) or
            // ignoreTestButtonClick; either case leaves the selection as it is.
            if (TestManager.Instance().CurrentTest == ((TestButton) sender).Tag && ((TestButton) sender).Active ||
                ignoreTestButtonClick)
            {
                return;
            }
            // Leaving a test that has manually added points needs confirmation; Cancel keeps the
            // current test. OK removes the added frequencies and resets the start button label
            // from Continue to Start.
            if (ManuallyAddedPoints)
            {
                var dlgRes = MessageBox.Show(this, Resources.AddedPointsDeletion,
                    DPStatic.MessageCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation,
                    MessageBoxDefaultButton.Button1);
                if (dlgRes == DialogResult.Cancel)
                {
                    return;
                }

                RemoveAdditionalTestPoints();

                startButton1.Text = Resources.Start;
            }
            dpGraphs1.ClearMarkers();

            foreach (Control control in scrollPanelTests.Controls)
            {
                if (control is TestButton)
                {
                    ((TestButton) control).Active = false;
                }
            }
            // The new current test comes from the clicked button's Tag; the session list
            // checkboxes are then refreshed and the pressure controls reset with no record.
            TestManager.Instance().CurrentTest = (Test) ((TestButton) sender).Tag;
            UpdateSessionListCheckboxes(true);

            UpdatePressureControls(null);
        }

        /// <summary>
        /// Sets up the whole screen for the activated test: validity and license checks, view
        /// modes, graphs for both ears, rejection level, recorded data and duration text, then
        /// permissions and overlays.
        /// </summary>
        private void OnTestButtonActivated(object sender, EventArgs e)
        {
            TestManager.Instance().CurrentTest = (Test) ((TestButton) sender).Tag;
            var testSettings = TestManager.Instance().CurrentTest.GetTestSettings();

            // A DPGram test with no frequencies, or a DPIO test with no levels, cannot run. Its
            // button is unchecked and deactivated, no test is left current, autorun is cleared and
            // the tooltip explains the state.
            if (testSettings.CommonSettings.Frequencies.Count == 0 &&
                testSettings.CommonSettings.TestType == TestType.DPGram ||
                testSettings.CommonSettings.Levels.Count == 0 &&
                testSettings.CommonSettings.TestType == TestType.DPIO)
            {
                ((TestButton) sender).Checked = ((TestButton) sender).Active = false;
                TestManager.Instance().CurrentTest = null;
                testSettings.CommonSettings.AutoRun = false;
                toolTip1.SetToolTip(sender as Control, Resources.UnconfiguredTest);
                return;
            }

            // The result is an integer compared with zero; any positive value is treated as a
            // license problem.
            var selectedSessionHasALicenseError = licenseholder.HasLicenseToFrequency(TestManager.Instance().CurrentTest);

            // Applies only after initialization, while the control is activated and the selected
            // session is the current one. The button and autorun are always switched off here, but
            // the warning and early return happen only when the first session list entry is
            // selected; otherwise activation continues with the test disabled.
            if (!initializing && Activated && selectedSessionHasALicenseError > 0 &&
                DpSessionManager.Instance().IsSelectedCurrent())
            {
                ((TestButton) sender).Checked = ((TestButton) sender).Active = false;
                testSettings.CommonSettings.AutoRun = false;
                if (selectedSessionHasALicenseError > 0 && sessionListControl1.SelectedIndex == 0)
                {
                    MessageBox.Show(this, Resources.TheScreenerIsNotLicensed, DPStatic.MessageCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }

            SetView(testSettings.CommonSettings.AdvancedView);

            // View choices come from the test settings unless the ear button caused this
            // activation or the view is frozen. When addingMeasurePoint is set, the saved
            // dual-view preference replaces the test's SingleView value.
            if (!roundButtonEarClicked && (!freezeCurentView))
            {
                bool showSingleView = testSettings.CommonSettings.SingleView;
                if (addingMeasurePoint)
                {
                    showSingleView = !Settings.Default.ShowDualView;
                }
                SetSingleView(showSingleView);
                checkBoxDualView.Checked = !showSingleView;
                checkBoxSummary.Checked = testSettings.CommonSettings.SummaryView;
            }

            DisplayLogic();
            // The graph is reset to the test's view only when the view is not frozen.
            Graphs.SetTest(TestManager.Instance().CurrentTest, logicManager.EarSide, !freezeCurentView);

            // The opposite ear's first protocol is searched for a test of the same name; a fresh
            // Test built from its settings is loaded for that ear, so both sides show the same
            // test layout.
            EarSide earside = (logicManager.EarSide == EarSide.Left) ? EarSide.Right : EarSide.Left;
            ProtocolSettings others = ProtocolSettingsCollection.Instance().GetCurrentProtocol(earside)[0];

            foreach (var test in others.Tests)
            {
                if (test.TestName == testSettings.TestName)
                {
                    Test newTest = TestManager.CreateTest(test.CommonSettings.TestType);
                    newTest.SetTestSettings(test);
                    Graphs.SetTest(newTest, earside, true);
                }
            }

            // A rejection level the user changed overrides the value stored in the newly activated
            // test.
            if (rejectionLevelHasChanged)
            {
                TestManager.Instance().CurrentTest.SetRejectionLevel(vuSliderRejectionLevel.Value);
            }
            // The record is looked up by the button text, which is the test name; a null record is
            // passed on as is to the graphs and pressure controls.
            var record = dpSessionManager.GetTestRecordByName(((TestButton) sender).Text);
            Graphs.SetData(record);
            UpdatePressureControls(record);

            // With data for this ear, the indicator shows the duration of the first matching
            // entry, cut to whole seconds by the int cast (12.7 s gives 12). Without data it shows
            // the test's maximum time, or stays empty when that is zero or less.
            if (record != null && record.HasData(logicManager.EarSide))
            {
                var foundRecords = record.Data.Where(d => d.Measured.Earside == logicManager.EarSide);
                RecordedData data = foundRecords.FirstOrDefault();

                progressIndicatorTest.Text = data != null
                    ? FormatTime((int) data.Measured.Duration.TotalSeconds)
                    : string.Empty;
            }
            else
            {
                progressIndicatorTest.Text = testSettings.CommonSettings.MaxTestTime > 0
                    ? FormatTime(testSettings.CommonSettings.MaxTestTime)
                    : string.Empty;
            }

            SetPermissions();
            AddOverlays();
        }

        /// <summary>
        /// Replays the CheckedChanged handler with null event args for each active session list
        /// item, so overlays are re-applied after a test switch.
        /// </summary>
        private void AddOverlays()
        {
            var items = sessionListControl1.GetActiveitems();
            foreach (var item in items)
            {
                sessionListControl1_CheckedChanged(item, null);
            }
        }

        /// <summary>
        /// Single view shows only the current ear; any side other than Left maps to Right. Dual
        /// view shows Both.
        /// </summary>
        private void SetSingleView(bool showSingleView)
        {
            Graphs.EarSide = showSingleView
                ? (logicManager.EarSide == EarSide.Left ? EarSide.Left : EarSide.Right)
                : EarSide.Both;
        }

        /// <summary>
        /// Removes every manually added frequency from the current test and clears PointsAdded;
        /// added levels are not touched here.
        /// </summary>
        private void RemoveAdditionalTestPoints()
        {
            logicManager.GetTestManager.CurrentTest.GetTestSettings().CommonSettings.Frequencies.RemoveAll(
                frequency => frequency.ManuallyAdded);
            logicManager.GetTestManager.CurrentTest.GetTestSettings().CommonSettings.PointsAdded = false;
        }

        /// <summary>
        /// Inserts a user-chosen frequency into the current test. If the protocol is not yet
        /// temporary, the original is kept in OriginalProtocol and a clone per ear, named with "*",
        /// marked temporary and with pass/refer disabled for this test, replaces it. The clone for
        /// the current ear is loaded into the test manager.
        /// </summary>
        private void OnFrequencyAddedToTest(Frequency frequency)
        {
            // addingMeasurePoint stays set through the whole insertion, including the
            // re-activation below, and finally clears it even on early return or exception.
            addingMeasurePoint = true;

            HasAddedPoints = true;

            try
            {
                // index is read before the protocol swap; the clones keep the test order, so the
                // same position names the same test in them.
                int index = TestManager.Instance().IndexOf(TestManager.Instance().CurrentTest);
                if (!logicManager.CurrentProtocol.GeneralProtocolSettings.Temporary)
                {
                    logicManager.OriginalProtocol = logicManager.CurrentProtocol;

                    if (logicManager.CurrentProtocol == null)
                    {
                        return;
                    }
                    // Each ear gets its own clone, so the left and right protocols can change
                    // independently afterwards.
                    var protocol = (ProtocolSettings) logicManager.OriginalProtocol.Clone();
                    protocol.Name += "*";
                    protocol.Temporary = true;
                    protocol.Tests[index].CommonSettings.EnablePassRefer = false;

                    ProtocolSettingsCollection.Instance()
                        .SetProtocolSettings(protocol, EarSide.Left);

                    if (logicManager.EarSide == EarSide.Left)
                    {
                        logicManager.LoadProtocolToTestManager(protocol);
                    }

                    var protocol2 = (ProtocolSettings) logicManager.OriginalProtocol.Clone();
                    protocol2.Name += "*";
                    protocol2.Temporary = true;
                    protocol2.Tests[index].CommonSettings.EnablePassRefer = false;

                    ProtocolSettingsCollection.Instance()
                        .SetProtocolSettings(protocol2, EarSide.Right);
                    if (logicManager.EarSide == EarSide.Right)
                    {
                        logicManager.LoadProtocolToTestManager(protocol2);
                    }
                    LoadCurrentProtocolToComboBox();
                }

                // After Sort, IndexOf finds where the new point landed in the list's own ordering.
                frequency.ManuallyAdded = true;
                logicManager.CurrentProtocol.Tests[index].CommonSettings.Frequencies.Add(frequency);
                logicManager.CurrentProtocol.Tests[index].CommonSettings.Frequencies.Sort();

                int pointIndex = logicManager.CurrentProtocol.Tests[index].CommonSettings.Frequencies.IndexOf(frequency);

                // Interpolation uses only the neighbours that exist, with null for a missing side.
                // E.g. in the sorted list [a, b, d], inserting c gives position 2 and interpolates
                // from b and d; a point sorting before a lands at 0 and uses only the next point.
                if (pointIndex == 0)
                {
                    logicManager.CurrentProtocol.Tests[index].CommonSettings.Frequencies[pointIndex].InterpolateValues(
                        null, logicManager.CurrentProtocol.Tests[index].CommonSettings.Frequencies[pointIndex + 1]);
                }
                else if (pointIndex + 1 == logicManager.CurrentProtocol.Tests[index].CommonSettings.Frequencies.Count)
                {
                    logicManager.CurrentProtocol.Tests[index].CommonSettings.Frequencies[pointIndex].InterpolateValues(
                        logicManager.CurrentProtocol.Tests[index].CommonSettings.Frequencies[pointIndex - 1], null);
                }
                else
                {
                    logicManager.CurrentProtocol.Tests[index].CommonSettings.Frequencies[pointIndex].InterpolateValues(
                        logicManager.CurrentProtocol.Tests[index].CommonSettings.Frequencies[pointIndex - 1],
                        logicManager.CurrentProtocol.Tests[index].CommonSettings.Frequencies[pointIndex + 1]);
                }

                logicManager.CurrentProtocol.Tests[index].CommonSettings.EnablePassRefer = false;
                logicManager.CurrentProtocol.Tests[index].CommonSettings.PointsAdded = true;
                // Every test in the manager with this test's name gets the updated settings, so
                // the loaded test sees the new point.
                foreach (var test in TestManager.Instance())
                {
                    if (test.TestSettings.TestName == logicManager.CurrentProtocol.Tests[index].TestName)
                    {
                        test.SetTestSettings(logicManager.CurrentProtocol.Tests[index]);
                    }
                }

                // Marks the selected session's settings temporary and pushes the current protocol
                // into the session before the combo box is reloaded.
                dpSessionManager.SelectedSession.Settings[0].Settings.Temporary = true;
                DpSessionManager.Instance().UpdateCurrentProtocolSettings();
                LoadCurrentProtocolToComboBox();

                freezeCurentView = true;
                // Force refresh of the UI even if the selected index does not change
                logicManager.GetTestManager.Index = -1;
                // freezeCurentView around the re-selection keeps the current graph view; if index
                // is past the end of the list, the first test is selected.
                logicManager.GetTestManager.Index = logicManager.GetTestManager.Count > index ? index : 0;
                freezeCurentView = false;

                // The start button now reads Continue, and setup entry is disabled while the
                // protocol carries added points.
                startButton1.Text = Resources.Continue;
                iconButtonSetup.Enabled = false;
                temporarySetupToolStripMenuItem.Enabled = false;

                //show which tests have data
                UpdateTestButtonsForHasDataChecked();
            }
            finally
            {
                addingMeasurePoint = false;
            }
        }

        /// <summary>
        /// Same flow as the frequency insertion, but for a level: the clones keep pass/refer
        /// enabled, no interpolation is done, and the test index is read after the protocol swap.
        /// </summary>
        private void OnLevelAddedToTest(Level level)
        {
            addingMeasurePoint = true;

            HasAddedPoints = true;

            try
            {
                if (!logicManager.CurrentProtocol.GeneralProtocolSettings.Temporary)
                {
                    logicManager.OriginalProtocol = logicManager.CurrentProtocol;

                    if (logicManager.CurrentProtocol == null)
                    {
                        return;
                    }
                    var protocol = (ProtocolSettings) logicManager.OriginalProtocol.Clone();
                    protocol.Name += "*";
                    protocol.Temporary = true;

                    ProtocolSettingsCollection.Instance()
                        .SetProtocolSettings(protocol, EarSide.Left);

                    if (logicManager.EarSide == EarSide.Left)
                    {
                        logicManager.LoadProtocolToTestManager(protocol);
                    }

                    var protocol2 = (ProtocolSettings) logicManager.OriginalProtocol.Clone();
                    protocol2.Name += "*";
                    protocol2.Temporary = true;
                    ProtocolSettingsCollection.Instance()
                        .SetProtocolSettings(protocol2, EarSide.Right);
                    if (logicManager.EarSide == EarSide.Right)
                    {
                        logicManager.LoadProtocolToTestManager(protocol2);
                    }
                    LoadCurrentProtocolToComboBox();
                }


                int index = TestManager.Instance().IndexOf(TestManager.Instance().CurrentTest);

                level.ManuallyAdded = true;
                logicManager.CurrentProtocol.Tests[index].CommonSettings.Levels.Add(level);
                logicManager.CurrentProtocol.Tests[index].CommonSettings.Levels.Sort();
                logicManager.CurrentProtocol.Tests[index].CommonSettings.PointsAdded = true;
                foreach (var test in TestManager.Instance())
                {
                    if (test.TestSettings.TestName == logicManager.CurrentProtocol.Tests[index].TestName)
                    {
                        test.SetTestSettings(logicManager.CurrentProtocol.Tests[index]);
                    }
                }

                dpSessionManager.SelectedSession.Settings[0].Settings.Temporary = true;
                DpSessionManager.Instance().UpdateCurrentProtocolSettings();
                LoadCurrentProtocolToComboBox();
                // Force refresh of the UI even if the selected index does not change
                logicManager.GetTestManager.Index = -1;
                // Here Index is set to -1 before freezeCurentView is raised, so only the
                // re-selection of the real position runs with the view frozen.
                freezeCurentView = true;
                logicManager.GetTestManager.Index = logicManager.GetTestManager.Count > index ? index : 0;
                freezeCurentView = false;

                startButton1.Text = Resources.Continue;
                iconButtonSetup.Enabled = false;
                temporarySetupToolStripMenuItem.Enabled = false;

                //show which tests have data
                UpdateTestButtonsForHasDataChecked();
            }
            finally
            {
                addingMeasurePoint = false;
            }
        }

        /// <summary>
        /// Starts or stops depending on whether the current test is running. Starting checks probe,
        /// calibration, licenses and selection, asks before overwriting data, disables the buttons,
        /// then continues or starts. Stopping ends the run and restores the idle controls.
        /// </summary>
        private void startButton1_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof (MouseEventArgs) &&
                ((MouseEventArgs) e).Button != MouseButtons.Left)
            {
                return;
            }

            if (startButton1.Enabled == false)
            {
                return;
            }

            if (TestManager.Instance().CurrentTest == null)
            {
                return;
            }

            try
            {
                if (TestManager.Instance().CurrentTest.IsRunning() == false)
                {
                    int index = TestManager.Instance().IndexOf(TestManager.Instance().CurrentTest);

                    // A missing probe blocks the start only when a connection type is set; with
                    // ConnectionType.None the start goes ahead.
                    if (probeStatus == ProbeStatus.NoProbe || ProbeConnectedStatus == false)
                    {
                        if (logicManager.ConnectionType != ConnectionType.None)
                        {
                            MessageBox.Show(this, Resources.NoProbeConnected, DPStatic.MessageCaption,
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }

                    if (probeCalibrationMissing)
                    {
                        MessageBox.Show(this, Resources.ProbeUncalibrated,
                            DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // Tests without a license, and every test when peak pressure is chosen without
                    // the right to edit it, lose autorun. allUnchecked stays true unless some test
                    // keeps autorun.
                    bool allUnchecked = true;
                    for (var i = 0; i < logicManager.GetTestManager.Count; i++)
                    {
                        var test = logicManager.GetTestManager[i];
                        if (!licenseholder.HasLicense(test, false) || (
                            !licenseholder.HasLicenseToEditPeakPressure && radioButtonPeak.Checked
                            )
                           )
                        {
                            test.AutoRun = false;
                        }

                        if (test.AutoRun)
                        {
                            allUnchecked = false;
                        }
                    }

                    if (allUnchecked)
                    {
                        // no test selected: check the button of the current test if it is enabled
                        for (var i = 0; i < scrollPanelTests.Controls.Count; i++)
                        {
                            if (scrollPanelTests.Controls[i].GetType() == typeof (TestButton))
                            {
                                var testButton = (TestButton) (scrollPanelTests.Controls[i]);
                                // The current test's button is matched by its text against the
                                // test name, and it must be enabled to be checked.
                                if (scrollPanelTests.Controls[i].Text == logicManager.GetTestManager[index].TestSettings.TestName
                                    && testButton.Enabled)
                                {
                                    testButton.Checked = true;
                                    allUnchecked = false;
                                }
                            }
                        }
                    }

                    // Nothing is selected even after the fallback, so the start is refused.
                    if (allUnchecked)
                    {
                        MessageBox.Show(this, Resources.String_NoTestSelected,
                            DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // The overwrite question is skipped when ManuallyAddedPoints is set. The start
                    // button is disabled while the dialog is open and enabled again before the
                    // answer is checked.
                    var testsContainData = logicManager.CheckSelectedTestsForData();
                    if (testsContainData && !ManuallyAddedPoints)
                    {
                        startButton1.Enabled = false;
                        var answer =
                            MessageBox.Show(this,
                                Resources.TestsContainingDataMessage,
                                DPStatic.MessageCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation,
                                MessageBoxDefaultButton.Button1);
                        startButton1.Enabled = true;
                        if (answer == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                    // Test and control buttons are disabled before the run begins; the stop and
                    // error paths enable them again.
                    UpdateTestButtonState(false);
                    UpdateButtonState(false);
                    if (ManuallyAddedPoints)
                    {
                        ContinueTest();
                    }
                    else
                    {
                        StartTest();
                    }
                }
                else
                {
                    // After the logic stops, the current test is finished, the pause state and
                    // labels are reset, and the buttons and session list checkboxes are enabled
                    // again.
                    logicManager.Stop();

                    ManualTestDone(TestManager.Instance().CurrentTest);
                    startButton1.Text = Resources.Start;
                    pauseButton1.Text = Resources.String_Pause;
                    paused = false;
                    pauseButton1.Enabled = false;
                    UpdateButtonState(true);
                    UpdateTestButtonState(true);
                    UpdateSessionListCheckboxes(false);
                }
            }
            catch (TimeoutException ex)
            {
                // A timeout enables the buttons again and shows the exception text; the start and
                // pause labels are left unchanged.
                UpdateButtonState(true);
                UpdateTestButtonState(true);
                MessageBox.Show(this, ex.Message,
                    DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (CommandFailedException ex)
            {
                // One specific command error code is handled like a manual stop followed by a
                // transducer configuration warning. Any other command failure is rethrown to the
                // caller.
                if (ex.ErrorCode == 33882120u)
                {
                    logicManager.Stop();

                    ManualTestDone(TestManager.Instance().CurrentTest);
                    startButton1.Text = Resources.Start;
                    pauseButton1.Text = Resources.String_Pause;
                    paused = false;
                    pauseButton1.Enabled = false;
                    UpdateButtonState(true);
                    UpdateTestButtonState(true);
                    UpdateSessionListCheckboxes(false);

                    MessageBox.Show(this, Resources.String_TransducerConfigError,
                        DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// paused tracks the state, and the label names the action of the next click: Resume while
        /// paused, Pause otherwise. Non-left mouse clicks are ignored.
        /// </summary>
        private void pauseButton1_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof (MouseEventArgs) &&
                ((MouseEventArgs) e).Button != MouseButtons.Left)
            {
                return;
            }

            if (paused)
            {
                pauseButton1.Text = Resources.String_Pause;
                logicManager.Resume();
            }
            else
            {
                pauseButton1.Text = Resources.String_Resume;
                logicManager.Pause();
            }
            paused = !paused;
        }

        /// <summary>
        /// Dual view and summary exclude each other: turning this on while summary is on unchecks
        /// summary, whose own handler then saves its state. The choice is saved and the display
        /// redrawn, but only after initialization.
        /// </summary>
        private void checkBoxDualView_CheckStateChanged(object sender, EventArgs e)
        {
            if (initializing == false)
            {
                if (checkBoxSummary.Checked && checkBoxDualView.Checked)
                {
                    checkBoxSummary.Checked = false;
                }
                Settings.Default.ShowDualView = checkBoxDualView.Checked;
                Settings.Default.Save();
                DisplayLogic();
            }
        }

        /// <summary>
        /// Mirrors the dual-view handler: enabling summary unchecks dual view before the setting is
        /// saved and the display redrawn.
        /// </summary>
        private void checkBoxSummary_CheckStateChanged(object sender, EventArgs e)
        {
            if (initializing == false)
            {
                if (checkBoxSummary.Checked && checkBoxDualView.Checked)
                {
                    checkBoxDualView.Checked = false;
                }

                Settings.Default.ShowSummaryView = checkBoxSummary.Checked;
                Settings.Default.Save();

                DisplayLogic();
            }
        }

        /// <summary>
        /// The category is saved, passed to the logic and the norm data is loaded again for it.
        /// </summary>
        void dpGraphs1_NormDataChanged(object sender, NormCategory category)
        {
            Settings.Default.SelectedNormCategory = category;
            Settings.Default.Save();
            logicManager.SelectedNormCategory = category;
            InitializeNormData();
        }

        /// <summary>
        /// Saved and passed to the logic; unlike a category change, the norm data is not reloaded.
        /// </summary>
        void dpGraphs1_LowerPercentileChanged(object sender, NormDataPercentile percentile)
        {
            Settings.Default.SelectedLowerPercentile = percentile;
            Settings.Default.Save();
            logicManager.LowerPercentile = percentile;
        }

        void dpGraphs1_UpperPercentileChanged(object sender, NormDataPercentile percentile)
        {
            Settings.Default.SelectedUpperPercentile = percentile;
            Settings.Default.Save();
            logicManager.UpperPercentile = percentile;
        }

        /// <summary>
        /// Every slider change reaches the logic, but only changes after initialization count as
        /// user changes that later override the tests' stored levels.
        /// </summary>
        private void vuSliderRejectionLevel_ValueChanged(object sender, EventArgs e)
        {
            logicManager.SetRejectionLevel(vuSliderRejectionLevel.Value);
            if (!initializing)
            {
                rejectionLevelHasChanged = true;
            }
        }

        /// <summary>
        /// Arrow keys are passed to ProcessCmdKey with an empty Message. Every key is marked as an
        /// input key, so it goes to the slider instead of being taken for focus navigation.
        /// </summary>
        private void vuSliderRejectionLevel_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down ||
                e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                var msg = new Message();
                ProcessCmdKey(ref msg, e.KeyData);
            }
            e.IsInputKey = true;
        }

        private void checkBoxRLOff_CheckStateChanged(object sender, EventArgs e)
        {
            logicManager.SetRejectionLevelOff(checkBoxRLOff.Checked);
        }

        private void iconButtonSetup_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof (MouseEventArgs) &&
                ((MouseEventArgs) e).Button != MouseButtons.Left)
            {
                return;
            }

            EnterTemporarySetup();
        }

        /// <summary>
        /// Fires once because the timer disables itself; the info panel is placed 10 pixels right
        /// of and 20 pixels below the mouse position and then shown.
        /// </summary>
        private void OnHoverTimerTick(object sender, EventArgs e)
        {
            hoverTimer.Enabled = false;
            var infoLocation = Control.MousePosition;
            infoLocation.Offset(10, 20);
            testInfo.Location = infoLocation;
            testInfo.Show();
        }

        #endregion UI changed methods

        #endregion private methods
    }
}
