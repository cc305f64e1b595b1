/*
 * Lays out a set of test charts and two summary tables in one user control, and routes commands
 * and data to them. Each ear has its own column: an upper pane holds a TestUIProbeCheck and a
 * TestUIResponse chart, and a lower pane holds a TestUIIO and a TestUIGram chart. A third column
 * holds the summary tables. The ear side and the Show* flags feed UpdateLayout, which resizes
 * table columns and rows to show or hide panes and then raises LayoutChanged. A context menu
 * shared by the four lower charts records the chart it opened on and the mouse point in data
 * coordinates; its items use both to zoom, add points, retest or change norm settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPTestLogic;
using ZALNERO.DPOAE.UI.DPTestUI;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZALNERO.DPOAE.Data.DPTestData;
using ZenveNo.UI;
using MessageBox = ZenveNo.UI.MessageBox;
using Graphics = System.Drawing.Graphics;
using Point = System.Drawing.Point;
using TestUIResources = ZALNERO.DPOAE.UI.DPTestUI.Properties.Resources;

namespace ZALNERO.DPOAE.DPMainUI
{
    [DefaultEvent("LayoutChanged")]
    public partial class DPGraphs : UserControl, IGraph
    {
        /// <summary>
        /// Which ear's panes UpdateLayout shows: Left, Both, or anything else, which is treated as
        /// right. It also decides whether the summary tables take data in the per-side SetData and
        /// SetTest overloads.
        /// </summary>
        private EarSide earSide;
        /// <summary>
        /// Pushed unchanged into the SelectedEarSide of all eight charts on every UpdateLayout.
        /// </summary>
        private EarSide selectedEarSide;

        /// <summary>
        /// The four layout flags read by UpdateLayout. The constructor sets three of them;
        /// showSummaryView keeps its default false, so the summary column starts collapsed.
        /// </summary>
        private bool showResponse;
        private bool showProbeCheck;
        private bool showDPGram;
        private bool showSummaryView;

        /// <summary>
        /// The mouse position in the selected chart's data coordinates, taken when the context menu
        /// opens. The zoom items and the level item use it, and it is the base for the frequency
        /// item tags.
        /// </summary>
        private XYPoint mousePosition;

        /// <summary>
        /// The chart the context menu last opened on; it stays null until the menu has opened once.
        /// The zoom, add, retest and ClearMarkers paths all act on this chart.
        /// </summary>
        private TestUI selectedGraph;

        /// <summary>
        /// The test last given to either SetTest overload. ClearTest leaves it set, so IsTestSet
        /// still returns true after a clear.
        /// </summary>
        private IDpTest test;
        /// <summary>
        /// True only while the constructor runs. It keeps SelectedLineChanged from pushing data to
        /// the upper charts during InitializeComponent and the first UpdateLayout.
        /// </summary>
        private readonly bool initializing; 

        #region Events

        /// <summary>
        /// Raised at the end of every UpdateLayout call, including the one made by the constructor.
        /// </summary>
        [Description("Layout changed event")]
        [Browsable(true)]
        [Category("ZALNERO")]
        public event EventHandler LayoutChanged;
        /// <summary>
        /// Raised by the SelectedNormCategory setter, but only when the category really changes.
        /// </summary>
        [Category("ZALNERO")]
        [Description("Normdata changed")]
        [Browsable(true)]
        public event NormDataHandler NormDataChanged;

        /// <summary>
        /// Raised by the UpperNormDataPercentile setter when the value changes; the sender is
        /// always this control.
        /// </summary>
        [Browsable(true)]
        [Category("ZALNERO")]
        public event PercentileHandler UpperPercentileChanged;

        /// <summary>
        /// Raised by the LowerNormDataPercentile setter when the value changes; the sender is
        /// always this control.
        /// </summary>
        [Browsable(true)]
        [Category("ZALNERO")]
        public event PercentileHandler LowerPercentileChanged;

        #endregion

        #region Delegates

        /// <summary>
        /// Signature of FrequencyAddedToTest, which carries the new frequency before it is added to
        /// the DP-gram chart.
        /// </summary>
        public delegate void FrequencyAddedDelegate(Frequency frequency);

        public delegate void LevelAddedDelegate(Level level);

        /// <summary>
        /// Carries the frequency or level GUID of the line selected in the chart the menu was
        /// opened on.
        /// </summary>
        public delegate void ReTestMeasurepointDelegate(string selectionGuid);

        /// <summary>
        /// Signature of MeasurePointClicked, which is given the first line in the data set of the
        /// selected point.
        /// </summary>
        public delegate void MeasurepointClickDelegate(DPTestLine line);

        #endregion

        #region Handlers

        /// <summary>
        /// Raised by the frequency menu items after the session and limit checks pass, and before
        /// the chart gets the frequency.
        /// </summary>
        [Category("ZALNERO")]
        [Browsable(true)]
        public event FrequencyAddedDelegate FrequencyAddedToTest;

        /// <summary>
        /// Raised by the continue-measure item with a GUID, once a line is selected.
        /// </summary>
        [Browsable(true)]
        [Category("ZALNERO")]
        public event ReTestMeasurepointDelegate ReTestMeasurepointEvent;

        /// <summary>
        /// Raised by the level menu item; the selected graph's TestId is restored after the
        /// handlers return.
        /// </summary>
        [Browsable(true)]
        [Category("ZALNERO")]
        public event LevelAddedDelegate LevelAddedToTest;

        /// <summary>
        /// Raised whenever a lower chart reports a new selected line, once construction has
        /// finished.
        /// </summary>
        [Browsable(true)]
        [Category("ZALNERO")]
        public event MeasurepointClickDelegate MeasurePointClicked;

        #endregion

        #region Properties

        /// <summary>
        /// Exposes the continue-measure item's Enabled flag. The opening handler sets it together
        /// with the Add item.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ContinueMeasureFrequencylevelToolStripMenuItemEnabled
        {
            // Reads the menu item directly, so this shows the value computed at the last menu
            // opening.
            get { return continueMeasureFrequencylevelToolStripMenuItem.Enabled; }
            set { continueMeasureFrequencylevelToolStripMenuItem.Enabled = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EarSide EarSide
        {
            get { return earSide; }
            set
            {
                // Skips the update only when the value matches both the stored side and
                // LogicManager's side. If the manager's side has changed, setting the same value
                // still refreshes the tables and the layout.
                if (value == earSide && value == LogicManager.Instance().EarSide) return;
                earSide = value;
                // The summary tables take LogicManager's ear side, not the value passed in, so
                // they follow the manager even when the two differ.
                testSummaryTable1.EarSide = LogicManager.Instance().EarSide;
                pointSummaryTable1.EarSide = LogicManager.Instance().EarSide;
                UpdateLayout();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EarSide SelectedEarSide
        {
            get { return selectedEarSide; }
            set
            {
                // Setting the same side again does nothing, so UpdateLayout runs only on a real
                // change.
                if (value == selectedEarSide) return;
                selectedEarSide = value;
                UpdateLayout();
            }
        }

        [DefaultValue(true)]
        public bool ShowDPGram
        {
            get { return showDPGram; }
            set
            {
                // Each Show* setter ignores an unchanged value; any other value triggers a full
                // UpdateLayout.
                if (value == showDPGram) return;
                showDPGram = value;
                UpdateLayout();
            }
        }

        [DefaultValue(true)]
        public bool ShowResponse
        {
            get { return showResponse; }
            set
            {
                if (value == showResponse) return;
                showResponse = value;
                UpdateLayout();
            }
        }

        [DefaultValue(true)]
        public bool ShowProbeCheck
        {
            get { return showProbeCheck; }
            set
            {
                if (value == showProbeCheck) return;
                showProbeCheck = value;
                UpdateLayout();
            }
        }

        [DefaultValue(true)]
        public bool ShowSummaryView
        {
            get { return showSummaryView; }
            set
            {
                if (value == showSummaryView) return;
                showSummaryView = value;
                UpdateLayout();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public NormCategory SelectedNormCategory
        {
            // The left DP-gram chart holds the category for both ears; the getter reads only that
            // chart.
            get { return chartLowerLeft.SelectedNormCategory; }
            set
            {
                if (value == chartLowerLeft.SelectedNormCategory) return;
                // Keeps both DP-gram charts on the same category.
                chartLowerLeft.SelectedNormCategory = chartLowerRight.SelectedNormCategory = value;
                // Checks every menu item whose Tag number equals the enum's integer value. The
                // category items carry tags 0, 1, 2 and 4. The separator is skipped by the type
                // test.
                foreach (ToolStripItem item in normDataToolStripMenuItem.DropDownItems)
                {
                    if (item is ToolStripMenuItem)
                    {
                        ((ToolStripMenuItem)item).Checked = (Convert.ToInt32(item.Tag) == (int)value);
                    }
                }

                // Raised only after the charts and the menu are updated, so handlers see the new
                // state.
                OnNormDataChanged(this, value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IDPNormDataCollection NormData
        {
            set
            {
                // Write-only. The collection is handed to both DP-gram charts, and nothing happens
                // when it is the one already held by the left chart.
                if (value == chartLowerLeft.NormData) return;
                chartLowerLeft.NormData = chartLowerRight.NormData = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public NormDataPercentile UpperNormDataPercentile
        {
            set
            {
                // The left DP-gram chart decides whether the value changed; both charts then get
                // the new value.
                if (value == chartLowerLeft.UpperNormDataPercentile) return;
                chartLowerLeft.UpperNormDataPercentile = chartLowerRight.UpperNormDataPercentile = value;
                // Checks the submenu entry whose Tag equals the enum's integer value and unchecks
                // the rest. Every entry in this submenu is a ToolStripMenuItem, so the cast in the
                // foreach holds.
                foreach (ToolStripMenuItem item in upperPercentileToolStripMenuItem.DropDownItems)
                {
                    item.Checked = (Convert.ToInt32(item.Tag) == (int)value);
                }
                OnUpperPercentileChanged(this, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NormDataPercentile LowerNormDataPercentile
        {
            set
            {
                // Mirrors the upper setter, using the lower submenu whose entries have tags 10, 5,
                // 1 and 0.
                if (chartLowerLeft.LowerNormDataPercentile == value) return;
                chartLowerLeft.LowerNormDataPercentile = chartLowerRight.LowerNormDataPercentile = value;
                foreach (ToolStripMenuItem item in lowerPercentileToolStripMenuItem.DropDownItems)
                {
                    item.Checked = (Convert.ToInt32(item.Tag) == (int)value);
                }
                OnLowerPercentileChanged(this, value);
            }
        }
        #endregion

        /// <summary>
        /// The order matters here. InitializeComponent must build the controls before the ear side
        /// and flags are used, and UpdateLayout needs both the flags and the controls. The default
        /// view is the right ear with the response and DP-gram charts shown and the probe check
        /// hidden.
        /// </summary>
        public DPGraphs()
        {
            initializing = true;
            InitializeComponent();
            earSide = EarSide.Right;

            showResponse = true;
            showProbeCheck = false;
            showDPGram = true;

            mousePosition = new XYPoint(0, 0);
            selectedGraph = null;
            // Applies the starting flags to the table styles straight away. LayoutChanged has no
            // subscribers yet at this point.
            UpdateLayout();

            // Overrides the resource text of these two items with the test UI strings. The opening
            // handler later adds the mouse value to them.
            frequencyToolStripMenuItem.Text = TestUIResources.Frequency;
            levelToolStripMenuItem.Text = TestUIResources.Level;
            initializing = false;
        }

        #region contect menu strip

        private void nExtMeasurementPointToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reached only when the item is enabled, which the opening handler allows only while a
            // test is running and not in loops.
            LogicManager.Instance().NextMeasurepoint();
        }

        private void zoomInToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Zooms around the data-coordinate point saved when the menu opened, not around the
            // current cursor.
            selectedGraph.ZoomIn(mousePosition);
        }

        private void zoomOutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This item is enabled only while the chart is zoomed.
            selectedGraph.ZoomOut(mousePosition);
        }

        private void restoreViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This item is enabled only while the chart is zoomed.
            selectedGraph.ZoomRestore();
        }

        /// <summary>
        /// Shared by the male, female, infant and none items. Their tags (1, 2, 4, 0) are cast
        /// straight to NormCategory.
        /// </summary>
        private void normDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Unchecks only the category items, because only they have CheckOnClick set. The
                // separator and the percentile submenus keep their state.
                foreach (ToolStripItem item in normDataToolStripMenuItem.DropDownItems)
                {
                    if (item is ToolStripMenuItem && ((ToolStripMenuItem)item).CheckOnClick)
                        ((ToolStripMenuItem)item).Checked = false;
                }

                ToolStripMenuItem normType = (ToolStripMenuItem)sender;
                // The item is checked by hand because the setter below returns early when the
                // category has not changed, and the menu would otherwise be left with nothing
                // checked.
                normType.Checked = true;
                // Goes through the property, so both charts update and NormDataChanged fires.
                SelectedNormCategory = (NormCategory)Convert.ToInt32(normType.Tag);
            }
            catch (InvalidCastException)
            {
            }
        }

        /// <summary>
        /// Shared by all eight percentile items. The parent item's Name decides which percentile
        /// the Tag sets; renaming either submenu in the designer would silently stop the change.
        /// </summary>
        private void PercentilChecked(object sender, EventArgs e)
        {
            ToolStripMenuItem indexItem = (ToolStripMenuItem)sender;
            // Clears every entry in the clicked item's own submenu, leaving only the clicked item
            // checked. This overrides CheckOnClick, which could otherwise toggle the item off.
            foreach (ToolStripMenuItem item in ((ToolStripMenuItem)indexItem.OwnerItem).DropDownItems)
            {
                item.Checked = false;
            }
            indexItem.Checked = true;
            // Uses the parent item's Name, which the designer sets, to find which submenu was
            // clicked.
            switch (indexItem.OwnerItem.Name)
            {
                case "upperPercentileToolStripMenuItem":
                    UpperNormDataPercentile = (NormDataPercentile)Convert.ToInt32(indexItem.Tag);
                    break;
                case "lowerPercentileToolStripMenuItem":
                    LowerNormDataPercentile = (NormDataPercentile)Convert.ToInt32(indexItem.Tag);
                    break;
            }
        }

        /// <summary>
        /// Wired to all four lower charts. The chart's ear side picks which upper TestUIResponse
        /// chart gets the selected data; any side other than Left goes to the right one.
        /// </summary>
        private void chartLowerLeft_SelectedLineChanged(object sender, DPTestData data)
        {
            // Selection events raised while the designer code sets up the charts are ignored.
            if (initializing) return;
            if (((TestUI)sender).EarSide == EarSide.Left)
            {
                chartUpperLeft.Data = (TestData)data;
            }
            else
            {
                chartUpperRight.Data = (TestData)data;
            }
            // Passes on only the first entry of the selected data's DataSet, cast to DPTestLine.
            if (MeasurePointClicked != null)
                MeasurePointClicked((DPTestLine)((TestData)data).DataSet[0]);
        }

        /// <summary>
        /// A DP-gram chart supplies the frequency GUID of its selected line, and an I/O chart
        /// supplies the level GUID. Without a selected line the user gets a warning and no event is
        /// raised. Any other chart type throws.
        /// </summary>
        private void continueMeasureFrequencylevelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string guid;
            if (selectedGraph is TestUIGram)
            {
                if (((TestUIGram)selectedGraph).SelectedLine == null)
                {
                    MessageBox.Show(this, TestUIResources.NoMeasurePointSelected, DPStatic.MessageCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                guid = ((TestUIGram)selectedGraph).SelectedLine.FrequencyGuid;
            }
            else if (selectedGraph is TestUIIO)
            {
                if (((TestUIIO)selectedGraph).SelectedLine == null)
                {
                    MessageBox.Show(this, TestUIResources.NoMeasurePointSelected, DPStatic.MessageCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                guid = ((TestUIIO)selectedGraph).SelectedLine.LevelGuid;
            }
            else
            {
                throw new Exception("No selection");
            }
            if (ReTestMeasurepointEvent != null)
                ReTestMeasurepointEvent(guid);
        }

        /// <summary>
        /// Runs before the menu is shown and rebuilds its state each time. It records the source
        /// chart and the mouse point, decides which items are enabled and visible, and for DP-gram
        /// charts works out the candidate frequencies stored in the item tags.
        /// </summary>
        private void contextMenuStripGraph_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only the four lower charts use this menu, so the source control is expected to be a
            // TestUI.
            selectedGraph = (TestUI)contextMenuStripGraph.SourceControl;
            // Converts the screen cursor to chart client pixels, then converts those to data
            // coordinates.
            Point mousePositionInControl = selectedGraph.Chart.PointToClient(MousePosition);
            TestManager tests = TestManager.Instance();
            mousePosition = selectedGraph.CoordinateSystem.FromScreen(mousePositionInControl);
            frequencyToolStripMenuItem.Text = TestUIResources.Frequency;
            levelToolStripMenuItem.Text = TestUIResources.Level;
            // Moving to the next point makes sense only during a run that is not set to repeat in
            // loops.
            nExtMeasurementPointToolStripMenuItem.Enabled =
                !selectedGraph.Test.GetTestSettings().CommonSettings.RunInLoops && tests.IsRunning;

            // Position of the current test within TestManager; it indexes the selected session's
            // test records below.
            int index = TestManager.Instance().IndexOf(TestManager.Instance().CurrentTest);
            Session selectedSession = DpSessionManager.Instance().SelectedSession;
            // One flag gates both the Add submenu and the continue-measure item. Every condition
            // must hold: no run in progress, the add-point license, pass/refer disabled, the chart
            // on the active ear, a test that is not historic, and data for the control's ear side
            // in the matching session record. Because && short-circuits, the record lookup runs
            // only if everything before it is true.
            addToolStripMenuItem.Enabled = ContinueMeasureFrequencylevelToolStripMenuItemEnabled = (!tests.IsRunning) &&
                                                                                                   LogicManager.Instance()
                                                                                                       .GetLicense
                                                                                                       .
                                                                                                       HasLicenseToAddTestPoint &&
                                                                                                   !selectedGraph.Test.
                                                                                                        GetTestSettings
                                                                                                        ().
                                                                                                        CommonSettings.
                                                                                                        EnablePassRefer &&
                                                                                                   selectedGraph.EarSide ==
                                                                                                   tests.EarSide &&
                                                                                                   !tests.IsHistoric &&
                                                                                                  

                                                                                                   DpSessionManager.
                                                                                                       Instance().
                                                                                                       SelectedSession.
                                                                                                       Test[index].
                                                                                                       HasData(earSide);

            // Only the main DP-gram and I/O charts set CanZoom in the designer, so the alternate
            // charts get no View submenu.
            viewToolStripMenuItem.Visible = selectedGraph.CanZoom;
            normDataToolStripMenuItem.Visible = LogicManager.Instance().GetLicense.HasLicenseToViewTemplateData;

            restoreViewToolStripMenuItem.Enabled = selectedGraph.IsZoomed;
            zoomOutToolStripMenuItem.Enabled = selectedGraph.IsZoomed;
            // Without a test set, the per-chart texts, tags and visibility keep their values from
            // the previous opening.
            if (test == null) return;
            if (selectedGraph is TestUIGram)
            {
                normDataToolStripMenuItem.Visible = LogicManager.Instance().GetLicense.HasLicenseToViewTemplateData;
                // Frequencies may be added while the test has fewer than 6, or, with the
                // max-points license, fewer than MaximumMeasurementPoints. Otherwise the frequency
                // items stay visible but disabled.
                if ((!LogicManager.Instance().GetLicense.HasLicenseToMaxNumberOfTestPoints &&
                     selectedGraph.Test.GetTestSettings().CommonSettings.Frequencies.Count < 6) ||
                    (LogicManager.Instance().GetLicense.HasLicenseToMaxNumberOfTestPoints &&
                     selectedGraph.Test.GetTestSettings().CommonSettings.Frequencies.Count <
                     DpSettingsDefaultValues.MaximumMeasurementPoints))
                {
                    showFrequencies(addToolStripMenuItem.Enabled);
                }
                else
                {
                    showFrequencies(false);
                }
                // The exact frequency under the cursor, truncated to whole Hz.
                frequencyToolStripMenuItem.Tag = (int)mousePosition.X;

                // Rounds up to the next multiple of 100 above the cursor. With X = 1234 the result
                // is 1234 + 100 − 34 = 1300, and with X = 1200 it is 1300.
                frequencyPlus100ToolStripMenuItem.Tag =
                    (((int)mousePosition.X + 100) - (int)mousePosition.X % 100);
                // Rounds up to the next multiple of 10. With X = 1234 the result is 1240.
                frequencyPlus10ToolStripMenuItem.Tag =
                    (((int)mousePosition.X + 10) - (int)mousePosition.X % 10);
                // When the two rounded-up values meet, the 100 step moves one further so the items
                // differ. With X = 1295 both give 1300, so the +100 item becomes 1400.
                if ((int)frequencyPlus10ToolStripMenuItem.Tag == (int)frequencyPlus100ToolStripMenuItem.Tag)
                    frequencyPlus100ToolStripMenuItem.Tag = (int)frequencyPlus100ToolStripMenuItem.Tag + 100;
                // Rounds down to a multiple of 10. With X = 1234 the result is 1230.
                frequencyMinus10ToolStripMenuItem.Tag =
                    ((int)mousePosition.X - (int)mousePosition.X % 10);
                // Rounds down to a multiple of 100. With X = 1234 the result is 1200.
                frequencyMinus100ToolStripMenuItem.Tag =
              ((int)mousePosition.X - (int)mousePosition.X % 100);
                // When the two rounded-down values meet, the 100 step moves one further down. With
                // X = 1205 both give 1200, so the −100 item becomes 1100.
                if ((int)frequencyMinus10ToolStripMenuItem.Tag == (int)frequencyMinus100ToolStripMenuItem.Tag)
                    frequencyMinus100ToolStripMenuItem.Tag = (int)frequencyMinus100ToolStripMenuItem.Tag - 100;

                // The labels show the tag values, so the user sees exactly which frequency each
                // item will add.
                frequencyToolStripMenuItem.Text = TestUIResources.Frequency + " (" + ((int)mousePosition.X) + " " +
                                                  TestUIResources.Hz + ")";
   
                frequencyPlus100ToolStripMenuItem.Text = TestUIResources.Frequency + " (" +
                                                         frequencyPlus100ToolStripMenuItem.Tag + " " +
                                                         TestUIResources.Hz + ")";
                frequencyPlus10ToolStripMenuItem.Text = TestUIResources.Frequency + " (" +
                                                        frequencyPlus10ToolStripMenuItem.Tag + " " +
                                                        TestUIResources.Hz + ")";
                frequencyMinus10ToolStripMenuItem.Text = TestUIResources.Frequency + " (" +
                                                         frequencyMinus10ToolStripMenuItem.Tag + " " +
                                                         TestUIResources.Hz + ")";
                frequencyMinus100ToolStripMenuItem.Text = TestUIResources.Frequency + " (" +
                                                          frequencyMinus100ToolStripMenuItem.Tag + " " +
                                                          TestUIResources.Hz + ")";
                continueMeasureFrequencylevelToolStripMenuItem.Text = TestUIResources.MesureOnly + " " +
                                                                      TestUIResources.Frequency.ToLower();
            }
            else if (selectedGraph is TestUIIO)
            {
                // Norm data does not apply to I/O charts, so the item is hidden regardless of
                // license. The level item shows the cursor X in dB SPL.
                normDataToolStripMenuItem.Visible = false;
                showLevel(addToolStripMenuItem.Enabled);
                levelToolStripMenuItem.Text = TestUIResources.Level + " (" + ((int)mousePosition.X) + " " +
                                              TestUIResources.dBSPL + ")";
                continueMeasureFrequencylevelToolStripMenuItem.Text = TestUIResources.MesureOnly + " " +
                                                                      TestUIResources.Level.ToLower();
            }
        }

        /// <summary>
        /// Shows all five frequency items and hides the level item. The enabled flag applies only
        /// to the frequency items.
        /// </summary>
        private void showFrequencies(bool enabled)
        {
            levelToolStripMenuItem.Visible = false;
            frequencyToolStripMenuItem.Visible = true;
            frequencyPlus100ToolStripMenuItem.Visible = true;
            frequencyPlus10ToolStripMenuItem.Visible = true;
            frequencyMinus10ToolStripMenuItem.Visible = true;
            frequencyMinus100ToolStripMenuItem.Visible = true;
            frequencyToolStripMenuItem.Enabled = enabled;
            frequencyPlus100ToolStripMenuItem.Enabled = enabled;
            frequencyPlus10ToolStripMenuItem.Enabled = enabled;
            frequencyMinus10ToolStripMenuItem.Enabled = enabled;
            frequencyMinus100ToolStripMenuItem.Enabled = enabled;
        }

        /// <summary>
        /// Shows only the level item and applies the enabled flag to it alone.
        /// </summary>
        private void showLevel(bool enabled)
        {
            levelToolStripMenuItem.Visible = true;
            frequencyToolStripMenuItem.Visible = false;
            frequencyPlus100ToolStripMenuItem.Visible = false;
            frequencyPlus10ToolStripMenuItem.Visible = false;
            frequencyMinus10ToolStripMenuItem.Visible = false;
            frequencyMinus100ToolStripMenuItem.Visible = false;
            levelToolStripMenuItem.Enabled = enabled;
        }

        /// <summary>
        /// Shared by the five frequency items. Each reads its own integer Tag, which the opening
        /// handler sets, so the menu must have opened on a DP-gram chart first. A test with no
        /// frequencies is ignored silently. Adding works only in the current session and below
        /// MaximumMeasurementPoints.
        /// </summary>
        private void frequencyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selectedGraph.Test.GetTestSettings().CommonSettings.Frequencies.Count <= 0) return;
            if (!DpSessionManager.Instance().IsSelectedCurrent())
            {
                MessageBox.Show(this, TestUIResources.OnlyAvailableForCurrentSession, DPStatic.MessageCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (selectedGraph.Test.GetTestSettings().
                CommonSettings.Frequencies.Count >= DpSettingsDefaultValues.MaximumMeasurementPoints)
            {
                MessageBox.Show(this, TestUIResources.UnableToAddFrequency, DPStatic.MessageCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The new frequency is announced through the event before the chart adds it.
            Frequency freq = new Frequency();
            freq.Value = (int)((ToolStripItem)sender).Tag;
            if (FrequencyAddedToTest != null)
                FrequencyAddedToTest(freq);
            ((TestUIGram)selectedGraph).AddFrequency(freq);
            int index = TestManager.Instance().IndexOf(TestManager.Instance().CurrentTest);

            // Refreshes the point summary with the current test and its record from the selected
            // session.
            pointSummaryTable1.SetTest(TestManager.Instance().CurrentTest);
            pointSummaryTable1.SetData(DpSessionManager.Instance().SelectedSession.Test[index]);

        }

        /// <summary>
        /// Follows the same checks as the frequency path. The level value is the cursor X taken at
        /// menu opening, not a Tag, and is truncated to an integer.
        /// </summary>
        private void levelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selectedGraph.Test.GetTestSettings().CommonSettings.Levels.Count <= 0) return;
            if (!DpSessionManager.Instance().IsSelectedCurrent())
            {
                MessageBox.Show(this, TestUIResources.OnlyAvailableForCurrentSession, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (selectedGraph.Test.GetTestSettings()
                .CommonSettings.Levels.Count >= DpSettingsDefaultValues.MaximumMeasurementPoints)
            {
                MessageBox.Show(this, TestUIResources.UnableToAddLevel, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            Level level = new Level();
            level.Value = (int)mousePosition.X;
            // Saves the graph test's TestId and writes it back after LevelAddedToTest, so any
            // change the handlers make to it is undone before AddLevel.
            int test = selectedGraph.Test.TestId;
            if (LevelAddedToTest != null)
                LevelAddedToTest(level);
            selectedGraph.Test.TestId = test;
            ((TestUIIO)selectedGraph).AddLevel(level);
        }

        #endregion

        #region methods

        /// <summary>
        /// Affects only the two upper TestUIProbeCheck charts; the layout is left unchanged.
        /// </summary>
        public void TurnResponseGraphOn()
        {
            chartUpperRightAlternate.ShowProbeCheck = true;
            chartUpperLeftAlternate.ShowProbeCheck = true;
        }

        public void TurnResponseGraphOff()
        {
            chartUpperRightAlternate.ShowProbeCheck = false;
            chartUpperLeftAlternate.ShowProbeCheck = false;

            // Turning the graphs off also empties both charts.
            chartUpperRightAlternate.Clear();
            chartUpperLeftAlternate.Clear();
        }

        public IDpTest GetTest()
        {
            return test;
        }

        /// <summary>
        /// Sends the wheel event to every TestUI in the control tree, visible or not.
        /// </summary>
        public void ChartMouseWheel(MouseEventArgs e)
        {
            foreach (Control control in GetControls(this))
            {
                TestUI testUI = (TestUI) control;
                testUI.OnChartMouseWheel(e);
            }
        }

        /// <summary>
        /// Depth-first walk that yields each TestUI and does not descend into it, so controls
        /// nested inside a chart are never visited.
        /// </summary>
        private static IEnumerable<Control> GetControls(Control control)
        {
            if (control is TestUI)
            {
                yield return control;
                yield break;
            }
            if (!control.HasChildren) yield break;
            foreach (Control control1 in control.Controls)
            {
                foreach (Control control2 in GetControls(control1))
                {
                    yield return control2;
                }
            }
        }

        /// <summary>
        /// Acts on the chart the context menu last opened on. It does nothing before the first
        /// opening or for upper charts.
        /// </summary>
        public void ClearMarkers()
        {
            if (selectedGraph is TestUIGram)
            {
                ((TestUIGram)selectedGraph).ClearMarkers();
            }
            if (selectedGraph is TestUIIO)
            {
                ((TestUIIO)selectedGraph).ClearMarkers();
            }
        }

        /// <summary>
        /// Requires a test set through SetTest, since test is dereferenced. LogicManager's ear side
        /// picks the column. DPGram tests move the selection in the TestUIGram chart and DPIO tests
        /// in the TestUIIO chart.
        /// </summary>
        public void SelectNextPoint()
        {
            if (LogicManager.Instance().EarSide == EarSide.Left)
            {
                if (test.TestType == TestType.DPGram) chartLowerLeft.SelectNextPoint();
                if (test.TestType == TestType.DPIO) chartLowerLeftAlternate.SelectNextPoint();
            }
            else
            {
                if (test.TestType == TestType.DPGram) chartLowerRight.SelectNextPoint();
                if (test.TestType == TestType.DPIO) chartLowerRightAlternate.SelectNextPoint();
            }
        }

        /// <summary>
        /// The mirror of SelectNextPoint, moving the selection back one point.
        /// </summary>
        public void SelectPreviousPoint()
        {
            if (LogicManager.Instance().EarSide == EarSide.Left)
            {
                if (test.TestType == TestType.DPGram) chartLowerLeft.SelectPreviousPoint();
                if (test.TestType == TestType.DPIO) chartLowerLeftAlternate.SelectPreviousPoint();
            }
            else
            {
                if (test.TestType == TestType.DPGram) chartLowerRight.SelectPreviousPoint();
                if (test.TestType == TestType.DPIO) chartLowerRightAlternate.SelectPreviousPoint();
            }
        }

        /// <summary>
        /// Passes the caller's sender through, unlike the two percentile raisers, which always send
        /// this.
        /// </summary>
        protected virtual void OnNormDataChanged(object sender, NormCategory category)
        {
            if (NormDataChanged != null)
                NormDataChanged(sender, category);
        }

        protected virtual void OnUpperPercentileChanged(object sender, NormDataPercentile percentile)
        {
            if(UpperPercentileChanged != null)
                UpperPercentileChanged(this, percentile);
        }

        protected virtual void OnLowerPercentileChanged(object sender, NormDataPercentile percentile)
        {
            if (LowerPercentileChanged != null)
                LowerPercentileChanged(this, percentile);
        }

        /// <summary>
        /// Resizes the outer and inner tables from the ear side and the Show* flags, syncs chart
        /// visibility and the selected ear, then raises LayoutChanged. Columns 0 and 1 of the outer
        /// table are percent columns, while column 2 (the summary tables) is absolute.
        /// </summary>
        public void UpdateLayout()
        {
            // Despite its name, this is the absolute width in pixels of the summary column.
            int heightSummaryView = 380;
            tableLayoutPanel1.SuspendLayout();
            int widthSummaryView = 0;
            switch (earSide)
            {
                case EarSide.Left:
                    panelUpper.Visible = true;
                    panelLower.Visible = true;
                    panelUpperRight.Visible = false;
                    panelLowerRight.Visible = false;
                    // For one ear with the summary shown, the chart column takes 50 percent next
                    // to a 380-pixel summary column; without the summary it takes 100 percent.
                    if (showSummaryView)
                    {
                        tableLayoutPanel1.ColumnStyles[2].Width = heightSummaryView;
                        widthSummaryView = 50;
                    }
                    else
                    {
                        tableLayoutPanel1.ColumnStyles[2].Width = 0;
                    }
                    tableLayoutPanel1.ColumnStyles[0].Width = 100 - widthSummaryView;
                    tableLayoutPanel1.ColumnStyles[1].Width = 0;
                    break;
                // With both ears, each gets half the width and the summary column is always
                // collapsed, whatever showSummaryView says.
                case EarSide.Both:
                    panelUpper.Visible = true;
                    panelLower.Visible = true;
                    panelUpperRight.Visible = true;
                    panelLowerRight.Visible = true;
                    tableLayoutPanel1.ColumnStyles[0].Width = 50;
                    tableLayoutPanel1.ColumnStyles[1].Width = 50;
                    tableLayoutPanel1.ColumnStyles[2].Width = 0;

                    break;
                // Any side other than Left or Both shows only the right-ear panes.
                default:
                    panelUpper.Visible = false;
                    panelLower.Visible = false;
                    panelUpperRight.Visible = true;
                    panelLowerRight.Visible = true;
                    if (showSummaryView)
                    {
                        tableLayoutPanel1.ColumnStyles[2].Width = heightSummaryView;
                        widthSummaryView = 50;
                    }
                    else
                    {
                        tableLayoutPanel1.ColumnStyles[2].Width = 0;
                    }
                    tableLayoutPanel1.ColumnStyles[0].Width = 0;
                    tableLayoutPanel1.ColumnStyles[1].Width = 100 - widthSummaryView;
                    break;
            }

            // Inside each upper pane, column 0 holds the probe-check chart and column 1 the
            // response chart. They share the width when both are shown, one takes all of it when
            // shown alone, and both collapse when neither is shown.
            if (showProbeCheck && showResponse)
            {
                tableLayoutPanelUpper.ColumnStyles[0].Width = 50;
                tableLayoutPanelUpper.ColumnStyles[1].Width = 50;
                tableLayoutPanelUpperRight.ColumnStyles[0].Width = 50;
                tableLayoutPanelUpperRight.ColumnStyles[1].Width = 50;
            }
            else if (showResponse)
            {
                tableLayoutPanelUpper.ColumnStyles[0].Width = 0;
                tableLayoutPanelUpper.ColumnStyles[1].Width = 100;
                tableLayoutPanelUpperRight.ColumnStyles[0].Width = 0;
                tableLayoutPanelUpperRight.ColumnStyles[1].Width = 100;
            }
            else if (showProbeCheck)
            {
                tableLayoutPanelUpper.ColumnStyles[0].Width = 100;
                tableLayoutPanelUpper.ColumnStyles[1].Width = 0;
                tableLayoutPanelUpperRight.ColumnStyles[0].Width = 100;
                tableLayoutPanelUpperRight.ColumnStyles[1].Width = 0;
            }
            else
            {
                tableLayoutPanelUpper.ColumnStyles[0].Width = 0;
                tableLayoutPanelUpper.ColumnStyles[1].Width = 0;
                tableLayoutPanelUpperRight.ColumnStyles[0].Width = 0;
                tableLayoutPanelUpperRight.ColumnStyles[1].Width = 0;
            }
            chartUpperLeft.Visible = showResponse;
            chartUpperRight.Visible = showResponse;

            chartUpperLeftAlternate.Visible = showProbeCheck;
            chartUpperRightAlternate.Visible = showProbeCheck;
            // Forces an immediate repaint of the probe-check charts after their visibility
            // changes.
            chartUpperLeftAlternate.Update();
            chartUpperRightAlternate.Update();
            // The lower panes show exactly one chart: the DP-gram chart in column 1, or the I/O
            // chart in column 0.
            tableLayoutPanelLower.ColumnStyles[0].Width = showDPGram ? 0 : 100;
            tableLayoutPanelLower.ColumnStyles[1].Width = showDPGram ? 100 : 0;
            tableLayoutPanelLowerRight.ColumnStyles[0].Width = showDPGram ? 0 : 100;
            tableLayoutPanelLowerRight.ColumnStyles[1].Width = showDPGram ? 100 : 0;
            chartLowerLeft.Visible = showDPGram;
            chartLowerRight.Visible = showDPGram;
            chartLowerLeftAlternate.Visible = !showDPGram;
            chartLowerRightAlternate.Visible = !showDPGram;
            chartUpperRightAlternate.SelectedEarSide =
                chartUpperRight.SelectedEarSide =
                    chartUpperLeft.SelectedEarSide =
                        chartUpperLeftAlternate.SelectedEarSide =
                            chartLowerRight.SelectedEarSide =
                                chartLowerRightAlternate.SelectedEarSide =
                                    chartLowerLeft.SelectedEarSide = chartLowerLeftAlternate.SelectedEarSide =
                                                                     selectedEarSide;

            // The upper row stays only if a shown chart is also licensed. With neither, row 0
            // drops from 40 percent to 0 and the lower row fills the height.
            var showControl = (showResponse &&
                               LogicManager.Instance().GetLicense.HasLicenseToViewResponse) || (showProbeCheck &&
                                                                                                LogicManager.Instance()
                                                                                                    .GetLicense.
                                                                                                    HasLicenseToViewProbeCheckData);
            tableLayoutPanel1.RowStyles[0].Height = showControl ? 40 : 0;

            tableLayoutPanel1.ResumeLayout();
            if (LayoutChanged != null)
                LayoutChanged(this, new EventArgs());
        }

        /// <summary>
        /// Refreshes only the four lower charts; the upper charts are left as they are.
        /// </summary>
        public void UpdateCurve()
        {
            chartLowerLeft.UpdateCurrentCurve();
            chartLowerRight.UpdateCurrentCurve();
            chartLowerLeftAlternate.UpdateCurrentCurve();
            chartLowerRightAlternate.UpdateCurrentCurve();
            chartLowerLeft.UpdateParses();
            chartLowerRight.UpdateParses();
            chartLowerLeftAlternate.UpdateParses();
            chartLowerRightAlternate.UpdateParses();
        }

        /// <summary>
        /// Gives the same record to all eight charts and both summary tables, whichever ear is
        /// shown.
        /// </summary>
        public void SetData(TestRecord testRecord)
        {
            chartUpperLeft.SetData(testRecord);
            chartUpperRight.SetData(testRecord);
            chartUpperLeftAlternate.SetData(testRecord);
            chartUpperRightAlternate.SetData(testRecord);
            chartLowerLeft.SetData(testRecord);
            chartLowerLeftAlternate.SetData(testRecord);
            chartLowerRight.SetData(testRecord);
            chartLowerRightAlternate.SetData(testRecord);
            testSummaryTable1.SetData(testRecord);
            pointSummaryTable1.SetData(testRecord);
        }

        /// <summary>
        /// Walks the overlay session's records and stops after the first record that matched any
        /// chart. A record with one data entry uses those settings for both ears; otherwise Data[0]
        /// is compared for the right charts and Data[1] for the left. The test type of cts picks
        /// DP-gram or I/O charts, and every data entry of the matching record is added to each
        /// matching chart.
        /// </summary>
        public void AddOverlay(Session overlaysession, int index, System.Drawing.Color col, CommonSettings cts)
        {
            bool foundIt = false;
            foreach (TestRecord tr in overlaysession.Test)
            {   
                // foundIt is checked only at the next record, so all data entries of a matching
                // record are still added.
                if (foundIt)
                {
                    break;
                }
                CommonSettings rightChartSettings; CommonSettings leftChartSettings;
                if (tr.Data.Count == 1)
                {
                    leftChartSettings = rightChartSettings = tr.Data[0].Settings;
                }
                else
                {
                    rightChartSettings = tr.Data[0].Settings;
                    leftChartSettings = tr.Data[1].Settings;
                }

                foreach(RecordedData rd in tr.Data)
                {  
                    if (cts.TestType == TestType.DPGram && cts.IsComparable(rightChartSettings))
                    {
                        chartLowerRight.AddOverlay(rd, col, index);
                        foundIt = true;
                    }
                    if (cts.TestType == TestType.DPGram && cts.IsComparable(leftChartSettings))
                    {
                        chartLowerLeft.AddOverlay(rd, col, index);
                        foundIt = true;
                    }
                    if (cts.TestType == TestType.DPIO && cts.IsComparable(rightChartSettings))
                    {
                        chartLowerRightAlternate.AddOverlay(rd, col, index);
                        foundIt = true;
                    }
                    if (cts.TestType == TestType.DPIO && cts.IsComparable(leftChartSettings))
                    {
                        chartLowerLeftAlternate.AddOverlay(rd, col, index);
                        foundIt = true;
                    }
                }

            }
        }

        /// <summary>
        /// Asks all four lower charts to remove the overlay at this index. Black stands for
        /// "nothing removed". When several charts return a colour, the last non-black one wins,
        /// checked in the order left, right, right I/O, left I/O.
        /// </summary>
        public System.Drawing.Color RemoveOverlay(int index)
        {
            System.Drawing.Color col = System.Drawing.Color.Black;
            System.Drawing.Color removedColor = System.Drawing.Color.Black;
            removedColor = chartLowerLeft.RemoveOverlay(index);
            if (removedColor != System.Drawing.Color.Black){ col = removedColor; }
            removedColor = chartLowerRight.RemoveOverlay(index);
            if (removedColor != System.Drawing.Color.Black) { col = removedColor; }
            removedColor = chartLowerRightAlternate.RemoveOverlay(index);
            if (removedColor != System.Drawing.Color.Black) { col = removedColor; }
            removedColor = chartLowerLeftAlternate.RemoveOverlay(index);
            if (removedColor != System.Drawing.Color.Black) { col = removedColor; }
            return col;
        }

        /// <summary>
        /// Clears the overlays on the four lower charts only.
        /// </summary>
        public void ClearOverlay()
        {
            chartLowerLeft.ClearOverlay();
            chartLowerRight.ClearOverlay();
           chartLowerRightAlternate.ClearOverlay();
           chartLowerLeftAlternate.ClearOverlay();

        }
        /// <summary>
        /// Updates only the four charts of the given side, so Both updates none of them. The
        /// summary tables update only when the side equals the control's ear side.
        /// </summary>
        public void SetData(TestRecord testRecord, EarSide side)
        {
            if (side == EarSide.Left)
            {
                chartUpperLeft.SetData(testRecord);
                chartUpperLeftAlternate.SetData(testRecord);
                chartLowerLeft.SetData(testRecord);
                chartLowerLeftAlternate.SetData(testRecord);
            }
            if (side == EarSide.Right)
            {
                chartUpperRight.SetData(testRecord);
                chartUpperRightAlternate.SetData(testRecord);
                chartLowerRight.SetData(testRecord);
                chartLowerRightAlternate.SetData(testRecord);
            }

            if(side == earSide)
            {
                testSummaryTable1.SetData(testRecord);
                pointSummaryTable1.SetData(testRecord);
            }
        }


        /// <summary>
        /// Resets and then rebinds all eight charts to the test. ShowDPGram then picks the DP-gram
        /// or I/O lower chart and triggers UpdateLayout only if it changes.
        /// </summary>
        public void SetTest(IDpTest testLogic)
        {
            test = testLogic;
            chartUpperLeft.ClearTest();
            chartUpperLeft.SetTest(testLogic);
            chartUpperRight.ClearTest();
            chartUpperRight.SetTest(testLogic);
            chartUpperLeftAlternate.ClearTest();
            chartUpperLeftAlternate.SetTest(testLogic);
            chartUpperRightAlternate.ClearTest();
            chartUpperRightAlternate.SetTest(testLogic);

            chartLowerLeft.ClearTest();
            chartLowerLeft.SetTest(testLogic);
            chartLowerLeftAlternate.ClearTest();
            chartLowerLeftAlternate.SetTest(testLogic);
            chartLowerRight.ClearTest();
            chartLowerRight.SetTest(testLogic);
            chartLowerRightAlternate.ClearTest();
            chartLowerRightAlternate.SetTest(testLogic);

            ShowDPGram = testLogic is DpGramTest;

            testSummaryTable1.SetTest(testLogic);
            pointSummaryTable1.SetTest(testLogic);
        }

        /// <summary>
        /// Binds only the given side's charts, clearing them first when clear is true. The summary
        /// tables follow only for the control's own ear side, as in the per-side SetData.
        /// </summary>
        public void SetTest(IDpTest testLogic, EarSide side, bool clear)
        {
            test = testLogic;
            if (side == EarSide.Left)
            {
                if (clear)
                {
                    chartUpperLeft.ClearTest();
                    chartUpperLeftAlternate.ClearTest();
                    chartLowerLeft.ClearTest();
                    chartLowerLeftAlternate.ClearTest();
                }
                chartUpperLeft.SetTest(testLogic);
                chartUpperLeftAlternate.SetTest(testLogic);
                chartLowerLeft.SetTest(testLogic);
                chartLowerLeftAlternate.SetTest(testLogic);
            }
            if (side == EarSide.Right)
            {
                if (clear)
                {
                    chartUpperRight.ClearTest();
                    chartUpperRightAlternate.ClearTest();
                    chartLowerRight.ClearTest();
                    chartLowerRightAlternate.ClearTest();
                }
                chartUpperRight.SetTest(testLogic);
                chartUpperRightAlternate.SetTest(testLogic);
                chartLowerRight.SetTest(testLogic);
                chartLowerRightAlternate.SetTest(testLogic);
            }

            ShowDPGram = testLogic is DpGramTest;

            if(side == earSide)
            {
                testSummaryTable1.SetTest(testLogic);
                pointSummaryTable1.SetTest(testLogic);
            }
        }

        public bool IsTestSet()
        {
            if (test == null)
                return false;

            return true;
        }

        /// <summary>
        /// Clears all charts and tables but keeps the stored test and the layout flags.
        /// </summary>
        public void ClearTest()
        {
            chartUpperLeft.ClearTest();
            chartUpperRight.ClearTest();
            chartUpperLeftAlternate.ClearTest();
            chartUpperRightAlternate.ClearTest();
            chartLowerLeft.ClearTest();
            chartLowerLeftAlternate.ClearTest();
            chartLowerRight.ClearTest();
            chartLowerRightAlternate.ClearTest();

            testSummaryTable1.Clear();
            pointSummaryTable1.ClearData();
        }

        #endregion
    }
}
