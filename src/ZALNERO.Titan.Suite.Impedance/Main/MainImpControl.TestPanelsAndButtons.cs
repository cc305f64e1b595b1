/*
 * Manages the impedance module's test buttons and its main display area. It swaps the visible
 * TableLayoutPanel between a single test's view and the combined view, and updates the test and
 * start buttons from the current settings index, ear side, view state and test state. It also
 * builds each test's default controls. Test buttons carry their settings index as Tag text, which
 * is converted to an int and compared with currentSettingsIndex or passed to logicManager.
 * Controls built by AddDefaultView are subscribed to testObs, and LoadPanel deactivates the
 * outgoing panel's observers before activating the incoming ones with currentSettingsIndex.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.ModuleControlInterface;
using ZenveNo.UI;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.Properties;
using ZALNERO.Titan.Suite.Impedance.TestsSettings;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using Resources = ZALNERO.Titan.Suite.Impedance.Properties.Resources;

using IMPUI = ImpUIControls;
using TableLayoutPanel = ZenveNo.UI.TableLayoutPanel;


namespace ZALNERO.Titan.Suite.Impedance.Main
{
    public partial class MainImpControl : GradientUserControl, IModule, ISettingObserver,
                                            ISessionObserver, IModuleSync, ZenveNo.GeneralSuiteAndModuleInterface.IMP.IPressureData, IModuleCombined
    {
        /// <summary>
        /// Forwards a test button's auto-run checkbox state to logicManager, keyed by the settings
        /// index stored in the button's Tag. The sender must be a TestButton, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public void OnCheckBoxAutoRun(object sender, EventArgs e)
        {
            var testbutton = (TestButton) sender;
            // A button without a Tag has no test index, so the change is dropped.
            if (testbutton.Tag == null)
            {
                return;
            }

            // Convert.ToInt32 accepts the Tag as a number or a numeric string; for example, a Tag
            // of "3" gives index 3.
            int testBoxindex = Convert.ToInt32(testbutton.Tag);
            logicManager.AutoRunCheckBoxChanged(testBoxindex, ((TestButton) sender).Checked);
        }

        /// <summary>
        /// Shows a table panel in mainPanel, replacing the one currently shown. When testindex is
        /// zero or more, it uses the panel of the first entry in testViews whose associatedTests
        /// contains that index instead of tlp. Passing -1, as SetCombinedViewButton does for the
        /// combined panel, keeps tlp as given.
        /// </summary>
        private void LoadPanel(TableLayoutPanel tlp, int testindex)
        {
            // A null tlp exits before the testViews lookup, so nothing changes even when testindex
            // would have found a panel.
            if (tlp == null)
            {
                return;
            }

            if (testindex >= 0)
            {
                foreach (TestView tv in testViews)
                {
                    if (tv.associatedTests.IndexOf(testindex) >= 0)
                    {
                        tlp = tv.Panel;
                        break;
                    }
                }
            }

            tlp.Dock = DockStyle.Fill;
            tlp.Size = mainPanel.DisplayRectangle.Size;

            if (mainPanel.Controls.Count > 0)
            {
                if (mainPanel.Controls.Count > 0)
                {
                    // The outgoing panel's children are deactivated before it is removed. Every
                    // child must implement ISessionObserver, because the foreach casts each
                    // control and would throw InvalidCastException otherwise. A first control that
                    // is not a TableLayoutPanel is removed without deactivation.
                    var tableLayout = mainPanel.Controls[0] as TableLayoutPanel;
                    if (tableLayout != null)
                    {
                        foreach (ISessionObserver sO in tableLayout.Controls)
                        {
                            sO.Deactivate();
                        }
                    }
                    mainPanel.Controls.RemoveAt(0);
                }
            }
            mainPanel.Controls.Add(tlp);

            // Reads the new panel back as the first control, which relies on mainPanel holding
            // only the single panel removed above.
            var currentinterior = (TableLayoutPanel) mainPanel.Controls[0];
            currentinterior.Focus();
            foreach (ISessionObserver sO in currentinterior.Controls)
            {
                // Reflex matrix, decay and latency controls are reinitialized before activation
                // when the combined view is shown, or when a single view is shown while a combined
                // panel exists. Otherwise they are only activated.
                if (isCombinedView)
                {
                    if (sO is IMPUI.ReflexMatrixControl.ReflexMatrixControlFinal ||
                        sO is IMPUI.ReflexDecayControl || sO is IMPUI.ReflexLatencyControl)
                    {
                        sO.InitializeUsercontrol();
                    }
                }
                else if (combinedPanel != null)
                {
                    if (sO is IMPUI.ReflexMatrixControl.ReflexMatrixControlFinal ||
                        sO is IMPUI.ReflexDecayControl || sO is IMPUI.ReflexLatencyControl)
                    {
                        sO.InitializeUsercontrol();
                    }
                }
                // Every observer in the panel is activated with currentSettingsIndex, and
                // tympanogram controls are also repainted through Refresh.
                sO.Activate(currentSettingsIndex);
                if (sO is IMPUI.TympControl) ((UserControl) sO).Refresh();
            }
        }

        #region ContentFrame Update
        /// <summary>
        /// Syncs each TestButton in panel1 with the current state. Active marks the button whose
        /// Tag index equals currentSettingsIndex, and HasDataChecked shows whether TestDataManager
        /// holds data for that test on logicManager.Earside. The back colour follows the ear: blue
        /// for left, red for right.
        /// </summary>
        protected virtual void UpdateTestButtons()
        {
            TestDataManager testDataManager = TestDataManager.Instance();

            foreach (Control c in panel1.Controls)
            {
                // Controls other than TestButton in panel1 are skipped.
                if (!(c is TestButton))
                {
                    continue;
                }
                var testbutton = (TestButton) c;
                // Every TestButton needs a non-null Tag here, because Tag.ToString() is called on
                // it; an empty Tag string keeps the default index 0.
                int testBoxindex = 0;
                if (testbutton.Tag.ToString() != "")
                {
                    testBoxindex = Convert.ToInt32(testbutton.Tag.ToString());
                    
                }
                if (currentSettingsIndex == testBoxindex)
                {
                    testbutton.Active = true;
                }
                else
                {
                    testbutton.Active = false;
                }

                TestData testData = testDataManager.GetTestData(testBoxindex);
                // A test index without TestData ends the whole update, leaving any later buttons
                // as they were.
                if (testData == null)
                {
                    return;
                }

                if (testData.HasData(logicManager.Earside))
                {
                    testbutton.HasDataChecked = true;
                }
                else
                {
                    testbutton.HasDataChecked = false;
                }

                // For an ear side that is neither left nor right, the back colour is left
                // unchanged.
                if (logicManager.Earside == EarSide.Left) testbutton.BackColor = Colors.Blue;
                if (logicManager.Earside == EarSide.Right) testbutton.BackColor = Colors.Red;
            }
        }

        /// <summary>
        /// Checks the TestButton whose Tag index equals currentSettingsIndex and unchecks all
        /// others. Buttons with an empty Tag string are left alone, and the &amp;&amp; order means
        /// Tag is only read for TestButtons.
        /// </summary>
        private void SetManualTestButton()
        {
            foreach (Control c in panel1.Controls)
            {
                if (c is TestButton && c.Tag.ToString() != "")
                {
                    int testBoxindex = Convert.ToInt32(c.Tag.ToString());
                    if (testBoxindex == currentSettingsIndex)
                    {
                        ((TestButton) c).Checked = true;
                    }
                    else
                    {
                        ((TestButton) c).Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the start button's enabled state, visibility and caption, and the F3 label on
        /// titanButtons. These depend on the license, protocol list, view state, test type, run
        /// mode and connection. The checks run in order and the first three can return early, so
        /// later steps apply only once a license, at least one protocol, a non-negative test index
        /// and a non-preview view are present.
        /// </summary>
        protected virtual void UpdateStartbutton()
        {
            // Without the PC control license the button is disabled, and nothing else is touched,
            // including the auto and manual radio buttons.
            if (!LicenseHolder.Instance().HasLicenseToPCControl)
            {
                startButton.Enabled = false;
                return;
            }
            // An empty protocol list clears both panels and resets the observers through
            // Unsubscribe before disabling the button.
            if (protocolComboBox.Items.Count == 0)
            {
                panel1.Controls.Clear();
                mainPanel.Controls.Clear();
                Unsubscribe("");
                startButton.Enabled = false;
                return;
            }
            // In preview, or when testIndex is negative, the auto and manual radio buttons are
            // disabled along with the start button.
            if (testIndex >= 0 && logicManager.ViewState != TitanViewState.PreviewView)
            {
                startButton.Enabled = true;
                radioAuto.Enabled = true;
                radioManual.Enabled = true;
            }
            else
            {
                startButton.Enabled = false;
                radioAuto.Enabled = false;
                radioManual.Enabled = false;
                return;
            }

            // In manual mode, visibility depends on the test type: Tympanometry, ReflexThreshold,
            // ReflexGrowth and NoTest hide the start button, and every other type shows it. An
            // out-of-range currentSettingsIndex skips the switch and keeps the current visibility.
            if (isManualSelected)
            {
                if (0 <= currentSettingsIndex && currentSettingsIndex < typeList.Count)
                {
                    switch (typeList[currentSettingsIndex])
                    {
                        case TestType.Tympanometry:
                            startButton.Visible = false;
                            break;
                        case TestType.ReflexThreshold:
                            startButton.Visible = false;
                            break;
                        case TestType.ReflexGrowth:
                            startButton.Visible = false;
                            break;
                        case TestType.ReflexDecay:
                            startButton.Visible = true;
                            break;
                        case TestType.ReflexLatency:
                            startButton.Visible = true;
                            break;
                        case TestType.Etf1:
                            startButton.Visible = true;
                            break;
                        case TestType.Etf2:
                            startButton.Visible = true;
                            break;
                        case TestType.Etf3:
                            startButton.Visible = true;
                            break;
                        case TestType.SweptProbeTone:
                            startButton.Visible = true;
                            break;
                        case TestType.NoTest:
                            startButton.Visible = false;
                            break;
                        default:
                            startButton.Visible = true;
                            break;
                    }
                }

                // While a test is playing, the caption switches to the stop text; in manual mode,
                // F3 is set to TitanF3Text.Start in both states.
                if (logicManager.TestState == TitanTestState.Playing)
                {
                    startButton.Text = strStop;
                    if (titanButtons != null)
                    {
                    	titanButtons.F3Text = TitanF3Text.Start;
                    }
                }
                else
                {
                    startButton.Text = strStart;
                    if (titanButtons != null)
                    {
                    	titanButtons.F3Text = TitanF3Text.Start; 
                    }
                }
            }
            else
            {
                // In auto mode the button is always visible, and F3 shows PlayStop while playing
                // or PlayGreenStop_NoIcon otherwise.
                startButton.Visible = true;

                if (logicManager.TestState == TitanTestState.Playing)
                {
                    startButton.Text = strStop;
                    if (titanButtons != null)
                    {
                    	titanButtons.F3Text = TitanF3Text.PlayStop;
                    }
                }
                else
                {
                    startButton.Text = strStart;
                    if (titanButtons != null)
                    {
                    	titanButtons.F3Text = TitanF3Text.PlayGreenStop_NoIcon;
                    }
                }

                // This enables the button only in the edit view; the connection and simulation
                // checks below run afterwards and can overwrite it.
                if (logicManager.ViewState != TitanViewState.EditView ||
                    logicManager.ViewState == TitanViewState.PreviewView)
                {
                    startButton.Enabled = false;
                }
                else
                {
                    startButton.Enabled = true;
                }

                // Without a device connection and without simulation the button is disabled; a
                // connection or simulation enables it.
                if (!logicManager.IsConnected() && !logicManager.UseSimulation)
                {
                    startButton.Enabled = false;
                }                    
                else if (logicManager.IsConnected() && !logicManager.UseSimulation)
                {
                    startButton.Enabled = true;
                }
                else if (logicManager.UseSimulation && logicManager.ViewState != TitanViewState.PreviewView)
                {
                    startButton.Enabled = true;
                }
            }

            // Invalidate marks the button for repaint and Update paints it at once, so the new
            // text and state show without waiting for the message loop.
            startButton.Invalidate();
            startButton.Update();
        }
        #endregion

        #region Observer

        /// <summary>
        /// Registers a user control with TestObserver.Instance(); uc must implement
        /// ISessionObserver or the cast throws.
        /// </summary>
        private static void Subscribe(UserControl uc)
        {
            TestObserver.Instance().Subscribe((ISessionObserver) uc);
        }

        /// <summary>
        /// Calls Clean on testObs and then subscribes this control again, so this control stays
        /// registered after the reset.
        /// </summary>
        private void Unsubscribe(string protocol)
        {
            testObs.Clean();
            testObs.Subscribe(this);
        }
        #endregion

        /// <summary>
        /// Stores the chosen view in isCombinedView before calling LoadPanel, which reads that flag
        /// to decide whether reflex controls are reinitialized. The tooltip and icon name the other
        /// view: the combined view shows the single-view tooltip and icon, and the reverse.
        /// </summary>
        private void SetCombinedViewButton(bool iscombined)
        {
            isCombinedView = iscombined;
            if (iscombined)
            {
                toolTip1.SetToolTip(viewButton, Resources.str_Single_view);
                viewButton.BackgroundImage = ZenveNo.UI.Properties.Resources.single_view_32x32;
                // Passing -1 skips the testViews lookup, so combinedPanel itself is shown.
                LoadPanel(combinedPanel, -1);
            }
            else
            {
                toolTip1.SetToolTip(viewButton, Resources.str_Combined_view);
                viewButton.BackgroundImage = ZenveNo.UI.Properties.Resources.combined_view_32x32;
                // The current test's own panel is passed together with its index, so LoadPanel can
                // swap in the panel of the test view that lists that index.
                TestSettings ts = logicManager.GetTestSettings(currentSettingsIndex);
                LoadPanel(ts.testView.Panel, currentSettingsIndex);
            }
        }

        /// <summary>
        /// Shows a modal dialog for a test that must pause and returns its result, or
        /// DialogResult.None when no dialog applies. index selects the test settings from
        /// logicManager. For Etf1, subindex 0 or 1 picks the first or second instruction pause; for
        /// reflex decay and latency, it indexes SubReflexSettingsList. A value of 1 or 2 adds the
        /// reflex-not-found or level-too-high text to the intensity dialog.
        /// </summary>
        private DialogResult CheckForInternalPauseDialogs(int index, int subindex, int value)
        {
            PauseSettings settings = null;
            TestSettings testSettings = logicManager.GetTestSettings(index);
            if (testSettings.Testtype == TestType.Etf1)
            {
                var etfsettings = (ETF1Settings) testSettings;
                if (subindex == 0)
                {
                    settings = etfsettings.PauseSettingsInstruction1;
                }

                if (subindex == 1)
                {
                    settings = etfsettings.PauseSettingsInstruction2;
                }
            }

            if (testSettings.Testtype == TestType.Etf2)
            {
                var etfsettings = (ETF2Settings) testSettings;
                settings = etfsettings.PauseSettings;
            }

            if (testSettings.Testtype == TestType.Etf3)
            {
                var etfsettings = (ETF3Settings) testSettings;
                settings = etfsettings.PauseSettings;
            }

            // An ETF test with pause settings shows PauseTestDialog with the media path and
            // comment. An Etf1 subindex other than 0 or 1, or null pause settings, falls through
            // and ends with DialogResult.None.
            if (settings != null)
            {
                var dlgpause = new PauseTestDialog(settings.MediaPath, settings.Comment);
                // The open dialog is kept in icloseDialog while it is shown modally.
                icloseDialog = dlgpause;
                return dlgpause.ShowDialog();
            }

            if (testSettings.Testtype == TestType.ReflexDecay)
            {
                var reflexdecaysettings = (ReflexDecaySettings) testSettings;
                int currentIntensitylLevel = -1;
                // A subindex of -1 shows no dialog, as there is no stimulus to look up.
                if (subindex == -1)
                {
                    return DialogResult.None;
                }
                if (subindex != -1)
                {
                    // The dialog starts at the reflex level LogicManager reports as detected for
                    // the current ear and this sub-test's output and stimulus. It is limited by
                    // the maximum level StimulusDictionary gives for the same output and stimulus.
                    currentIntensitylLevel = LogicManager.Instance().GetDetectedReflex(logicManager.Earside, reflexdecaysettings.SubReflexSettingsList[subindex].Output,
                                                                                reflexdecaysettings.SubReflexSettingsList[subindex].Stimulus, TestStopCriteria._90_PercentConfidenceLimit, 5, 80);
                }

            	string name =
            		StimulusDictionary.GetStimulusText(reflexdecaysettings.SubReflexSettingsList[subindex].Stimulus);

                var dlg = new ReflexIntensitySelectionDialog(currentIntensitylLevel, StimulusDictionary.GetMaxLevel(reflexdecaysettings.SubReflexSettingsList[subindex].Output, reflexdecaysettings.SubReflexSettingsList[subindex].Stimulus),TestType.ReflexDecay,name);

                icloseDialog = dlg;
                // Any value other than 1 or 2 leaves the dialog without a description.
                string description;
                if (value == 1)
                {
                    description = Resources.str_ReflexNotFound;
                    dlg.SetDescription(description);
                }
                else if (value == 2)
                {
                    description = Resources.str_ReflexLevelTooHigh;
                    dlg.SetDescription(description);
                }
                DialogResult result = dlg.ShowDialog();
                // Only OK sends the chosen level to logicManager, as a ManualReflexDecayTestInfo
                // tagged "SetNewIntensity" for this test index. Cancel or any other result is
                // returned without changing the test.
                if (result == DialogResult.OK)
                {
                    var mreflexdecayinfo = new ManualReflexDecayTestInfo();
                    mreflexdecayinfo.ReflexValue = dlg.GetIntensityLevel();
                    mreflexdecayinfo.Description = "SetNewIntensity";
                    logicManager.SetManualTestInfo(index, mreflexdecayinfo);

                }
                return result;
            }
            // Reflex latency follows the same steps as reflex decay, passing
            // TestType.ReflexLatency to the dialog; the chosen level is also sent as a
            // ManualReflexDecayTestInfo.
            if (testSettings.Testtype == TestType.ReflexLatency)
            {
                var reflexlatencysettings = (ReflexLatencySettings)testSettings;
                int currentIntensitylLevel = -1;
                if (subindex == -1)
                {
                    return DialogResult.None;
                }
                if (subindex != -1)
                {
                    currentIntensitylLevel = LogicManager.Instance().GetDetectedReflex(logicManager.Earside, reflexlatencysettings.SubReflexSettingsList[subindex].Output,
                                                                                reflexlatencysettings.SubReflexSettingsList[subindex].Stimulus, TestStopCriteria._90_PercentConfidenceLimit, 5, 80);
                }

                string name =
                    StimulusDictionary.GetStimulusText(reflexlatencysettings.SubReflexSettingsList[subindex].Stimulus);

                var dlg = new ReflexIntensitySelectionDialog(currentIntensitylLevel, StimulusDictionary.GetMaxLevel(reflexlatencysettings.SubReflexSettingsList[subindex].Output, reflexlatencysettings.SubReflexSettingsList[subindex].Stimulus), TestType.ReflexLatency,name);

                icloseDialog = dlg;
                string description;
                if (value == 1)
                {
                    description = Resources.str_ReflexNotFound;
                    dlg.SetDescription(description);
                }
                else if (value == 2)
                {
                    description = Resources.str_ReflexLevelTooHigh;
                    dlg.SetDescription(description);
                }

            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                var mreflexdecayinfo = new ManualReflexDecayTestInfo();
                mreflexdecayinfo.ReflexValue = dlg.GetIntensityLevel();
                mreflexdecayinfo.Description = "SetNewIntensity";
                logicManager.SetManualTestInfo(index, mreflexdecayinfo);

            }
            return result;
            }
            

            // Test types with no pause handling, such as Tympanometry, get DialogResult.None.
            return DialogResult.None;
        }

        /// <summary>
        /// Shows the red ear icon for the right ear and the blue one for any other side, then
        /// refreshes the probe status elements with the stored probe_Status.
        /// </summary>
        private void UpdateEarSelectionButton()
        {
            if (logicManager.Earside == EarSide.Right)
            {
                earSelectionButton.BackgroundImage = Resources.Ear_red_32x32;
            }
            else
            {
                earSelectionButton.BackgroundImage = Resources.Ear_blue_32x32;
            }
            UpdateProbeStatusUIElements(probe_Status);
        }

        #region Util
        /// <summary>
        /// Rebuilds the default controls of the test view panel in tsl[associatedTest] for its test
        /// type, after clearing the panel's controls and its row and column styles. associatedTest
        /// must be a valid index into tsl. Each created control is tied to that test index and
        /// subscribed to testObs. A test type with no case leaves the panel empty and subscribes
        /// nothing.
        /// </summary>
        private void AddDefaultView(IList<TestSettings> tsl, int associatedTest)
        {
            tsl[associatedTest].testView.Panel.Controls.Clear();
            tsl[associatedTest].testView.Panel.ColumnStyles.Clear();
            tsl[associatedTest].testView.Panel.RowStyles.Clear();
            UserControl uc = null;
            UserControl up = null;
            UserControl sweptProbeControl = null;
            switch (tsl[associatedTest].Testtype)
            {
                case TestType.Tympanometry:
                    // Tympanometry puts the right and left ear tympanograms side by side in two
                    // 50% columns of one full-height row. The right one takes the first free cell
                    // of the cleared panel, and the left one is placed explicitly at column 1, row
                    // 0.
                    uc = new IMPUI.TympControl(TestType.Tympanometry, EarSide.Right);
                    up = new IMPUI.TympControl(TestType.Tympanometry, EarSide.Left);
                    uc.Dock = DockStyle.Fill;
                    up.Dock = DockStyle.Fill;

                    tsl[associatedTest].testView.Panel.Controls.Add(uc);
                    tsl[associatedTest].testView.Panel.Controls.Add(up, 1, 0);
                    tsl[associatedTest].testView.Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
                    tsl[associatedTest].testView.Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
                    tsl[associatedTest].testView.Panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
                    break;
                case TestType.ReflexThreshold:
                case TestType.ReflexGrowth:
                case TestType.WideBandReflex:
                    // Threshold, growth and wide-band reflex tests share the reflex matrix
                    // control, which takes isDeferoMode and the reflex direction from TestManager.
                    uc = new IMPUI.ReflexMatrixControl.ReflexMatrixControlFinal{IsDeferoMode = isDeferoMode,
                        DeferoReflexDirection = TestManager.Instance().DeferoReflexDirection};
                    uc.Dock = DockStyle.Fill;
                    tsl[associatedTest].testView.Panel.Controls.Add(uc);
                    break;
                case TestType.ReflexDecay:
                    uc = new IMPUI.ReflexDecayControl { DeferoReflexDirection = TestManager.Instance().DeferoReflexDirection };
                    uc.Dock = DockStyle.Fill;
                    tsl[associatedTest].testView.Panel.Controls.Add(uc);
                    break;
                case TestType.ReflexLatency:
                    uc = new IMPUI.ReflexLatencyControl { DeferoReflexDirection = TestManager.Instance().DeferoReflexDirection };
                    uc.Dock = DockStyle.Fill;
                    tsl[associatedTest].testView.Panel.Controls.Add(uc);
                    break;
                case TestType.Etf1:
                    uc = new IMPUI.ETF1Control();
                    uc.Dock = DockStyle.Fill;
                    tsl[associatedTest].testView.Panel.Controls.Add(uc);
                    break;
                case TestType.Etf2:
                    uc = new IMPUI.ETF2Control { isDeferoMode = isDeferoMode};
                    uc.Dock = DockStyle.Fill;
                    tsl[associatedTest].testView.Panel.Controls.Add(uc);
                    break;
                case TestType.Etf3:
                    uc = new IMPUI.ETF3Control();
                    uc.Dock = DockStyle.Fill;
                    tsl[associatedTest].testView.Panel.Controls.Add(uc);
                    break;
                case TestType.SweptProbeTone:
                    // Swept probe tone uses a 2 by 2 grid: the Pre and Post tympanograms fill the
                    // top row, and the swept probe control sits in the bottom row, spanning both
                    // columns.
                    uc = new IMPUI.TympControl(TestType.SweptProbeTone, EarSide.Undefined){ControlHeaderTitle = "Pre",IsSPTPreTymp = true};
                    up = new IMPUI.TympControl(TestType.SweptProbeTone, EarSide.Undefined){ControlHeaderTitle = "Post", IsSPTPreTymp =  false};
                    sweptProbeControl = new IMPUI.SweptProbeControl();
                    uc.Dock = DockStyle.Fill;
                    sweptProbeControl.Dock = DockStyle.Fill;
                    up.Dock = DockStyle.Fill;
                    tsl[associatedTest].testView.Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
                    tsl[associatedTest].testView.Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
                    tsl[associatedTest].testView.Panel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
                    tsl[associatedTest].testView.Panel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
                    tsl[associatedTest].testView.Panel.Controls.Add(uc, 0, 0);
                    tsl[associatedTest].testView.Panel.Controls.Add(up, 1, 0);
                    tsl[associatedTest].testView.Panel.Controls.Add(sweptProbeControl, 0, 1);
                    tsl[associatedTest].testView.Panel.SetColumnSpan(sweptProbeControl, 2);
                    break;
                case TestType.WideBandAbsorbance:
                    uc = new IMPUI.WideBandAbsorbanceControl();
                    uc.Dock = DockStyle.Fill;
                    tsl[associatedTest].testView.Panel.Controls.Add(uc);
                    break;
                case TestType.WideBandTympanometry:
                    uc = new IMPUI.WideBandTympanometryControl();
                    uc.Dock = DockStyle.Fill;
                    tsl[associatedTest].testView.Panel.Controls.Add(uc);
                    break;
                case TestType.ClassificationPredictors:
                    uc = new IMPUI.WBT.PredictorControl();
                    uc.Dock = DockStyle.Fill;
                    tsl[associatedTest].testView.Panel.Controls.Add(uc);
                    break;
            }

            {
            	// Every created control must derive from TitanUserControl and implement
            	// ISessionObserver, or the casts throw InvalidCastException. Only the main control
            	// uc gets InitializeUsercontrol here; the swept probe and second tympanogram
            	// controls are associated and subscribed without it.
            	if (uc != null)
                {
                	var titanUc = (IMPUI.TitanUserControl) uc;
                	titanUc.AssociateWithTest(associatedTest);
                	var observer = (ISessionObserver)titanUc;
                	observer.InitializeUsercontrol();
                	testObs.Subscribe(observer);
                
                }
                if (sweptProbeControl != null)
                {
                	var titanUc = (IMPUI.TitanUserControl) sweptProbeControl;
                	titanUc.AssociateWithTest(associatedTest);
                	testObs.Subscribe((ISessionObserver)sweptProbeControl);
                }
                if (up != null)
                {
                	var titanUc = (IMPUI.TitanUserControl) up;
                	titanUc.AssociateWithTest(associatedTest);
                	testObs.Subscribe((ISessionObserver)up);
                }
            }
        }
        #endregion
    }
}
