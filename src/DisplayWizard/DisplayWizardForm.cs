/*
 * Builds a set of docked displays, one tab each, and on OK turns each display with windows into a
 * grid layout. The constructor fills the control list and one ProtocolEntry row per test, then
 * opens a tab per given panel through AddDisplay, which re-docks the saved windows with
 * DockWindow. displays and exports are kept in step: each DockingClass maps to the PanelExport
 * whose associatedDisplays holds its ticked test indices. UpdateTests rewrites the tick boxes from
 * that map whenever the tab changes, and testCheckBox_CheckedChanged writes ticks back, guarded by
 * updatingTests. On an OK close, FormClosing checks that each single display with windows has a
 * test, then ToPanel converts its docking layout into percentage rows and columns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Docking;
using ZenveNo.UI;
using DisplayWizard.Properties;
using MessageBox = ZenveNo.UI.MessageBox;

namespace DisplayWizard
{
    /// <summary>
    /// The display wizard: each tab is a display (one per group of tests, and at most one combined
    /// display) on which the offered controls are docked. The tests ticked on the left are the
    /// ones the selected display is shown for. On OK every display becomes a PanelExport whose
    /// grid panel holds the docked controls at their places.
    /// </summary>
    public partial class DisplayWizardForm : GradientForm
    {
        #region Fields

        private readonly List<UserControlClass> availableControls;
        private readonly List<TestEntry> tests;
        /// <summary>
        /// Tab order of the displays; SelectedDisplay searches this list to find the DockingClass
        /// of the selected tab.
        /// </summary>
        private readonly List<DockingClass> displays = new List<DockingClass>();
        /// <summary>
        /// Entries are added and removed together with displays in AddDisplay and
        /// buttonRemoveDisplay_Click, so its keys match that list.
        /// </summary>
        private readonly Dictionary<DockingClass, PanelExport> exports = new Dictionary<DockingClass, PanelExport>();
        /// <summary>
        /// One row per test, in the order of tests, so a row's index is the test index stored in
        /// associatedDisplays.
        /// </summary>
        private readonly List<ProtocolEntry> testEntries = new List<ProtocolEntry>();
        /// <summary>
        /// Starts empty and is replaced only on an OK close, so Panels is empty after any other
        /// close.
        /// </summary>
        private List<PanelExport> panels = new List<PanelExport>();
        /// <summary>
        /// Set while UpdateTests writes the tick boxes, so the CheckedChanged events those writes
        /// raise are ignored.
        /// </summary>
        private bool updatingTests;

        #endregion

        #region Constructors

        /// <summary>
        /// Opens with one tab per given panel (or one empty display when there is none).
        /// </summary>
        public DisplayWizardForm(List<PanelExport> panels, List<UserControlClass> availableControls, List<TestEntry> tests,
            bool showInCombinedView, bool endWithCombinedView)
        {
            InitializeComponent();
            this.availableControls = availableControls;
            this.tests = tests;
            checkBoxShowInCombinedView.Checked = showInCombinedView;
            checkBoxEndWithCombinedView.Checked = endWithCombinedView;

            foreach (UserControlClass control in availableControls)
                listBoxControls.Items.Add(control.MenuName);
            if (listBoxControls.Items.Count > 0)
                listBoxControls.SelectedIndex = 0;

            // Rows are stacked by adding each entry's Height to top, so the first row sits at 0
            // and each next one directly below.
            int top = 0;
            foreach (TestEntry test in tests)
            {
                ProtocolEntry entry = new ProtocolEntry((int)test.testType);
                entry.Width = panelTests.ClientSize.Width - 4;
                entry.Top = top;
                entry.TestName = test.testName;
                entry.checkBox.CheckedChanged += testCheckBox_CheckedChanged;
                testEntries.Add(entry);
                panelTests.Controls.Add(entry);
                top += entry.Height;
            }

            // The wizard works on the objects Copy returns, not on the panels it was given.
            foreach (PanelExport panel in panels)
                AddDisplay(panel.Copy());
            // With no panels the wizard opens one empty single display, so there is a tab to dock
            // onto.
            if (displays.Count == 0)
                AddDisplay(new PanelExport());

            FormClosing += DisplayWizardForm_FormClosing;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The displays as the wizard left them; filled when the wizard is closed with OK.
        /// </summary>
        public List<PanelExport> Panels
        {
            get { return panels; }
        }

        public bool ShowInCombinedView
        {
            get { return checkBoxShowInCombinedView.Checked; }
        }

        public bool EndWithCombinedView
        {
            get { return checkBoxEndWithCombinedView.Checked; }
        }

        #endregion

        #region Displays

        /// <summary>
        /// A tab for the display, with its controls docked as they were saved.
        /// </summary>
        private DockingClass AddDisplay(PanelExport export)
        {
            DockingClass display = new DockingClass();
            display.tabControl.Text = export.Type == DisplayType.CombinedDisplay ? Resources.str_Combined : Resources.str_Display;
            displays.Add(display);
            exports.Add(display, export);
            // The new tab is selected before UpdateTests runs at the end, so the tick boxes show
            // this display's tests.
            tabControlDisplays.TabPages.Add((System.Windows.Forms.TabPage)display.tabControl);
            tabControlDisplays.SelectedTab = (System.Windows.Forms.TabPage)display.tabControl;

            // The children are copied to a list so the panel can be emptied before they are docked
            // elsewhere.
            List<Control> saved = new List<Control>();
            foreach (Control control in export.panel.Controls)
                saved.Add(control);
            export.panel.Controls.Clear();
            foreach (Control control in saved)
            {
                IDockingControl window = control as IDockingControl;
                // Children that are not IDockingControl are not docked and leave with the cleared
                // panel.
                if (window != null)
                    DockWindow(display, window);
            }
            UpdateTests();
            return display;
        }

        private DockingClass SelectedDisplay
        {
            get
            {
                foreach (DockingClass display in displays)
                    if (display.tabControl == tabControlDisplays.SelectedTab)
                        return display;
                // Null when no tab matches, for example after the last display was removed.
                return null;
            }
        }

        /// <summary>
        /// Docks the window at the edge it asks for, a third of the display wide or high.
        /// </summary>
        private void DockWindow(DockingClass display, IDockingControl window)
        {
            // The cast requires every IDockingControl to be a UserControl; any other implementer
            // throws InvalidCastException.
            UserControl control = (UserControl)window;
            Size area = display.toolStripContainer.ContentPanel.ClientSize;
            // A 900x240 area gives 300x100; a 240x150 area gives 80x50, raised to the 100-pixel
            // floor, so 100x100.
            control.Size = new Size(Math.Max(area.Width / 3, 100), Math.Max(area.Height / 3, 100));
            window.LoadedByDisplayWizard(tests);

            State state;
            // Fill, None and any other style fall through to DockLeft.
            switch (window.GetDockStyle())
            {
                case DockStyle.Top: state = State.DockTop; break;
                case DockStyle.Bottom: state = State.DockBottom; break;
                case DockStyle.Right: state = State.DockRight; break;
                default: state = State.DockLeft; break;
            }
            Content content = display.dockingManager.Contents.Add(control);
            display.dockingManager.AddContentWithState(content, state);
            display.count++;
        }

        private void buttonAddDisplay_Click(object sender, EventArgs e)
        {
            AddDisplay(new PanelExport());
        }

        /// <summary>
        /// A protocol has one combined display at most.
        /// </summary>
        private void buttonAddCombined_Click(object sender, EventArgs e)
        {
            foreach (PanelExport export in exports.Values)
            {
                if (export.Type == DisplayType.CombinedDisplay)
                {
                    // The export comes from exports.Values, so KeyOf finds its display.
                    tabControlDisplays.SelectedTab = (System.Windows.Forms.TabPage)KeyOf(export).tabControl;
                    return;
                }
            }
            PanelExport combined = new PanelExport();
            combined.Type = DisplayType.CombinedDisplay;
            AddDisplay(combined);
        }

        private DockingClass KeyOf(PanelExport export)
        {
            // Reverse lookup by reference; returns null when the export is not mapped.
            foreach (KeyValuePair<DockingClass, PanelExport> pair in exports)
                if (pair.Value == export)
                    return pair.Key;
            return null;
        }

        private void buttonRemoveDisplay_Click(object sender, EventArgs e)
        {
            DockingClass display = SelectedDisplay;
            if (display == null)
                return;
            // Each window gets UnloadedByDisplayWizard before the contents are cleared, so it can
            // undo what LoadedByDisplayWizard set up.
            foreach (Content content in display.dockingManager.Contents)
                ((IDockingControl)content.Control).UnloadedByDisplayWizard();
            display.dockingManager.Contents.Clear();
            tabControlDisplays.TabPages.Remove((System.Windows.Forms.TabPage)display.tabControl);
            displays.Remove(display);
            exports.Remove(display);
            // Tests the removed display held no longer count as taken, so their rows can be
            // enabled again.
            UpdateTests();
        }

        /// <summary>
        /// Docks a new window of the selected control on the selected display.
        /// </summary>
        private void buttonAddControl_Click(object sender, EventArgs e)
        {
            DockingClass display = SelectedDisplay;
            if (display == null || listBoxControls.SelectedIndex < 0)
                return;
            // The list box was filled in availableControls order, so its index maps straight to an
            // entry.
            UserControlClass source = availableControls[listBoxControls.SelectedIndex];
            // Create gives a fresh window for each click; it must implement IDockingControl or the
            // cast throws.
            DockWindow(display, (IDockingControl)source.UserControl.Create());
        }

        #endregion

        #region Tests

        /// <summary>
        /// Ticks the tests of the selected display; a test shown by another display cannot be
        /// ticked, and a combined display is shown for all tests.
        /// </summary>
        private void UpdateTests()
        {
            DockingClass display = SelectedDisplay;
            PanelExport selected = display != null ? exports[display] : null;
            updatingTests = true;
            for (int i = 0; i < testEntries.Count; i++)
            {
                // Example: if display A holds test 2, then on display B row 2 is unticked and
                // disabled.
                bool otherDisplay = false;
                foreach (PanelExport export in exports.Values)
                    if (export != selected && export.associatedDisplays.Contains(i))
                        otherDisplay = true;

                testEntries[i].checkBox.Checked = selected != null && selected.associatedDisplays.Contains(i);
                // A combined display keeps every row disabled, and with no selected display every
                // row is unticked and disabled.
                testEntries[i].checkBox.Enabled = selected != null && selected.Type == DisplayType.SingleDisplay && !otherDisplay;
            }
            updatingTests = false;
        }

        private void testCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            DockingClass display = SelectedDisplay;
            if (updatingTests || display == null)
                return;
            PanelExport export = exports[display];
            for (int i = 0; i < testEntries.Count; i++)
            {
                // The sender is matched by reference to find its row, whose index is the test
                // index.
                if (testEntries[i].checkBox != sender)
                    continue;
                // The Contains check keeps associatedDisplays free of duplicates.
                if (testEntries[i].checkBox.Checked && !export.associatedDisplays.Contains(i))
                    export.associatedDisplays.Add(i);
                else if (!testEntries[i].checkBox.Checked)
                    export.associatedDisplays.Remove(i);
            }
            // Kept ascending, so the stored order does not depend on the order of clicks.
            export.associatedDisplays.Sort();
        }

        private void tabControlDisplays_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateTests();
        }

        #endregion

        #region Closing

        /// <summary>
        /// With OK, a single display without tests keeps the wizard open; otherwise each display
        /// with windows becomes a PanelExport.
        /// </summary>
        private void DisplayWizardForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any result but OK closes without touching Panels.
            if (DialogResult != DialogResult.OK)
                return;

            foreach (DockingClass display in displays)
            {
                PanelExport export = exports[display];
                // Combined displays and displays without windows pass this check.
                if (export.Type == DisplayType.SingleDisplay && display.dockingManager.Contents.Count > 0 &&
                    export.associatedDisplays.Count == 0)
                {
                    // The tab is selected first so the user sees which display needs a test.
                    tabControlDisplays.SelectedTab = (System.Windows.Forms.TabPage)display.tabControl;
                    MessageBox.Show(Resources.str_DisplayWithoutAssoc, Resources.str_ErrorCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Setting DialogResult back to None together with e.Cancel keeps the form
                    // open.
                    DialogResult = DialogResult.None;
                    e.Cancel = true;
                    return;
                }
            }

            panels = new List<PanelExport>();
            foreach (DockingClass display in displays)
            {
                // Displays without windows are left out of the result.
                if (display.dockingManager.Contents.Count == 0)
                    continue;
                PanelExport export = exports[display];
                // The docking info is read before ToPanel, because ToPanel clears the docking
                // contents.
                export.dockingInfo = display.GetDockingInfo();
                ToPanel(display, export);
                panels.Add(export);
            }
        }

        /// <summary>
        /// Puts the docked windows into the export's grid: every window edge becomes a row or column
        /// boundary, the rows and columns get their share of the display in percent, and each
        /// window spans the cells it covered.
        /// </summary>
        private static void ToPanel(DockingClass display, PanelExport export)
        {
            Control area = display.toolStripContainer.ContentPanel;
            Size size = area.ClientSize;
            List<DockingData> windows = display.GetElements();
            // Both lists start with the area's edges, so the grid covers the whole area.
            List<int> rows = new List<int> { 0, size.Height };
            List<int> columns = new List<int> { 0, size.Width };
            foreach (DockingData window in windows)
            {
                // XPos and YPos are treated as screen points and written back in area coordinates,
                // so the boundary lookups below find them.
                Point p = area.PointToClient(new Point(window.XPos, window.YPos));
                window.XPos = p.X;
                window.YPos = p.Y;
                // Every distinct edge becomes a boundary. Example: in a 600-high area, windows
                // spanning 0–200 and 200–600 give rows 0, 200, 600.
                foreach (int y in new[] { window.YPos, window.YPos + window.Height })
                    if (!rows.Contains(y)) rows.Add(y);
                foreach (int x in new[] { window.XPos, window.XPos + window.Width })
                    if (!columns.Contains(x)) columns.Add(x);
            }
            rows.Sort();
            columns.Sort();

            ZenveNo.UI.TableLayoutPanel panel = export.panel;
            panel.Controls.Clear();
            panel.RowStyles.Clear();
            panel.ColumnStyles.Clear();
            for (int i = 0; i < rows.Count - 1; i++)
                panel.RowStyles.Add(new RowStyle(SizeType.Percent, (float)((rows[i + 1] - rows[i]) * 100.0 / size.Height)));
            panel.RowCount = rows.Count - 1;
            for (int i = 0; i < columns.Count - 1; i++)
                panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, (float)((columns[i + 1] - columns[i]) * 100.0 / size.Width)));
            panel.ColumnCount = columns.Count - 1;

            export.sizeList.Clear();
            // The docking contents are cleared before the windows are placed in the grid.
            display.dockingManager.Contents.Clear();
            foreach (DockingData window in windows)
            {
                // The start cell is the index of the window's top-left boundary; the span is the
                // end boundary's index minus it. Example: a window from 0 to 600 with rows 0, 200,
                // 600 gets row 0 and span 2.
                int row = rows.IndexOf(window.YPos);
                int column = columns.IndexOf(window.XPos);
                UserControl control = window.control;
                ((IDockingControl)control).UnloadedByDisplayWizard();
                // Fill makes the window take up all the cells it spans.
                control.Dock = DockStyle.Fill;
                panel.Controls.Add(control, column, row);
                panel.SetRowSpan(control, rows.IndexOf(window.YPos + window.Height) - row);
                panel.SetColumnSpan(control, columns.IndexOf(window.XPos + window.Width) - column);
                // sizeList holds each window's pixel size, in the order the windows were added to
                // the grid.
                export.sizeList.Add(new Size(window.Width, window.Height));
            }
        }

        #endregion
    }
}
