/*
 * Draws one ear's measured wide band absorbance from the current absorbance test on a
 * log-frequency chart, with an optional dashed example curve picked in a panel below it. Which ear
 * is shown depends on three exclusive modes, set from the context menu or stored settings: fixed
 * left, fixed right, or following the selected ear. The session and display wizard callbacks pick
 * currentTestIndex among the associated absorbance tests. Every redraw ends in UpdateCurve, which
 * moves itself onto the UI thread and reads the curve again from the test data manager. InitAxes
 * is shared with the other wide band graphs so their axes match.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DisplayWizard;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ImpCommon = ZALNERO.Titan.Suite.Impedance.ImpCommon;

namespace ImpUIControls
{
    /// <summary>
    /// Shows the wide band absorbance measured by a wide band absorbance test: absorbance (0 to
    /// 100 %) over frequency (226 Hz to 8 kHz, logarithmic) for the ear the control follows.
    /// </summary>
    public class WideBandAbsorbanceControl : TitanUserControl, IDockingControl, ISessionObserver, ISettingObserver, ControlTransferInterface
    {
        private readonly PanelWithHeadline panel;
        private readonly Chart chart;
        private readonly LineCurve absorbanceCurve;
        private readonly LineCurve exampleCurve;
        private readonly WideBandAbsorbanceExamplePanel examplePanel;
        /// <summary>
        /// One menu instance, rebuilt on each display wizard load and shared by the control and its
        /// chart.
        /// </summary>
        private readonly ContextMenuStrip contextMenu = new ContextMenuStrip();
        private readonly ToolStripMenuItem leftMenuItem = new ToolStripMenuItem();
        private readonly ToolStripMenuItem rightMenuItem = new ToolStripMenuItem();
        private readonly ToolStripMenuItem selectedMenuItem = new ToolStripMenuItem();

        /// <summary>
        /// The ear drawn; in selected-ear mode it is read again from the logic manager on test
        /// start and on ear change.
        /// </summary>
        private EarSide earSide = EarSide.Left;
        private bool showLeft;
        private bool showRight;
        /// <summary>
        /// SetEar leaves exactly one of the three flags true; they drive the check marks of the
        /// three menu items.
        /// </summary>
        private bool showSelectedEar = true;
        /// <summary>
        /// -1 means no test, and UpdateCurve then draws nothing.
        /// </summary>
        private int currentTestIndex = -1;

        public WideBandAbsorbanceControl()
        {
            testType = TestType.WideBandAbsorbance;
            Name = ImpCommon.ImpConstants.WideBandAbsorbanceControlName;
            BackColor = Color.Transparent;
            // Starts on the ear selected now, matching the default selected-ear mode.
            earSide = LogicManager.Instance().Earside;

            chart = new Chart();
            chart.Dock = DockStyle.Fill;
            chart.TitleText = string.Empty;
            absorbanceCurve = chart.NewCurve<LineCurve>();
            absorbanceCurve.LineWidth = 2;
            absorbanceCurve.CoordinateSystem = chart.NewCoordinateSystem();
            InitAxes(absorbanceCurve.CoordinateSystem);
            chart.AddCurve(absorbanceCurve);
            // The example curve a user picks in the examples panel, drawn over the measured one.
            exampleCurve = chart.NewCurve<LineCurve>();
            exampleCurve.LineWidth = 2;
            exampleCurve.LineStyle = LineStyle.Dashed;
            // Sharing the coordinate system puts the example on the same axes as the measurement.
            exampleCurve.CoordinateSystem = absorbanceCurve.CoordinateSystem;
            chart.AddCurve(exampleCurve);

            // The examples panel (the examples button shows and hides it) sits below the graph
            // and can be dragged higher.
            examplePanel = new WideBandAbsorbanceExamplePanel();
            examplePanel.Dock = DockStyle.Bottom;
            examplePanel.Visible = false;
            // The panel reports the height it wants, and the control applies it.
            examplePanel.SetHeight += h => examplePanel.Height = h;
            examplePanel.ShowWbaExampleData += ShowExample;

            panel = new PanelWithHeadline();
            panel.Dock = DockStyle.Fill;
            panel.Heading = Properties.Resources.StringWBA;
            panel.Content.Controls.Add(chart);
            panel.Content.Controls.Add(examplePanel);
            Controls.Add(panel);

            leftMenuItem.Click += (s, e) => SetEar(true, false, false, EarSide.Left);
            rightMenuItem.Click += (s, e) => SetEar(false, true, false, EarSide.Right);
            // Following the selected ear takes the ear selected at the moment of the click.
            selectedMenuItem.Click += (s, e) => SetEar(false, false, true, LogicManager.Instance().Earside);
            // Sets menu checks, heading and colour; the curve stays empty because no test is
            // current yet.
            UpdateEar();
        }

        /// <summary>
        /// The absorbance axes as the wide band controls draw them.
        /// </summary>
        internal static void InitAxes(CoordinateSystem coordinateSystem)
        {
            Axis yAxis = coordinateSystem.YAxis;
            yAxis.ClearLabels();
            yAxis.ClearGridLines();
            // Absorbance is a fraction, so the 0 to 1 axis is labelled 0 %, 50 % and 100 %.
            yAxis.Min = 0;
            yAxis.Max = 1;
            yAxis.SetUnits(Properties.Resources.StringAbsorbanceShort, 1);
            yAxis.AddCustomLabel(0.0, "0%");
            yAxis.AddCustomLabel(0.5, "50%");
            yAxis.AddCustomLabel(1.0, "100%");
            yAxis.SetAutoGrid(4, LineStyle.Dotted, 1);

            Axis xAxis = coordinateSystem.XAxis;
            xAxis.ClearLabels();
            xAxis.ClearGridLines();
            // The log scale spans 226 Hz to 8 kHz; labels and grid lines sit at the octaves from
            // 250 Hz, written in kHz (500 Hz shows as .5), so 226 Hz itself has no label.
            xAxis.Min = 226;
            xAxis.Max = 8000;
            xAxis.Logarithmic = true;
            xAxis.SetUnits("kHz", 1);
            xAxis.AddCustomLabel(250, ".25");
            xAxis.AddCustomLabel(500, ".5");
            xAxis.AddCustomLabel(1000, "1");
            xAxis.AddCustomLabel(2000, "2");
            xAxis.AddCustomLabel(4000, "4");
            xAxis.AddCustomLabel(8000, "8");
            xAxis.AddGridLines(LineStyle.Dotted, new double[] { 250, 500, 1000, 2000, 4000, 8000 });
        }

        private void SetEar(bool left, bool right, bool selected, EarSide side)
        {
            showLeft = left;
            showRight = right;
            showSelectedEar = selected;
            earSide = side;
            UpdateEar();
        }

        /// <summary>
        /// Heading, curve colour and menu follow the ear; the curve is read again.
        /// </summary>
        private void UpdateEar()
        {
            leftMenuItem.Checked = showLeft;
            rightMenuItem.Checked = showRight;
            selectedMenuItem.Checked = showSelectedEar;
            panel.EarSide = earSide;
            absorbanceCurve.Color = earSide == EarSide.Left ? ZenveNo.UI.Colors.Blue : ZenveNo.UI.Colors.Red;
            UpdateCurve();
        }

        /// <summary>
        /// Draws the absorbance of the current test for the ear, or nothing without data.
        /// </summary>
        private void UpdateCurve()
        {
            // Calls from other threads are queued to the UI thread and return at once.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(UpdateCurve));
                return;
            }
            // Cleared in place before any lookup, so a missing test, ear line or result leaves an
            // empty curve rather than old points.
            absorbanceCurve.DataList.Clear();
            // The cast gives null when the current test holds another kind of data.
            WideBandAbsorbanceTestData data = currentTestIndex >= 0
                ? TestDataManager.Instance().GetTestData(currentTestIndex) as WideBandAbsorbanceTestData
                : null;
            if (data != null)
            {
                WideBandAbsorbanceTestDataLine line = data.GetWideBandTestDataLineEarSide(earSide);
                if (line != null && line.WBAResultData != null)
                {
                    // Points are copied into the curve's own list, so clearing the curve later
                    // leaves the stored result list intact.
                    foreach (XYPoint point in line.WBAResultData.DataList)
                        absorbanceCurve.DataList.Add(point);
                }
            }
            chart.UpdateUi();
        }

        private bool IsMyTest(int testIndex)
        {
            // The index check comes first so GetTestSettings is never asked for -1; the test must
            // be associated and set up as a wide band absorbance test.
            return testIndex >= 0 && AssociatedTestsContains(testIndex) &&
                   LogicManager.Instance().GetTestSettings(testIndex).Testtype == TestType.WideBandAbsorbance;
        }

        #region IDockingControl

        public UserControl Create()
        {
            return new WideBandAbsorbanceControl();
        }

        public DockStyle GetDockStyle()
        {
            return Dock;
        }

        public Size GetDefaultSize()
        {
            return new Size(100, 100);
        }

        /// <summary>
        /// Without associated tests every absorbance test of the list is associated; the menu lets
        /// the user choose the ear and the tests shown.
        /// </summary>
        public void LoadedByDisplayWizard(List<TestEntry> testes)
        {
            // Clearing first keeps repeated loads from stacking duplicate items.
            contextMenu.Items.Clear();
            leftMenuItem.Text = Properties.Resources.StringShow + " " + Properties.Resources.StringLeft.ToLower();
            rightMenuItem.Text = Properties.Resources.StringShow + " " + Properties.Resources.StringRight.ToLower();
            selectedMenuItem.Text = Properties.Resources.StringShow + " " + Properties.Resources.StringSelectedEar.ToLower();
            contextMenu.Items.Add(leftMenuItem);
            contextMenu.Items.Add(rightMenuItem);
            contextMenu.Items.Add(selectedMenuItem);
            contextMenu.Items.Add(new ToolStripSeparator());

            // Decided once before the loop, so stored associations are kept and only a control
            // with none takes every matching test.
            bool associate = AssociatedTests.Count == 0;
            int index = 0;
            // index counts every entry, not only matches, so it is the session's test index.
            // Example: tympanometry, absorbance, absorbance gives items tagged 1 and 2 with merge
            // indices 102 and 103.
            foreach (TestEntry test in testes)
            {
                // The two enums are compared by numeric value.
                if ((int)test.testType == (int)testType)
                {
                    if (associate)
                        AssociateWithTest(index);
                    ToolStripMenuItem item = new ToolStripMenuItem(Properties.Resources.StringShowFrom + " " + test.testName);
                    item.CheckOnClick = true;
                    item.Checked = AssociatedTestsContains(index);
                    item.MergeIndex = 101 + index;
                    item.Tag = index;
                    item.Click += DWAssociateTest_Click;
                    contextMenu.Items.Add(item);
                }
                index++;
            }
            ContextMenuStrip = contextMenu;
            chart.ContextMenuStrip = contextMenu;
            // Redraws with the associations as they now stand.
            UpdateEar();
        }

        public void UnloadedByDisplayWizard()
        {
            ContextMenuStrip = null;
            chart.ContextMenuStrip = null;
        }

        public IDockingControl Clone()
        {
            WideBandAbsorbanceControl clone = new WideBandAbsorbanceControl();
            // The clone gets the ear state and the same associated tests but not currentTestIndex,
            // so it shows nothing until it is activated or given a test.
            clone.showLeft = showLeft;
            clone.showRight = showRight;
            clone.showSelectedEar = showSelectedEar;
            clone.earSide = earSide;
            clone.AssociatedTests = AssociatedTests;
            return clone;
        }

        #endregion

        #region ISessionObserver

        public void OnStartTest(int testIndex, int subIndex)
        {
            // Starts of other tests are ignored; in selected-ear mode the ear is read again before
            // the redraw.
            if (!IsMyTest(testIndex))
                return;
            currentTestIndex = testIndex;
            if (showSelectedEar)
                earSide = LogicManager.Instance().Earside;
            UpdateEar();
        }

        public void OnDataReady(int subIndex)
        {
            // Reads the curve again for every data packet, whatever sub test it belongs to.
            UpdateCurve();
        }

        public void OnTestDone(int testIndex, int subIndex)
        {
            if (IsMyTest(testIndex))
                UpdateCurve();
        }

        public void OnSubTestDone(int subIndex)
        {
        }

        public void OnSubTestStart(int subIndex)
        {
        }

        public void OnTestChange(int testIndex)
        {
        }

        public void InitializeUsercontrol()
        {
            // Forgets the test and empties the graph.
            currentTestIndex = -1;
            UpdateCurve();
        }

        public void DoPause(int testIndex, int subIndex, int value)
        {
        }

        public void OnClose()
        {
        }

        public void OnSettingsChanged(int testIndex, int subIndex)
        {
        }

        /// <summary>
        /// In selected-ear mode the control follows the selected ear.
        /// </summary>
        public void OnChangeSelectedEar(EarSide side)
        {
            // In fixed left or right mode the ear stays, but the curve is still read again.
            if (showSelectedEar)
                earSide = side;
            UpdateEar();
        }

        /// <summary>
        /// An associated absorbance test is shown; for any other test the first associated
        /// absorbance test is.
        /// </summary>
        public void Activate(int testIndex)
        {
            // Example: with associated absorbance tests 2 and 5 and no current test, activating
            // tympanometry test 3 shows test 2; had test 5 been current, it would stay.
            if (IsMyTest(testIndex))
                currentTestIndex = testIndex;
            else if (currentTestIndex < 0)
            {
                foreach (int index in AssociatedTests)
                {
                    if (IsMyTest(index))
                    {
                        currentTestIndex = index;
                        break;
                    }
                }
            }
            UpdateCurve();
        }

        public void Deactivate()
        {
        }

        public void SetManualMode(bool isManual)
        {
        }

        public void SetTestIndex(int testIndex)
        {
            // Indexes of other tests are ignored, leaving the current test shown.
            if (IsMyTest(testIndex))
            {
                currentTestIndex = testIndex;
                UpdateCurve();
            }
        }

        /// <summary>
        /// The examples button's message shows the examples panel, or hides it together with the
        /// example curve.
        /// </summary>
        public void SendMessageToControls(object obj)
        {
            // Other messages are dropped before any thread switch.
            if (!(obj is ZALNERO.Titan.Suite.Impedance.ControlMessage.ShowWBAExampelsMessage))
                return;
            if (InvokeRequired)
            {
                // The message object is passed on to the UI thread.
                BeginInvoke(new Action<object>(SendMessageToControls), obj);
                return;
            }
            // Each message toggles the panel; hiding it also clears the choice and the dashed
            // curve, so a later show starts without an example.
            examplePanel.Visible = !examplePanel.Visible;
            if (!examplePanel.Visible)
            {
                examplePanel.ClearSelection();
                exampleCurve.DataList.Clear();
                chart.UpdateUi();
            }
        }

        /// <summary>
        /// The example the user picked, in its colour.
        /// </summary>
        private void ShowExample(WBAExampleCondition condition, List<XYPoint> data, Color color)
        {
            // Replaces any earlier example; the points are copied into the curve's own list.
            exampleCurve.DataList.Clear();
            foreach (XYPoint point in data)
                exampleCurve.DataList.Add(point);
            exampleCurve.Color = color;
            chart.UpdateUi();
        }

        public void ShowWarning(int subIndex, string text, int level)
        {
        }

        public void ClearControl(int testIndex, int subIndex)
        {
            // Only the current test counts; its curve is read again from the test data, not just
            // emptied.
            if (testIndex == currentTestIndex)
                UpdateCurve();
        }

        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
        }

        #endregion

        #region ISettingObserver

        public void SettingsChanged()
        {
            // A settings change reads the curve again.
            UpdateCurve();
        }

        public void LoadProtocol(string selectedTestName)
        {
        }

        #endregion

        #region ControlTransferInterface

        /// <summary>
        /// The ear choice and the tests, stored like the other ear-following graphs.
        /// </summary>
        public ControlSettings GetControlSettings()
        {
            DecayControlSettings settings = new DecayControlSettings();
            settings.showLeft = showLeft;
            settings.showRight = showRight;
            settings.showSelectedEar = showSelectedEar;
            settings.AssociatedTests = AssociatedTests;
            return settings;
        }

        public void SetControlSettings(ControlSettings settings)
        {
            DecayControlSettings earSettings = settings as DecayControlSettings;
            // Settings of any other type are ignored, so this stays in step with
            // GetControlSettings.
            if (earSettings == null)
                return;
            AssociatedTests = earSettings.AssociatedTests;
            showLeft = earSettings.showLeft;
            showRight = earSettings.showRight;
            showSelectedEar = earSettings.showSelectedEar;
            // A fixed mode sets the ear from the flags, right only when showRight is set; in
            // selected-ear mode earSide keeps its value until the next ear change or test start.
            if (!showSelectedEar)
                earSide = showRight ? EarSide.Right : EarSide.Left;
            UpdateEar();
        }

        #endregion
    }
}
