/*
 * Draws, for one ear of the current wide band tympanometry test, two absorbance curves side by
 * side: at the tympanometric peak pressure on the left half and at zero pressure on the right.
 * NewGraph builds both graphs on the shared absorbance axes. UpdateAbsorbanceGraphs always clears
 * and refills them together; it moves itself onto the UI thread and takes the first selected run
 * of the ear, or the last run when none is selected. The ear modes work as in the absorbance
 * graph: left, right or following the selected ear, set from the context menu or stored settings.
 * Session callbacks and SetTestIndex move currentTestIndex, and an overload of OnStartTest lets
 * the enclosing display hand over its associated tests first.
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
    /// The absorbance page of the wide band tympanometry display: two graphs of absorbance over
    /// frequency, at the tympanometric peak pressure and at ambient (zero) pressure, for the
    /// selected run of the ear the control follows.
    /// </summary>
    public class WideBandTympDualAbsorbanceControl : TitanUserControl, IDockingControl, ISessionObserver, ISettingObserver, ControlTransferInterface
    {
        private readonly PanelWithHeadline peakPanel;
        private readonly PanelWithHeadline zeroPanel;
        private readonly Chart peakChart;
        private readonly Chart zeroChart;
        private readonly LineCurve peakCurve;
        private readonly LineCurve zeroCurve;
        private readonly ContextMenuStrip contextMenu = new ContextMenuStrip();
        private readonly ToolStripMenuItem leftMenuItem = new ToolStripMenuItem();
        private readonly ToolStripMenuItem rightMenuItem = new ToolStripMenuItem();
        private readonly ToolStripMenuItem selectedMenuItem = new ToolStripMenuItem();

        private EarSide earSide = EarSide.Left;
        private bool showLeft;
        private bool showRight;
        private bool showSelectedEar = true;
        /// <summary>
        /// -1 means no test; both graphs then stay empty.
        /// </summary>
        private int currentTestIndex = -1;

        public WideBandTympDualAbsorbanceControl()
        {
            testType = TestType.WideBandTympanometry;
            Name = ImpCommon.ImpConstants.WideBandTympDualAbsorbanceControlName;
            BackColor = Color.Transparent;
            // Starts on the ear selected now, matching the default selected-ear mode.
            earSide = LogicManager.Instance().Earside;

            peakPanel = NewGraph(Properties.Resources.StringWbaAtPeakPressure, out peakChart, out peakCurve);
            zeroPanel = NewGraph(Properties.Resources.StringWbaAtZeroPressure, out zeroChart, out zeroCurve);
            peakPanel.Dock = DockStyle.Left;
            zeroPanel.Dock = DockStyle.Fill;
            // The fill panel is added first: docking lays out the last-added control first, so the
            // left panel takes its strip and the zero-pressure graph fills the rest.
            Controls.Add(zeroPanel);
            Controls.Add(peakPanel);
            // Keeps the two graphs at even widths: with a client width of 801 the peak graph gets
            // 400 pixels and the zero graph the remaining 401.
            Resize += (s, e) => peakPanel.Width = ClientSize.Width / 2;

            leftMenuItem.Click += leftToolStripMenuItem_Click;
            rightMenuItem.Click += rightToolStripMenuItem_Click;
            selectedMenuItem.Click += showSelectedToolStripMenuItem_Click;
            // No test is current yet, so this sets menu checks, headings and colours over empty
            // graphs.
            UpdateEar();
        }

        /// <summary>
        /// One chart with a single curve on the absorbance axes inside a headed panel; docking the
        /// panel is left to the caller.
        /// </summary>
        private static PanelWithHeadline NewGraph(string heading, out Chart chart, out LineCurve curve)
        {
            chart = new Chart();
            chart.Dock = DockStyle.Fill;
            chart.TitleText = string.Empty;
            curve = chart.NewCurve<LineCurve>();
            curve.LineWidth = 2;
            curve.CoordinateSystem = chart.NewCoordinateSystem();
            WideBandAbsorbanceControl.InitAxes(curve.CoordinateSystem);
            chart.AddCurve(curve);

            PanelWithHeadline panel = new PanelWithHeadline();
            panel.Heading = heading;
            panel.Content.Controls.Add(chart);
            return panel;
        }

        /// <summary>
        /// The wide band tympanometry display that holds this page.
        /// </summary>
        public WideBandTympanometryControl ParentControl { get; set; }

        #region Ear

        internal void leftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetEar(true, false, false, EarSide.Left);
        }

        internal void rightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetEar(false, true, false, EarSide.Right);
        }

        internal void showSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Takes the ear selected at the moment of the click.
            SetEar(false, false, true, LogicManager.Instance().Earside);
        }

        private void SetEar(bool left, bool right, bool selected, EarSide side)
        {
            showLeft = left;
            showRight = right;
            showSelectedEar = selected;
            earSide = side;
            UpdateEar();
        }

        private void UpdateEar()
        {
            leftMenuItem.Checked = showLeft;
            rightMenuItem.Checked = showRight;
            selectedMenuItem.Checked = showSelectedEar;
            peakPanel.EarSide = earSide;
            zeroPanel.EarSide = earSide;
            // One colour and one ear heading for both graphs, so they always show the same ear.
            Color color = earSide == EarSide.Left ? ZenveNo.UI.Colors.Blue : ZenveNo.UI.Colors.Red;
            peakCurve.Color = color;
            zeroCurve.Color = color;
            UpdateAbsorbanceGraphs();
        }

        #endregion

        /// <summary>
        /// Draws the absorbances of the selected run of the ear (the last run when none is
        /// selected); empty graphs without data.
        /// </summary>
        internal void UpdateAbsorbanceGraphs()
        {
            // Calls from other threads are queued to the UI thread and return at once.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(UpdateAbsorbanceGraphs));
                return;
            }
            // Both curves are emptied before any lookup, so no test, another kind of data or no
            // run of the ear leaves two empty graphs.
            peakCurve.DataList.Clear();
            zeroCurve.DataList.Clear();
            WideBandTympanometryTestData data = currentTestIndex >= 0
                ? TestDataManager.Instance().GetTestData(currentTestIndex) as WideBandTympanometryTestData
                : null;
            if (data != null)
            {
                WideBandTympTestDataMatrix shown = null;
                // Until a selected run is reached, each run replaces the last; then that run
                // sticks. Runs A, B (selected), C give B; with none selected, C.
                foreach (WideBandTympTestDataMatrix matrix in data.GetWideBandTestDataLine(earSide))
                {
                    if (shown == null || !shown.IsSelected())
                        shown = matrix;
                }
                if (shown != null)
                {
                    // Peak and zero absorbances come from the same run and share its frequency
                    // list.
                    Fill(peakCurve, shown.Frequencies, shown.AbsorbancePeakPressure);
                    Fill(zeroCurve, shown.Frequencies, shown.AbsorbanceZeroPressure);
                }
            }
            peakChart.UpdateUi();
            zeroChart.UpdateUi();
        }

        private static void Fill(LineCurve curve, List<double> frequencies, List<double> absorbances)
        {
            // Pairs by index and stops at the shorter list: five frequencies with three
            // absorbances give three points, and an empty list gives none.
            int count = Math.Min(frequencies.Count, absorbances.Count);
            for (int i = 0; i < count; i++)
                curve.DataList.Add(new XYPoint(frequencies[i], absorbances[i]));
        }

        private bool IsMyTest(int testIndex)
        {
            // The index check comes first so GetTestSettings is never called with -1.
            return testIndex >= 0 && AssociatedTestsContains(testIndex) &&
                   LogicManager.Instance().GetTestSettings(testIndex).Testtype == TestType.WideBandTympanometry;
        }

        #region IDockingControl

        public UserControl Create()
        {
            return new WideBandTympDualAbsorbanceControl();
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
        /// Without associated tests every wide band tympanometry test of the list is associated.
        /// </summary>
        public void LoadedByDisplayWizard(List<TestEntry> testes)
        {
            contextMenu.Items.Clear();
            leftMenuItem.Text = Properties.Resources.StringShow + " " + Properties.Resources.StringLeft.ToLower();
            rightMenuItem.Text = Properties.Resources.StringShow + " " + Properties.Resources.StringRight.ToLower();
            selectedMenuItem.Text = Properties.Resources.StringShow + " " + Properties.Resources.StringSelectedEar.ToLower();
            contextMenu.Items.Add(leftMenuItem);
            contextMenu.Items.Add(rightMenuItem);
            contextMenu.Items.Add(selectedMenuItem);
            contextMenu.Items.Add(new ToolStripSeparator());

            // Decided once before the loop, so stored associations are kept and only a page with
            // none takes every wide band tympanometry test.
            bool associate = AssociatedTests.Count == 0;
            int index = 0;
            // index is the position in the whole list, so tags and associations name the session's
            // test index.
            foreach (TestEntry test in testes)
            {
                if (test.testType == DWTestType.WideBandTympanometry)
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
            // The control and both charts share the one menu.
            ContextMenuStrip = contextMenu;
            peakChart.ContextMenuStrip = contextMenu;
            zeroChart.ContextMenuStrip = contextMenu;
        }

        public void UnloadedByDisplayWizard()
        {
            ContextMenuStrip = null;
            peakChart.ContextMenuStrip = null;
            zeroChart.ContextMenuStrip = null;
        }

        public IDockingControl Clone()
        {
            WideBandTympDualAbsorbanceControl clone = new WideBandTympDualAbsorbanceControl();
            // The clone starts without a current test.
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
            // Other tests are ignored; in selected-ear mode the ear is read again before the
            // redraw.
            if (!IsMyTest(testIndex))
                return;
            currentTestIndex = testIndex;
            if (showSelectedEar)
                earSide = LogicManager.Instance().Earside;
            UpdateEar();
        }

        /// <summary>
        /// From the wide band tympanometry display, which shares its tests with its pages.
        /// </summary>
        internal void OnStartTest(int testIndex, int subIndex, List<int> associatedTests)
        {
            // Replaced before the check, so IsMyTest runs against the display's tests rather than
            // this page's own.
            AssociatedTests = associatedTests;
            OnStartTest(testIndex, subIndex);
        }

        public void OnDataReady(int subIndex)
        {
        }

        public void OnTestDone(int testIndex, int subIndex)
        {
            // OnDataReady does nothing, so the graphs change at the end of a test or on a new test
            // index, ear or settings, not while measuring.
            if (IsMyTest(testIndex))
                UpdateAbsorbanceGraphs();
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
            // Forgets the test and empties both graphs.
            currentTestIndex = -1;
            UpdateAbsorbanceGraphs();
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

        public void OnChangeSelectedEar(EarSide side)
        {
            // In a fixed ear mode the ear stays, but both graphs are redrawn.
            if (showSelectedEar)
                earSide = side;
            UpdateEar();
        }

        public void Activate(int testIndex)
        {
            // Unlike test start, activation does not require the test to be associated.
            SetTestIndex(testIndex);
        }

        public void Deactivate()
        {
        }

        public void SetManualMode(bool isManual)
        {
        }

        public void SetTestIndex(int testIndex)
        {
            // Only the type is checked, not association, so any wide band tympanometry test of the
            // session can be shown; other indexes keep the current test.
            if (testIndex >= 0 && LogicManager.Instance().GetTestSettings(testIndex).Testtype == TestType.WideBandTympanometry)
            {
                currentTestIndex = testIndex;
                UpdateAbsorbanceGraphs();
            }
        }

        public void SendMessageToControls(object obj)
        {
        }

        public void ShowWarning(int subIndex, string text, int level)
        {
        }

        public void ClearControl(int testIndex, int subIndex)
        {
            // Empties both graphs whatever the test index.
            ClearControl();
        }

        /// <summary>
        /// Empties both graphs.
        /// </summary>
        public void ClearControl()
        {
            // Does not switch to the UI thread and keeps currentTestIndex, so the next redraw
            // brings the same data back.
            peakCurve.DataList.Clear();
            zeroCurve.DataList.Clear();
            peakChart.UpdateUi();
            zeroChart.UpdateUi();
        }

        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
        }

        #endregion

        #region ISettingObserver

        public void SettingsChanged()
        {
            // A settings change redraws both graphs from the current test.
            UpdateAbsorbanceGraphs();
        }

        public void LoadProtocol(string selectedTestName)
        {
        }

        #endregion

        #region ControlTransferInterface

        /// <summary>
        /// The settings of the wide band tympanometry display it is part of.
        /// </summary>
        public ControlSettings GetControlSettings()
        {
            WideBandTympanometryControlSettings settings = new WideBandTympanometryControlSettings();
            settings.showLeft = showLeft;
            settings.showRight = showRight;
            settings.showSelectedEar = showSelectedEar;
            settings.AssociatedTests = AssociatedTests;
            return settings;
        }

        public void SetControlSettings(ControlSettings settings)
        {
            // Settings of any other type are ignored.
            WideBandTympanometryControlSettings earSettings = settings as WideBandTympanometryControlSettings;
            if (earSettings == null)
                return;
            AssociatedTests = earSettings.AssociatedTests;
            showLeft = earSettings.showLeft;
            showRight = earSettings.showRight;
            showSelectedEar = earSettings.showSelectedEar;
            // In a fixed mode the ear follows the flags, right only when showRight is set; in
            // selected-ear mode earSide keeps its value.
            if (!showSelectedEar)
                earSide = showRight ? EarSide.Right : EarSide.Left;
            UpdateEar();
        }

        #endregion
    }
}
