/*
 * Shows wideband tympanometry absorbance as a 3D surface over frequency (x, in Hz) and pressure
 * (y, in daPa), with optional slice lines at one frequency and one pressure, two preset views, and
 * labels for the test metrics. OnStartTest picks the test and ear to follow and switches the slice
 * lines off. OnDataReady, marshalled to the UI thread, copies the matching matrix into xData,
 * yData and zData under a lock and hands them to the surface curve. OnTestDone rebuilds the
 * surface through Update3DGraph, restores the sliders and checkboxes, and fills the labels. Ear
 * changes from the menu, the settings or OnChangeSelectedEar clear the metrics and reload the
 * selected data set through Update3DGraph. The arrays, firstDataSet (reallocate and run first-time
 * chart setup), gridAdded (grid on the chart) and handlingCheckChanged (view checkbox re-entry)
 * are shared by all these paths.
 */
using DisplayWizard;
using ZenveNo.GeneralHardware.ABRIS;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.PelviLio;
using ViewingMode = ZenveNo.PelviLio.ViewingMode;
using ZenveNo.Logic.Tools;
using ZenveNo.UI;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ImpCommon = ZALNERO.Titan.Suite.Impedance.ImpCommon;

namespace ImpUIControls
{
    /// <summary>
    /// Several interface members below have empty bodies. The graph is driven by test start,
    /// data-ready, test-done, ear change, activation, test-index and control-settings calls, plus
    /// the panel's own checkboxes, sliders and menus.
    /// </summary>
    public class WideBandTymp3DGraphControl : TitanUserControl, IDockingControl, ISessionObserver, ControlTransferInterface, ISettingObserver
    {
        #region Variables

        /// <summary>
        /// -1 means no test is followed. Update3DGraph and the context menu look up test data with
        /// this index, so it must name a wideband tympanometry test before they can draw anything.
        /// </summary>
        int currentTestIndex = -1;
        /// <summary>
        /// Constructed with true. Its SliceValue is always set from xData, so it draws the curve
        /// along pressure at the frequency chosen by sliderSingleFrequency.
        /// </summary>
        SurfaceLineCurve surfaceLineX;
        /// <summary>
        /// Constructed with false. Its SliceValue comes from yData, so it draws the absorbance line
        /// across frequency at the pressure chosen by sliderSinglePressure.
        /// </summary>
        SurfaceLineCurve surfaceLineY;
        /// <summary>
        /// True until the first data pass allocates the arrays and sets up the grid columns.
        /// ClearCurrentControl sets it again, so each full redraw reallocates.
        /// </summary>
        bool firstDataSet = true;
        /// <summary>
        /// The absorbance surface. Both slice lines and the grid are built on it, so it is created
        /// at field initialisation, before the constructor body uses it.
        /// </summary>
        SurfaceCurve curve3D = new SurfaceCurve();
        /// <summary>
        /// Mirrors whether panel1 (sliders, checkboxes and value labels) is shown. While it is
        /// false, SetValueText also copies the metrics into a tooltip on the title.
        /// </summary>
        bool showSingleLines = true;
        /// <summary>
        /// The wireframe over the surface. It is added to the chart and taken off it repeatedly,
        /// and gridAdded records whether it is on the chart now.
        /// </summary>
        GridCurve gridCurve;
        /// <summary>
        /// Fixed capacity of the pressure dimension of yData and zData. Slots beyond the current
        /// sample count are kept at NaN.
        /// </summary>
        int numberOfPressures = 900;
        /// <summary>
        /// The ear whose data is drawn. Both occurs only while the panel follows the selected ear
        /// and that selection is Both; matrices are then accepted from either ear.
        /// </summary>
        EarSide earSide = EarSide.Both;
        /// <summary>
        /// Slice-line check states saved before a test or a preset view forces the boxes, and
        /// restored by UpdateSlidersAndCheckBoxes and RotationDone.
        /// </summary>
        bool previouslySingleFrequency = false;
        bool previouslySinglePressure = true;
        /// <summary>
        /// Exactly one of pressureView and frequencyView is true while a preset view is active, and
        /// both are false in the free view. They decide whether the grid may be re-added.
        /// </summary>
        bool pressureView = false;
        bool frequencyView = false;
        /// <summary>
        /// xData holds the frequencies in Hz. yData holds the pressures in ascending order, padded
        /// with NaN up to numberOfPressures. zData[frequency, pressure] holds absorbance as a 0 to
        /// 1 fraction, aligned column by column with yData.
        /// </summary>
        double[] xData;
        double[] yData;
        double[,] zData;
        /// <summary>
        /// True when the panel follows the instrument's selected ear; false when it is pinned to
        /// left or right by showLeft or showRight.
        /// </summary>
        bool showSelectedEar = true;
        /// <summary>
        /// Chooses between the rainbow map and the single-ear white-to-black ramp in UpdateColor.
        /// SetTestIndex and colorSelection_Click change it.
        /// </summary>
        bool showWithMultiColor = true;
        /// <summary>
        /// SetTestIndex replaces this with the test's settings object, and timer1_Tick writes the
        /// chart's view state into whichever object is held here.
        /// </summary>
        WideBandTympanometrySettings wbtSettings = new WideBandTympanometrySettings();
        /// <summary>
        /// Width and height thresholds for the large layout. Above largeWidth the long resource
        /// texts are used, and above largeHeight the slider panel is shown.
        /// </summary>
        int largeWidth = 567;
        int largeHeight = 361;

        /// <summary>
        /// -1 is out of range, so the first slider setup moves the frequency slider to its minimum,
        /// the lowest frequency.
        /// </summary>
        int currentFrequencyIdx = -1;
        /// <summary>
        /// Starts far outside any slider range, so the first SetupSliders call snaps the pressure
        /// slider to the sample nearest 0 daPa.
        /// </summary>
        int currentPressureIdx = -1000;
        #endregion

        #region Life cycle
        /// <summary>
        /// Builds the chart in code, wires the three curves, fixes the axis ranges and labels, then
        /// applies colors and the first layout. The grid is created here but added only once data
        /// exists.
        /// </summary>
        public WideBandTymp3DGraphControl()
        {
            AutoDispose.Add(this);
            testType = TestType.WideBandTympanometry;
            multiColors = new[] { Color.Red, Color.Orange, Color.Yellow, Color.Green, Color.Blue, Color.Indigo, Color.Violet };
            syncContext = System.Threading.SynchronizationContext.Current;

            // The chart is created before InitializeComponent, but it can only be put into panel3d
            // after that panel exists.
            chart3dControl1 = new Chart3dControl();

            InitializeComponent();
            // The location and size set here are replaced by WideBandTymp3DGraphControl_Resize,
            // which keeps a 5:4 ratio.
            panel3d.Controls.Add(chart3dControl1);
            chart3dControl1.Location = new System.Drawing.Point(0, 0);
            chart3dControl1.Name = "chart3dControl1";
            chart3dControl1.Size = new System.Drawing.Size(614, 552);
            chart3dControl1.TabIndex = 3;
            surfaceLineX = new SurfaceLineCurve(curve3D, true);
            surfaceLineX.Thickness = 5;
            surfaceLineY = new SurfaceLineCurve(curve3D, false);
            surfaceLineY.Thickness = 5;
            gridCurve = new GridCurve(curve3D);
            // RotationDone re-enables the view checkboxes and finishes two-step view changes, so
            // it must be subscribed before any view checkbox is used.
            chart3dControl1.RotationDone += new RotationDone(chart3dControl1_RotationDone);
            chart3dControl1.AddCurve(surfaceLineX);
            chart3dControl1.AddCurve(surfaceLineY);
            chart3dControl1.AddCurve(curve3D);
            // Curves are added here, so the first-data blocks in OnDataReady and Update3DGraph do
            // not add them again.
            curvesAdded = true;
            // The frequency axis spans 226 to 8000 Hz on a log scale, labelled in kHz.
            chart3dControl1.XAxis.Min = 226;
            chart3dControl1.XAxis.Max = 8000;
            // Min is 300 and Max is -600, with labels every 200 daPa.
            chart3dControl1.YAxis.Min = 300;
            chart3dControl1.YAxis.Max = -600;
            // Absorbance is drawn as a fraction from 0 to 1 and labelled in percent.
            chart3dControl1.ZAxis.Max = 1;
            chart3dControl1.ZAxis.Min = 0;
            chart3dControl1.XAxis.Logarithmic = true;
            // The data stays in Hz, while the labels show kHz to match the axis unit text.
            // Example: the tick at 250 Hz reads ".25".
            chart3dControl1.XAxis.AddCustomLabel(250, " .25 ");
            chart3dControl1.XAxis.AddCustomLabel(500, " .5 ");
            chart3dControl1.XAxis.AddCustomLabel(1000, " 1 ");
            chart3dControl1.XAxis.AddCustomLabel(2000, " 2 ");
            chart3dControl1.XAxis.AddCustomLabel(4000, " 4 ");
            chart3dControl1.XAxis.AddCustomLabel(8000, " 8 ");
            chart3dControl1.YAxis.AddCustomLabel(200, " 200 ");
            chart3dControl1.YAxis.AddCustomLabel(0, " 0 ");
            chart3dControl1.YAxis.AddCustomLabel(-200, " -200 ");
            chart3dControl1.YAxis.AddCustomLabel(-400, " -400 ");
            chart3dControl1.YAxis.AddCustomLabel(-600, " -600 ");
            chart3dControl1.LegendBarSetup(100, 0, 20, "%");
            chart3dControl1.GridLines(true);
            chart3dControl1.ZAxis.AddCustomLabel(0, " 0% ");
            chart3dControl1.ZAxis.AddCustomLabel(.2, " 20% ");
            chart3dControl1.ZAxis.AddCustomLabel(.4, " 40% ");
            chart3dControl1.ZAxis.AddCustomLabel(.6, " 60% ");
            chart3dControl1.ZAxis.AddCustomLabel(.8, " 80% ");
            chart3dControl1.ZAxis.AddCustomLabel(1, " 100% ");
            chart3dControl1.XAxis.UnitText = ImpCommon.Resources.stringFrequencykHz;
            chart3dControl1.YAxis.UnitText = ImpCommon.Resources.stringPressuredaPa;
            chart3dControl1.ZAxis.UnitText = ImpCommon.Resources.WBA;

            // The handler is called by hand so the initial size gets the same layout as later
            // resizes.
            WideBandTymp3DGraphControl_Resize(null, null);
            // Each value label starts with "-" in place of a number until SetValueText has data to
            // show.
            labelEquivalentEarVol.Text = string.Format(ImpUIControls.Properties.Resources.stringEquivalentEarVolume, "-");
            labelResonanceFrequency.Text = string.Format(ImpUIControls.Properties.Resources.stringResonanceFrequency, "-");
            labelPeakPressure.Text = string.Format(ImpUIControls.Properties.Resources.PeakPressure, "-");

            // Colors set from here on run after InitializeComponent, so they override the designer
            // values for panel1, the control and panel3d.
            panel1.BackColor = Color.FromArgb(230, 241, 244);
            checkBoxSingleFrequency.Text = ImpUIControls.Properties.Resources.stringDrawPressureLine;
            checkBoxPressureView.Text = ImpUIControls.Properties.Resources.stringTympView;
            checkBoxSinglePressure.Text = ImpUIControls.Properties.Resources.stringDrawAbsorbanceLine;
            checkBoxFrequencyView.Text = ImpUIControls.Properties.Resources.stringAbsorbanceView;
            // This fires CheckedChanged, which returns at once since no data exists yet. It
            // matches the previouslySinglePressure default.
            checkBoxSinglePressure.Checked = true;
            // The timer stays off until Activate, so the view state is only copied into the
            // settings while the panel is active.
            timer1.Enabled = false;

            sliderSingleFrequency.BackColor = panel1.BackColor;
            sliderSinglePressure.BackColor = panel1.BackColor;

            // Both sliders use custom painting. The pressure slider is also set this way in the
            // designer.
            sliderSingleFrequency.PaintType = ZenveNo.UI.Slider.PaintTypes.Custom;
            sliderSinglePressure.PaintType = ZenveNo.UI.Slider.PaintTypes.Custom;

            // Placeholder range until data arrives. SetupSliders then sets the index range of the
            // actual samples.
            sliderSingleFrequency.Maximum = 100;
            sliderSingleFrequency.Minimum = 0;

            sliderSinglePressure.Maximum = 100;
            sliderSinglePressure.Minimum = 0;

            labelCompliance.ForeColor = Color.Black;
            labelEquivalentEarVol.ForeColor = Color.Black;
            labelFrequency.ForeColor = Color.Black;
            labelPeakPressure.ForeColor = Color.Black;
            labelPressure.ForeColor = Color.Black;
            labelResonanceFrequency.ForeColor = Color.Black;
            checkBoxFrequencyView.ForeColor = Color.Black;
            checkBoxPressureView.ForeColor = Color.Black;
            checkBoxSingleFrequency.ForeColor = Color.Black;
            checkBoxSinglePressure.ForeColor = Color.Black;
            this.BackColor = Color.White;
            panel3d.BackColor = Colors.WhiteTransparent;
            labelTestName1.ForeColor = Color.Black;
            // The title label uses a fixed 14 pt Tahoma font, whatever the resource file sets.
            labelTestName1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            // Picks the color map for the starting ear, Both, which is the rainbow map. It is sent
            // to the chart only if it differs from colorId's starting value.
            UpdateColor();
        }
        /// <summary>
        /// True while a view checkbox handler runs. The other view handler then returns at once,
        /// and the slice-line handlers do not record the forced changes as user choices.
        /// </summary>
        private bool handlingCheckChanged = false;

        /// <summary>
        /// Set when one preset view replaces another. The first rotation goes to Iso, and this flag
        /// tells RotationDone to start nextViewingMode instead of finishing.
        /// </summary>
        private bool handlingLargeRotation = false;
        /// <summary>
        /// Tracks whether gridCurve is on the chart, so it is never added twice or removed when
        /// absent. Every AddCurve or RemoveCurve of the grid updates it.
        /// </summary>
        private bool gridAdded = false;
        private ViewingMode nextViewingMode = ViewingMode.Iso;
        /// <summary>
        /// This control's own record of the active view: Iso, Top (tymp view) or Bottom (absorbance
        /// view). Only the view checkbox handlers change it.
        /// </summary>
        private ViewingMode currentViewingMode = ViewingMode.Iso;
        /// <summary>
        /// Runs after each chart rotation. It either starts the second half of a preset-to-preset
        /// change, or re-enables the view boxes and restores the slice lines the view did not
        /// force.
        /// </summary>
        void chart3dControl1_RotationDone()
        {
            // The second half of a switch between two preset views. The chart first rotated back
            // to the free view, and only now is the requested view started.
            if (handlingLargeRotation)
            {
                chart3dControl1.SetViewingMode(nextViewingMode);
                handlingLargeRotation = false;
            }
            else
            {
                checkBoxFrequencyView.Enabled = true;
                checkBoxPressureView.Enabled = true;
                if (!frequencyView)
                {
                    // In the absorbance view the pressure line stays forced on, so it is restored
                    // only when that view is not active. The frequency line follows the same rule
                    // for the tymp view.
                    checkBoxSinglePressure.Checked = previouslySinglePressure;
                }
                if (!pressureView)
                {
                    checkBoxSingleFrequency.Checked = previouslySingleFrequency;
                }
                // The grid is taken off in preset views, so it is re-added only on returning to
                // the free view with data present.
                if (!pressureView && !frequencyView && !gridAdded)
                    if ((curve3D.XData != null) && curve3D.XData.Length > 0)
                    {
                        chart3dControl1.AddCurve(gridCurve);
                        gridAdded = true;
                    }
            }
        }

        /// <summary>
        /// Filled by GetViewingMode on every timer tick and then copied into wbtSettings.
        /// </summary>
        ViewingMode viewMode = ViewingMode.Iso;
        double spinAngle = 0;
        double flipAngle = 0;
        double zoomValue = 0;
        /// <summary>
        /// Grid row indexes into tdl.Pressures, rebuilt on each data pass. OnTestDone hands them to
        /// gridCurve after Update3DGraph.
        /// </summary>
        int[] yIndexes;
        /// <summary>
        /// Setting the index only stores it. Nothing is redrawn until Update3DGraph or SetTestIndex
        /// runs.
        /// </summary>
        public int TestIndex
        {
            get { return currentTestIndex; }
            set { currentTestIndex = value; }
        }

        public EarSide EarSide
        {
            get { return earSide; }
            set
            {
                // The property always forces the side, even when the panel follows the selected
                // ear.
                earSide = value;
                OnChangeSelectedEar(earSide);
            }
        }

        /// <summary>
        /// Set by OnStartTest for a wideband tympanometry test this panel is associated with, and
        /// cleared by OnTestDone. OnDataReady ignores data while it is false, and Activate does
        /// nothing.
        /// </summary>
        bool runThisTest = false;
        bool showLeft = false;
        bool showRight = false;
        /// <summary>
        /// Set once by LoadedByDisplayWizard. It stops contextMenuStrip1_Opening from replacing the
        /// wizard menu with the data-set menu.
        /// </summary>
        bool isUsedFromDisplayWizard = false;
        /// <summary>
        /// The seven-color rainbow used for Both and for multicolor mode.
        /// </summary>
        Color[] multiColors;
        /// <summary>
        /// Set in the constructor once the three curves are on the chart, and cleared by
        /// DisposeAll.
        /// </summary>
        bool curvesAdded = false;

        /// <summary>
        /// When set, dataSet_Click asks the parent to redraw all its views instead of calling
        /// Update3DGraph directly.
        /// </summary>
        WideBandTympanometryControl parentControl;
        public WideBandTympanometryControl ParentControl
        {
            get { return parentControl; }
            set
            {
                parentControl = value;
            }
        }

        /// <summary>
        /// Metric snapshot shown by SetValueText. NaN means unknown and is shown as "-".
        /// OnChangeSelectedEar resets them, and Update3DGraph and OnDataReady refill them from the
        /// matrix.
        /// </summary>
        double resonenceFrequency;
        double earVolume;
        bool prematureStopped;
        double peakPressure;
        double compliance226Hz;
        double compliance1000Hz;
        /// <summary>
        /// Gates every value in SetValueText except the premature-stop text. OnTestDone and
        /// Update3DGraph set it, and OnChangeSelectedEar clears it.
        /// </summary>
        bool measurementExists = false;
        System.Threading.SynchronizationContext syncContext;

        #endregion

        #region IDockingControl Members
        /// <summary>
        /// Returns a fresh panel with constructor defaults. Unlike Clone, it copies nothing from
        /// this instance.
        /// </summary>
        public UserControl Create()
        {
            return new WideBandTymp3DGraphControl();
        }

        public DockStyle GetDockStyle()
        {
            return this.Dock;
        }

        /// <summary>
        /// A fixed 50 x 50 default. Resize lays out the contents for whatever size the host gives.
        /// </summary>
        public Size GetDefaultSize()
        {
            return new Size(50, 50);
        }

        /// <summary>
        /// Replaces the context menu with three ear-choice items, a separator and one check item
        /// per wideband tympanometry entry in testes. Checked items are the tests this panel is
        /// associated with.
        /// </summary>
        public void LoadedByDisplayWizard(List<TestEntry> testes)
        {
            isUsedFromDisplayWizard = true;
            // The wizard menu becomes the control's context menu. contextMenuStrip1_Opening will
            // not rebuild it, because isUsedFromDisplayWizard is now true.
            ContextMenuStrip = contextMenuStrip1;
            contextMenuStrip1.Items.Clear();
            leftToolStripMenuItem.Text = ImpUIControls.Properties.Resources.StringShow + " " + ImpUIControls.Properties.Resources.StringLeft.ToLower();
            rightToolStripMenuItem.Text = ImpUIControls.Properties.Resources.StringShow + " " + ImpUIControls.Properties.Resources.StringRight.ToLower();
            showSelectedToolStripMenuItem.Text = ImpUIControls.Properties.Resources.StringShow + " " + ImpUIControls.Properties.Resources.StringSelectedEar.ToLower();
            contextMenuStrip1.Items.Add(leftToolStripMenuItem);
            contextMenuStrip1.Items.Add(rightToolStripMenuItem);
            contextMenuStrip1.Items.Add(showSelectedToolStripMenuItem);
            contextMenuStrip1.Items.Add(new ToolStripSeparator());

            bool associateAll = false;
            // With no association yet, the panel associates itself with every WBT entry of the
            // wizard.
            if (AssociatedTests.Count == 0)
                associateAll = true;
            int index = 0;
            foreach (TestEntry item in testes)
            {
                if (item.testType == DWTestType.WideBandTympanometry)
                {
                    if (associateAll)
                        AssociateWithTest(index);

                    ToolStripMenuItem showMenu = new ToolStripMenuItem(ImpUIControls.Properties.Resources.StringShowFrom + " " + item.testName);
                    showMenu.CheckOnClick = true;
                    showMenu.Checked = false;
                    if (AssociatedTestsContains(index))
                    {
                        showMenu.Checked = true;
                    }
                    // MergeIndex and Tag both carry the entry's position in testes. Example: a WBT
                    // entry third in the list gets Tag 2 and MergeIndex 103.
                    showMenu.MergeIndex = 101 + index;
                    showMenu.Tag = index;
                    this.ContextMenuStrip.Items.Add(showMenu);

                    showMenu.Click += new EventHandler(DWAssociateTest_Click);
                }
                // index counts every entry, not only WBT ones, so each Tag and MergeIndex matches
                // the test's position in testes.
                ++index;
            }
        }

        /// <summary>
        /// Only detaches the menu. isUsedFromDisplayWizard stays true, so the data-set menu is not
        /// rebuilt afterwards.
        /// </summary>
        public void UnloadedByDisplayWizard()
        {
            ContextMenuStrip = null;
        }

        /// <summary>
        /// Puts the three mode flags onto the menu check marks. At most one of them is true after
        /// any of the three click handlers.
        /// </summary>
        void UpdateContextMenu()
        {
            leftToolStripMenuItem.Checked = showLeft;
            rightToolStripMenuItem.Checked = showRight;
            showSelectedToolStripMenuItem.Checked = showSelectedEar;
        }

        /// <summary>
        /// Pins the panel to the left ear. It then redraws and relabels through
        /// OnChangeSelectedEar.
        /// </summary>
        internal void leftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // earSide is set directly because OnChangeSelectedEar ignores its argument once
            // showSelectedEar is false.
            earSide = EarSide.Left;
            showLeft = true;
            showRight = false;
            showSelectedEar = false;
            OnChangeSelectedEar(EarSide.Left);
            UpdateContextMenu();
        }

        /// <summary>
        /// Same as the left item, pinned to the right ear.
        /// </summary>
        internal void rightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            earSide = EarSide.Right;
            showLeft = false;
            showRight = true;
            showSelectedEar = false;
            OnChangeSelectedEar(EarSide.Right);
            UpdateContextMenu();
        }

        internal void showSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With showSelectedEar true, OnChangeSelectedEar adopts Both, and Update3DGraph then
            // accepts a selected matrix of either ear.
            showLeft = false;
            showRight = false;
            showSelectedEar = true;
            OnChangeSelectedEar(EarSide.Both);
            UpdateContextMenu();
        }

        /// <summary>
        /// The clone carries over the ear, the associated tests and a fixed name. showLeft,
        /// showRight and showSelectedEar keep their defaults, so the clone follows the selected
        /// ear.
        /// </summary>
        public IDockingControl Clone()
        {
            return new WideBandTymp3DGraphControl()
            {
                earSide = this.earSide,
                Name = ImpConstants.WideBandTymp3DControlName,
                AssociatedTests = this.AssociatedTests
            };
        }
        
        #endregion

        #region ISessionObserver Members
        
        /// <summary>
        /// Handles only tests in AssociatedTests. For those, it saves and clears the slice-line
        /// checks, and for a wideband tympanometry test it marks the run and fixes the ear to draw.
        /// </summary>
        public void OnStartTest(int testIndex, int subIndex)
        {
            bool contains = false;
            // A linear scan of AssociatedTests, equivalent to a membership test.
            foreach (int iii in AssociatedTests)
            {
                if (iii == testIndex)
                {
                    contains = true;
                    break;
                }
            }
            if (!contains)
            {
                return;
            }
            // Slice lines are saved and switched off for the whole measurement, before the
            // test-type check. UpdateSlidersAndCheckBoxes puts them back in OnTestDone.
            previouslySingleFrequency = checkBoxSingleFrequency.Checked;
            previouslySinglePressure = checkBoxSinglePressure.Checked;
            checkBoxSingleFrequency.Checked = false;
            checkBoxSinglePressure.Checked = false;

            // The test type is read from the test data here, while OnDataReady checks the type
            // through the test settings instead.
            TestData td = TestDataManager.Instance().GetTestData(testIndex);
            if (td.TestType != TestType.WideBandTympanometry)
            {
                return;
            }
            currentTestIndex = testIndex;
            runThisTest = true;
            // When following the selected ear, the side is taken from the instrument at test
            // start. Otherwise the fixed left or right choice holds.
            if (showSelectedEar)
                earSide = LogicManager.Instance().Earside;
            else if (showLeft)
            {
                earSide = EarSide.Left;
            }
            else if (showRight)
            {
                earSide = EarSide.Right;
            }
        }

        /// <summary>
        /// The contents of data are not read. Either way the int overload runs with 0, directly on
        /// the UI thread or queued from another thread.
        /// </summary>
        public void OnDataReady(ReadyData data)
        {
            if (InvokeRequired)
            {
                OnDataReadyDelegate delegOnDataReady = new OnDataReadyDelegate(OnDataReady);
                BeginInvoke(delegOnDataReady, new object[] { 0 });
                return;
            }
            OnDataReady(0);
        }
        
        /// <summary>
        /// Synchronous Invoke blocks the calling thread until the UI update is done. The ReadyData
        /// overload above only queues the call with BeginInvoke.
        /// </summary>
        public void OnDataReady(int p)
        {
            if (InvokeRequired)
            {
                Invoke((System.Windows.Forms.MethodInvoker)delegate() { OnDataReady(p); });
                return;
            }
            if (!runThisTest)
            {
                return;
            }

            // Only a wideband tympanometry test is drawn. Any other test type at currentTestIndex
            // leaves the graph untouched.
            if (LogicManager.Instance().GetTestSettings(currentTestIndex).Testtype == TestType.WideBandTympanometry)
            {
                TestData testData = TestDataManager.Instance().GetTestData(currentTestIndex);
                if (testData == null) return;
                WideBandTympanometryTestData td = (WideBandTympanometryTestData)testData;
                // An empty Results list returns before Results[0] is read below.
                if (td == null || td.Results.Count == 0) return;
                double startp = ((WideBandTympanometrySettings)td.GetTestSettings()).StartPressure;
                double stopp = ((WideBandTympanometrySettings)td.GetTestSettings()).StopPressure;
                WideBandTympTestDataMatrix tdl = td.Results[0];
                // The last selected matrix of the displayed ear wins. The selection flags come
                // from dataSet_Click.
                foreach (WideBandTympTestDataMatrix item in td.Results)
                {
                    if (item.IsSelected())
                        if (item.EarSide == earSide)
                            tdl = item;
                }
                // Nothing is drawn until the matrix has samples and belongs to the displayed ear.
                // Without a selected match, Results[0] is the fallback, and it is rejected here if
                // its ear differs.
                if (tdl.CurrentIndex == 0 || tdl.Pressures.Count == 0 || earSide != tdl.EarSide)
                {
                    return;
                }
                if (earSide == tdl.EarSide || firstDataSet)
                {
                    // Metrics and samples are read under a lock on the matrix. This keeps the
                    // snapshot consistent with any writer that locks the same object.
                    lock (tdl)
                    {
                        // The metrics are taken on every call during a measurement, but they
                        // appear in the labels only after OnTestDone sets measurementExists and
                        // calls SetValueText.
                        resonenceFrequency = tdl.ResonanceFrequency;
                        earVolume = tdl.EarVolume;
                        prematureStopped = tdl.PrematureStopped;
                        peakPressure = tdl.PeakPressure;
                        compliance226Hz = tdl.WbtValues226Hz.Compliance;
                        compliance1000Hz = tdl.WbtValues1000Hz.Compliance;

                        if (firstDataSet)
                        {
                            // Arrays are sized once per data set, and the frequency list is copied
                            // only here. It is therefore treated as fixed until
                            // ClearCurrentControl sets firstDataSet again. The pressure count must
                            // stay within numberOfPressures.
                            xData = new double[tdl.Frequencies.Count];
                            // The pressure dimension is always numberOfPressures wide. More
                            // samples than that would index past yData and zData.
                            yData = new double[numberOfPressures];
                            zData = new double[xData.Length, numberOfPressures];
                            for (int kk = 0; kk < tdl.Frequencies.Count; kk++)
                            {
                                xData[kk] = tdl.Frequencies[kk];
                            }
                            for (int i = 0; i < yData.Length; ++i)
                                yData[i] = double.NaN;
                        }

                        // A grid needs at least two pressure rows, so it is taken off while fewer
                        // samples exist.
                        if (tdl.Pressures.Count < 2 && gridAdded && gridCurve != null)
                        {
                            chart3dControl1.RemoveCurve(gridCurve);
                            gridAdded = false;
                        }

                        // first and last decide the reversal of both yData and zData, so they must
                        // be read from the same snapshot as the loops below.
                        double first = tdl.Pressures[0];
                        double last = tdl.Pressures[tdl.Pressures.Count - 1];
                        int length = tdl.Pressures.Count;

                        double max = double.MinValue;
                        double min = double.MaxValue;
                        // The chart needs yData in ascending order, so a sweep that runs downward
                        // is copied back to front. Example: samples 200, 175, ..., -400 land in
                        // yData as -400, ..., 175, 200.
                        bool increasing = tdl.Pressures[0] - tdl.Pressures[length - 1] > 0 ? false : true;
                        for (int kk = 0; kk < length; kk++)
                        {
                            if (increasing)
                            {
                                yData[kk] = tdl.Pressures[kk];
                            }
                            else
                            {
                                yData[kk] = tdl.Pressures[length - kk - 1];
                            }
                            if (tdl.Pressures[kk] > max)
                            {
                                max = tdl.Pressures[kk];
                            }
                            if (tdl.Pressures[kk] < min)
                            {
                                min = tdl.Pressures[kk];
                            }
                        }

                        // Clears any slots left over from a longer earlier pass, so the chart sees
                        // NaN beyond the current sample count.
                        for (int i = length; i < yData.Length; ++i)
                            yData[i] = double.NaN;

                        // first < last means the sweep rises, and zData columns follow sample
                        // order. Otherwise they are mirrored, as below.
                        if (first < last)
                        {
                            for (int kk = 0; kk < tdl.Frequencies.Count; kk++)
                            {
                                for (int yy = 0; yy < tdl.Pressures.Count; yy++)
                                {
                                    zData[kk, yy] = tdl.Absorbance(yy, kk);
                                }
                            }
                        }
                        else
                        {
                            // This mirrors the yData reversal column by column, so zData[kk, j]
                            // stays aligned with yData[j]. Sample yy moves to column
                            // AbsorbanceCount - 1 - yy.
                            for (int yy = 0; yy < tdl.AbsorbanceCount; yy++)
                            {
                                for (int kk = 0; kk < tdl.Frequencies.Count; kk++)
                                {
                                    zData[kk, tdl.AbsorbanceCount - 1 - yy] = tdl.Absorbance(yy, kk);
                                }
                            }
                        }
                        // Update is suspended so the axis and curve changes below produce a single
                        // redraw.
                        chart3dControl1.SuspendLayout();
                        chart3dControl1.SuspendUpdate();
                        // For bulk data the arrays are filled but not handed to the curve here.
                        // OnTestDone assigns them to the curve.
                        if (!tdl.BulkData)
                        {
                            // Non-bulk data is handed to the curve on every pass, so the surface
                            // grows as samples arrive during the measurement.
                            curve3D.XData = xData;
                            curve3D.YData = yData;
                            curve3D.Data = zData;
                        }

                        double waitForPressure = 25;
                        // yIndexes marks one grid row per 25 daPa of travel from the first sample.
                        // kkk advances at most once per sample, so Count + 1 slots always hold it.
                        // That holds even mid-sweep, when some samples lie farther from the first
                        // than the latest one does. Example: first 200, last -400 gives 600 / 25 +
                        // 2 = 26 slots unless more than 25 samples exist.
                        yIndexes = new int[Math.Max((int)(Math.Abs(last - first) / waitForPressure + 2), tdl.Pressures.Count + 1)];
                        yIndexes[0] = 0;
                        yIndexes[(int)(Math.Abs(last - first) / waitForPressure + 1)] = tdl.Pressures.Count - 1;
                        int k = 1;
                        int kkk = 1;
                        while (k < tdl.Pressures.Count)
                        {
                            // Slot kkk receives the first sample lying more than kkk * 25 daPa
                            // from the start. Indexes refer to tdl.Pressures order, not to the
                            // possibly reversed yData.
                            if (kkk * waitForPressure < Math.Abs(first - tdl.Pressures[k]))
                            {
                                yIndexes[kkk] = k;
                                ++kkk;
                            }
                            ++k;
                        }

                        // The try covers only first-time chart setup. An exception there is shown
                        // to the user, and the ResumeUpdate and ResumeLayout below still run.
                        try
                        {
                            // lock(this) serialises first-time setup with the same block in
                            // Update3DGraph, so firstDataSet flips and the columns are set up only
                            // once per data set.
                            if (firstDataSet)
                            {
                                lock (this)
                                {
                                    firstDataSet = false;
                                    chart3dControl1.XAxis.Logarithmic = true;
                                    if (!curvesAdded)
                                    {
                                        chart3dControl1.AddCurve(curve3D);
                                        chart3dControl1.AddCurve(surfaceLineX);
                                        chart3dControl1.AddCurve(surfaceLineY);
                                        curvesAdded = true;
                                    }

                                    // The slice-line visibility follows the checkboxes, which
                                    // OnStartTest cleared, so both lines start hidden during a
                                    // measurement.
                                    surfaceLineX.Visible = checkBoxSingleFrequency.Checked;
                                    surfaceLineY.Visible = checkBoxSinglePressure.Checked;

                                    int maximum = 50;
                                    int[] indexes = new int[maximum];
                                    for (k = 0; k < maximum - 1; ++k)
                                    {
                                        // 50 grid columns spread evenly over the frequency list,
                                        // and the last column is pinned to the final frequency.
                                        // Example: 107 frequencies give a step of 2.14, so column
                                        // 10 is index 21 and column 48 is index 103. Fewer than 50
                                        // frequencies yield repeated indexes.
                                        indexes[k] = Convert.ToInt32((tdl.Frequencies.Count / (double)maximum) * k);
                                    }
                                    indexes[maximum - 1] = tdl.Frequencies.Count - 1;
                                    gridCurve.XIndexes = indexes;
                                    // During a measurement the grid goes on once more than two
                                    // samples exist. The YIndexes handed over here are replaced by
                                    // later passes only through OnTestDone.
                                    if (!gridAdded && gridCurve != null)
                                    {
                                        // The grid is added only once more than two pressure rows
                                        // exist.
                                        if (length > 2)
                                        {
                                            chart3dControl1.AddCurve(gridCurve);
                                            gridAdded = true;

                                            gridCurve.YIndexes = yIndexes;
                                            gridCurve.Visible = true;
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ee)
                        {
                            // The error message is shown, and the chart updates are still resumed
                            // below.
                            ZenveNo.UI.MessageBox.Show(ee.Message);
                        }
                        // Slider ranges are not touched while a measurement runs. They are set
                        // from the finished data in OnTestDone.
                        if (!LogicManager.Instance().IsRunnig())
                        {
                            SetupSliders(tdl);
                        }

                        // Resumes the update and layout suspended above, in reverse order of
                        // suspension.
                        chart3dControl1.ResumeUpdate();
                        chart3dControl1.ResumeLayout();
                    }
                }
                else
                {
                    // Clear data if earSide != results earSide
                    for (int i = 0; i < yData.Length; ++i)
                        yData[i] = double.NaN;
                    for (int kk = 0; kk < tdl.Frequencies.Count; kk++)
                        for (int yy = 0; yy < tdl.Pressures.Count; yy++)
                            zData[kk, yy] = 0;
                    chart3dControl1.SuspendUpdate();
                    curve3D.XData = xData;
                    curve3D.YData = yData;
                    curve3D.Data = zData;
                    chart3dControl1.ResumeUpdate();
                    if (gridCurve != null && gridAdded)
                    {
                        chart3dControl1.RemoveCurve(gridCurve);
                        gridAdded = false;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the slider index ranges from the matrix and puts back the remembered positions,
        /// clamped to the new range, so each slice line and label matches the new data.
        /// </summary>
        private void SetupSliders(WideBandTympTestDataMatrix tdl)
        {
            // Called off the UI thread, the sliders are left untouched rather than marshalled. The
            // next UI-thread update sets them instead.
            if (sliderSinglePressure.InvokeRequired || sliderSingleFrequency.InvokeRequired)
            {
                return;
            }
            // A pressure slice needs at least two samples. With fewer, the pressure slider keeps
            // its previous range and enabled state.
            if (tdl.Pressures.Count > 1)
            {
                sliderSinglePressure.Enabled = true;
                // Slider values are indexes into yData, which is ascending. Example: 25 samples
                // swept from 200 down to -400 daPa give range 0 to 24, index 0 is -400 and index
                // 16 is 0 daPa.
                sliderSinglePressure.Maximum = tdl.Pressures.Count - 1;
                sliderSinglePressure.Minimum = 0;

                if (currentPressureIdx < sliderSinglePressure.Minimum || currentPressureIdx > sliderSinglePressure.Maximum)
                {
                    currentPressureIdx = GetZeroPressureIndex();
                }

                // Assigning the value the slider already has raises no ValueChanged. The handler
                // is called directly so the slice line and label still follow the new data.
                if (currentPressureIdx == sliderSinglePressure.Value)
                {
                    sliderSinglePressure.Value = currentPressureIdx;
                    sliderSinglePressure_ValueChanged(null, null);
                }
                else
                {
                    sliderSinglePressure.Value = currentPressureIdx;
                }
            }

            // There is no minimum count here. With a single frequency the range is 0 to 0.
            sliderSingleFrequency.Maximum = tdl.Frequencies.Count - 1;
            sliderSingleFrequency.Minimum = 0;

            if (currentFrequencyIdx < sliderSingleFrequency.Minimum || currentFrequencyIdx > sliderSingleFrequency.Maximum)
            {
                currentFrequencyIdx = sliderSingleFrequency.Minimum;
            }

            // Same as for pressure: an unchanged Value raises no event, so the handler is called
            // by hand.
            if (currentFrequencyIdx == sliderSingleFrequency.Value)
            {
                sliderSingleFrequency.Value = currentFrequencyIdx;
                sliderSingleFrequency_ValueChanged(null, null);
            }
            else
            {
                sliderSingleFrequency.Value = currentFrequencyIdx;
            }
        }
        
        /// <summary>
        /// Finishes the followed test: rebuilds the surface from the selected data set, adds the
        /// grid if needed, restores the sliders and checkboxes, and shows the final metrics.
        /// </summary>
        public void OnTestDone(int testIndex, int subIndex)
        {
            if (InvokeRequired)
            {
                BeginInvoke((System.Windows.Forms.MethodInvoker)delegate() { OnTestDone(testIndex, subIndex); });
                return;
            }
            // Only the test this panel followed in OnStartTest is finished here, and only once
            // data arrays exist.
            if (xData == null || yData == null || zData == null || !runThisTest || currentTestIndex != testIndex
                || xData.Length == 0)
                return;
            // Returns the chart to the free view before the final surface is built.
            chart3dControl1.SetViewingMode(ViewingMode.Iso);
            chart3dControl1.SuspendUpdate();

            // The surface is rebuilt from the selected data set. Update3DGraph reallocates the
            // arrays, so the curve is reassigned to them below.
            Update3DGraph();

            // yIndexes now holds the rows computed by Update3DGraph for the rebuilt surface.
            gridCurve.YIndexes = yIndexes;

            curve3D.XData = xData;
            curve3D.YData = yData;
            curve3D.Data = zData;
            chart3dControl1.ResumeUpdate();
            // The view flags are not checked here, so the grid is added whenever Update3DGraph
            // left it off and data exists.
            if (!gridAdded && curve3D.XData.Length > 0)
            {
                chart3dControl1.AddCurve(gridCurve);
                gridCurve.Visible = false;
                gridCurve.Visible = true;
                gridAdded = true;
            }

            // Cleared before the slider handlers run, so later OnDataReady calls are ignored until
            // the next OnStartTest.
            runThisTest = false;
            // Refreshes the frequency label and line for the rebuilt xData before the sliders are
            // reset.
            sliderSingleFrequency_ValueChanged(null, null);
            try
            {
                // Slider updates are queued to the UI thread if the sliders report a different
                // thread. Any exception from them is swallowed.
                if (sliderSingleFrequency.InvokeRequired || sliderSinglePressure.InvokeRequired)
                {
                    BeginInvoke((System.Windows.Forms.MethodInvoker)delegate() { UpdateSlidersAndCheckBoxes(); });
                }
                else
                    UpdateSlidersAndCheckBoxes();
            }
            catch
            { }
            // Set before SetValueText so the labels show values instead of "-".
            measurementExists = true;

            SetValueText();
            // Asks the surface to take up the final x and y data after all the assignments above.
            curve3D.TriggerXYDataUpdate();
        }

        /// <summary>
        /// Restores the slider positions and the slice-line checks saved at test start. It does not
        /// change the slider ranges, which Update3DGraph has already set from the finished data.
        /// </summary>
        private void UpdateSlidersAndCheckBoxes()
        {
            sliderSinglePressure.Enabled = true;
            // Keeps the last frequency slice if it is still within range. Otherwise it falls back
            // to the lowest frequency.
            if (currentFrequencyIdx < sliderSingleFrequency.Minimum || currentFrequencyIdx > sliderSingleFrequency.Maximum)
            {
                currentFrequencyIdx = sliderSingleFrequency.Minimum;
            }
            if (currentFrequencyIdx == sliderSingleFrequency.Value)
            {
                sliderSingleFrequency.Value = currentFrequencyIdx;
                sliderSingleFrequency_ValueChanged(null, null);
            }
            else
            {
                sliderSingleFrequency.Value = currentFrequencyIdx;
            }

            // After a test the pressure slice always returns to the sample nearest 0 daPa, while
            // the frequency slice keeps its last position.
            currentPressureIdx = GetZeroPressureIndex();

            if (currentPressureIdx == sliderSinglePressure.Value)
            {
                sliderSinglePressure.Value = currentPressureIdx;
                sliderSinglePressure_ValueChanged(null, null);
            }
            else
            {
                sliderSinglePressure.Value = currentPressureIdx;
            }

            // Restores the slice-line checks that OnStartTest saved and cleared.
            checkBoxSingleFrequency.Checked = previouslySingleFrequency;
            checkBoxSinglePressure.Checked = previouslySinglePressure;
        }

        /// <summary>
        /// Used to place the pressure slider at 0 daPa. It reads yData, so it must run after yData
        /// holds the current sweep.
        /// </summary>
        private int GetZeroPressureIndex()
        {
            int index = 0;
            // Returns the index of the sample with the smallest absolute pressure, ignoring NaN
            // slots, and keeps the earlier index on ties. Example: -12 and 13 pick -12. If
            // yData[0] is NaN, every comparison with it is false and 0 is returned.
            double value = Math.Abs(yData[0]);
            // Example: yData of -400 to 200 in 25 daPa steps gives index 16, where the value is
            // exactly 0. The NaN padding past the samples never wins.
            for (int i = 0; i < yData.Length; i++)
            {
                if (!Double.IsNaN(yData[i]) && Math.Abs(yData[i]) < value)
                {
                    index = i;
                    value = Math.Abs(yData[i]);
                }
            }
            return index;
        }

        /// <summary>
        /// Writes the four value labels in a short or long form, then the title tooltip while the
        /// slider panel is hidden, then the title text. Any exception in this method is swallowed.
        /// </summary>
        private void SetValueText()
        {
            try
            {
                // The short resource texts are used up to largeWidth (567 px) of the 3D panel, and
                // the long ones beyond that.
                if (!(panel3d.Width > largeWidth))
                {
                    // --- EAR VOLUME
                    if (prematureStopped)
                    {
                        labelEquivalentEarVol.Text = Properties.Resources.stringPrematureStoppedShort;
                    }
                    else if (measurementExists && !Double.IsNaN(earVolume))
                    {
                        // Formats: ear volume has two decimals, resonance and peak pressure are
                        // whole numbers, compliance at 226 Hz has one decimal and at 1000 Hz two.
                        // NaN shows as "-".
                        labelEquivalentEarVol.Text = string.Format(Properties.Resources.stringEquivalentEarVolumeShort, earVolume.ToString("0.00"));
                    }
                    else
                    {
                        labelEquivalentEarVol.Text = string.Format(Properties.Resources.stringEquivalentEarVolumeShort, "-");
                    }

                    // --- RESONANCE FREQUENCY
                    if (measurementExists && !Double.IsNaN(resonenceFrequency))
                    {
                        labelResonanceFrequency.Text = string.Format(Properties.Resources.stringResonanceFrequencyShort, resonenceFrequency.ToString("0"));
                    }
                    else
                    {
                        labelResonanceFrequency.Text = string.Format(Properties.Resources.stringResonanceFrequencyShort, "-");
                    }

                    // --- PEAK PRESSURE
                    if (measurementExists && !Double.IsNaN(peakPressure))
                    {
                        labelPeakPressure.Text = string.Format(Properties.Resources.PeakPressure, peakPressure.ToString("0"));
                    }
                    else
                    {
                        labelPeakPressure.Text = string.Format(Properties.Resources.PeakPressure, "-");
                    }

                    // --- COMPLIANCE
                    if (measurementExists && !Double.IsNaN(compliance226Hz) && !Double.IsNaN(compliance1000Hz))
                    {
                        labelCompliance.Text = String.Format(Properties.Resources.StringCompliance226HzAnd1000HzShort, compliance226Hz.ToString("F1"), compliance1000Hz.ToString("F2"));
                    }
                    else if (measurementExists && !Double.IsNaN(compliance226Hz))
                    {
                        labelCompliance.Text = String.Format(Properties.Resources.StringCompliance226HzAnd1000HzShort, compliance226Hz.ToString("F1"), "-");
                    }
                    else if (measurementExists && !Double.IsNaN(compliance1000Hz))
                    {
                        labelCompliance.Text = String.Format(Properties.Resources.StringCompliance226HzAnd1000HzShort, "-", compliance1000Hz.ToString("F2"));
                    }
                    else
                    {
                        labelCompliance.Text = String.Format(Properties.Resources.StringCompliance226HzAnd1000HzShort, "-", "-");
                    }
                }
                else
                {
                    // --- EAR VOLUME
                    if (prematureStopped)
                    {
                        labelEquivalentEarVol.Text = Properties.Resources.stringPrematureStopped;
                    }
                    else if (measurementExists && !Double.IsNaN(earVolume))
                    {
                        labelEquivalentEarVol.Text = string.Format(Properties.Resources.stringEquivalentEarVolume, earVolume.ToString("0.00"));
                    }
                    else
                    {
                        labelEquivalentEarVol.Text = string.Format(Properties.Resources.stringEquivalentEarVolume, "-");
                    }

                    // --- RESONANCE FREQUENCY
                    if (measurementExists && !Double.IsNaN(resonenceFrequency))
                    {
                        labelResonanceFrequency.Text = string.Format(Properties.Resources.stringResonanceFrequency, resonenceFrequency.ToString("0"));
                    }
                    else
                    {
                        labelResonanceFrequency.Text = string.Format(Properties.Resources.stringResonanceFrequency, "-");
                    }

                    // --- PEAK PRESSURE
                    if (measurementExists && !Double.IsNaN(peakPressure))
                    {
                        labelPeakPressure.Text = string.Format(Properties.Resources.PeakPressure, peakPressure.ToString("0"));
                    }
                    else
                    {
                        labelPeakPressure.Text = string.Format(Properties.Resources.PeakPressure, "-");
                    }

                    // --- COMPLIANCE
                    if (measurementExists && !Double.IsNaN(compliance226Hz) && !Double.IsNaN(compliance1000Hz))
                    {
                        labelCompliance.Text = String.Format(Properties.Resources.StringCompliance226HzAnd1000HzShort, compliance226Hz.ToString("F1"), compliance1000Hz.ToString("F2"));
                    }
                    else if (measurementExists && !Double.IsNaN(compliance226Hz))
                    {
                        labelCompliance.Text = String.Format(Properties.Resources.StringCompliance226HzAnd1000HzShort, compliance226Hz.ToString("F1"), "-");
                    }
                    else if (measurementExists && !Double.IsNaN(compliance1000Hz))
                    {
                        labelCompliance.Text = String.Format(Properties.Resources.StringCompliance226HzAnd1000HzShort, "-", compliance1000Hz.ToString("F2"));
                    }
                    else
                    {
                        labelCompliance.Text = String.Format(Properties.Resources.StringCompliance226HzAnd1000HzShort, "-", "-");
                    }
                }

                // --- TOOLTIP
                if (measurementExists && !showSingleLines)
                {
                    string earVolumeTT;
                    if (Double.IsNaN(earVolume))
                    {
                        earVolumeTT = "-";
                    }
                    else
                    {
                        earVolumeTT = earVolume.ToString("0.00");
                    }

                    string resonenceFrequencyTT;
                    if (Double.IsNaN(resonenceFrequency))
                    {
                        resonenceFrequencyTT = "-";
                    }
                    else
                    {
                        resonenceFrequencyTT = resonenceFrequency.ToString("0");
                    }

                    string peakPressureTT;
                    if (Double.IsNaN(peakPressure))
                    {
                        peakPressureTT = "-";
                    }
                    else
                    {
                        peakPressureTT = peakPressure.ToString("0");
                    }

                    string compliance226HzTT;
                    if (Double.IsNaN(compliance226Hz))
                    {
                        compliance226HzTT = "-";
                    }
                    else
                    {
                        compliance226HzTT = compliance226Hz.ToString("F1");
                    }

                    string compliance1000HzTT;
                    if (Double.IsNaN(compliance1000Hz))
                    {
                        compliance1000HzTT = "-";
                    }
                    else
                    {
                        compliance1000HzTT = compliance1000Hz.ToString("F2");
                    }
                    // On a premature stop, the ear-volume line of the tooltip is replaced by the
                    // premature-stop text. The other three lines stay.
                    if (prematureStopped)
                    {
                        toolTip1.SetToolTip(labelTestName1, string.Format(ImpUIControls.Properties.Resources.stringPrematureStopped)
                                                            + "\n" + string.Format(ImpUIControls.Properties.Resources.stringResonanceFrequencyShort, resonenceFrequencyTT)
                                                            + "\n" + string.Format(ImpUIControls.Properties.Resources.stringPeakPressureShort, peakPressureTT)
                                                            + "\n" + String.Format(ImpUIControls.Properties.Resources.StringCompliance226HzAnd1000HzShort, compliance226HzTT, compliance1000HzTT));
                    }
                    else
                    {
                        toolTip1.SetToolTip(labelTestName1, string.Format(ImpUIControls.Properties.Resources.stringEquivalentEarVolumeShort, earVolumeTT)
                                                            + "\n" + string.Format(ImpUIControls.Properties.Resources.stringResonanceFrequencyShort, resonenceFrequencyTT)
                                                            + "\n" + string.Format(ImpUIControls.Properties.Resources.stringPeakPressureShort, peakPressureTT)
                                                            + "\n" + String.Format(ImpUIControls.Properties.Resources.StringCompliance226HzAnd1000HzShort, compliance226HzTT, compliance1000HzTT));
                    }
                }

                // The title is rewritten on every call. PlaceTextAndEar positions it afterwards in
                // the callers that need it.
                SetTestName();
            }
            catch { }
        }

        /// <summary>
        /// No work on sub-test or test-change events. The graph updates only from data-ready,
        /// test-done and the explicit update calls.
        /// </summary>
        public void OnSubTestDone(int testIndex)
        {
        }

        public void OnSubTestStart(int testIndex)
        {
        }

        public void OnTestChange(int testIndex)
        {
        }
        
        /// <summary>
        /// Settings changes reach the graph through SetTestIndex, which checks SettingsJustChanged.
        /// </summary>
        public void OnSettingsChanged(int testIndex, int subIndex)
        { }

        /// <summary>
        /// Clears the graph, then calls SetTestIndex(-1), which returns at once, so no test is
        /// selected and nothing is redrawn.
        /// </summary>
        public void InitializeUsercontrol()
        {
            ClearCurrentControl(0, 0);
            currentTestIndex = -1;
            SetTestIndex(-1);
        }

        /// <summary>
        /// Nothing is released here. Chart and curve clean-up is in DisposeAll.
        /// </summary>
        public void OnClose()
        {
        }

        #endregion

        #region TitanDisplayControl Members

        /// <summary>
        /// The central ear-change path: it adopts the side if the panel follows the selected ear,
        /// clears the metrics, recolors the title and icon, redraws, and relabels and repositions
        /// the title.
        /// </summary>
        public void OnChangeSelectedEar(EarSide side)
        {
            // The side is adopted only when following the selected ear. Fixed left or right panels
            // keep theirs.
            if (showSelectedEar)
            {
                earSide = side;
            }
            // Metrics are cleared to NaN so values of the previous ear show as "-" until
            // Update3DGraph reloads them.
            measurementExists = false;
            earVolume = Double.NaN;
            prematureStopped = false;
            peakPressure = Double.NaN;
            resonenceFrequency = Double.NaN;
            compliance226Hz = Double.NaN;
            compliance1000Hz = Double.NaN;

            // ColorChange handles the title and icon, and Update3DGraph calls UpdateColor for the
            // surface map. Both read earSide, so it must be set first.
            ColorChange();

            // If a selected matrix for the ear exists, Update3DGraph sets measurementExists again
            // and refills the metrics before SetValueText runs.
            Update3DGraph();
            SetValueText();
            PlaceTextAndEar();
        }

        /// <summary>
        /// Recolors the title and shows or hides the ear icon for earSide. Any other EarSide value
        /// leaves both unchanged.
        /// </summary>
        private void ColorChange()
        {
            switch (earSide)
            {
                case EarSide.Left:
                case EarSide.Right:
                    panelEar1.Show();
                    // The left ear is shown in blue and the right ear in red, in both the icon and
                    // the title.
                    panelEar1.BackgroundImage = (earSide == EarSide.Left ? ImpCommon.Resources.Ear_blue_24x24 : ImpCommon.Resources.Ear_red_24x24);
                    panelEar1.Size = new System.Drawing.Size(24, 24);
                    labelTestName1.ForeColor = (earSide == EarSide.Left ? Colors.Blue : Colors.Red);
                    break;

                case EarSide.Both:
                    labelTestName1.ForeColor = System.Drawing.Color.Black;

                    panelEar1.Hide();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// The title is always the fixed WBT resource text. Invalidate forces a repaint even when
        /// the text is unchanged.
        /// </summary>
        public void SetTestName()
        {
            labelTestName1.Text = ImpUIControls.Properties.Resources.StringWBT;
            labelTestName1.Invalidate();
        }

        /// <summary>
        /// The last scheme sent to the chart. It lets UpdateColor skip resending an unchanged color
        /// map.
        /// </summary>
        private ColorId colorId;

        /// <summary>
        /// Chooses the surface color map from earSide and showWithMultiColor. Example: a left ear
        /// without multicolor gives White, Blue, Black as LeftColor, and a right ear with
        /// multicolor gives the rainbow.
        /// </summary>
        private void UpdateColor()
        {
            Color[] colors;
            ColorId newColor = ColorId.Undefined;
            if (earSide == EarSide.Left)
            {
                if (showWithMultiColor)
                {
                    colors = multiColors;
                    newColor = ColorId.MultiColor;
                }
                else
                {
                    // A single-ear, single-color ramp runs from white through the ear color to
                    // black. Both ears always use the rainbow map.
                    colors = new[] { Color.White, Color.Blue, Color.Black };
                    newColor = ColorId.LeftColor;
                }
            }
            else if (earSide == EarSide.Right)
            {
                if (showWithMultiColor)
                {
                    colors = multiColors;
                    newColor = ColorId.MultiColor;
                }
                else
                {
                    colors = new[] { Color.White, Color.Red, Color.Black };
                    newColor = ColorId.RightColor;
                }
            }
            else
            {
                colors = multiColors;
                newColor = ColorId.MultiColor;
            }
            // The color map is sent to the chart only when the scheme changes.
            if (newColor != colorId)
            {
                chart3dControl1.SetColorMapping(colors, curve3D);
                colorId = newColor;
            }
        }

        /// <summary>
        /// Starts the timer, then, only during this panel's test, refreshes the followed test index
        /// and re-applies the ear, which triggers a full redraw through OnChangeSelectedEar.
        /// </summary>
        public void Activate(int testIndex)
        {
            // The timer starts on every activation, but the test index and ear are refreshed only
            // while this panel's test is running.
            timer1.Enabled = true;
            if (!runThisTest)
                return;
            // An associated activated test becomes the followed test. Otherwise the first
            // associated test is used only if none is followed yet.
            if (AssociatedTests.Count != 0 && AssociatedTestsContains(testIndex))
            {
                currentTestIndex = testIndex;
            }
            else if (currentTestIndex == -1 && AssociatedTests.Count != 0)
            {
                currentTestIndex = AssociatedTests[0];
            }
            // A pinned panel with neither showLeft nor showRight set skips the ear change entirely
            // here.
            if (!showSelectedEar)
            {
                if (showLeft)
                    OnChangeSelectedEar(EarSide.Left);
                if (showRight)
                    OnChangeSelectedEar(EarSide.Right);
            }
            else
                OnChangeSelectedEar(LogicManager.Instance().Earside);
        }

        public void DoPause(int testIndex, int subtest, int value)
        {
        }

        /// <summary>
        /// Stopping the timer stops the view state from being copied into the settings while the
        /// panel is hidden.
        /// </summary>
        public void Deactivate()
        {
            timer1.Enabled = false;
        }

        public void SetManualMode(bool isManual)
        {

        }

        /// <summary>
        /// Adopts a wideband tympanometry test, resets views and slice lines when its settings have
        /// just changed, and redraws with the test's color mode. Other test types are ignored.
        /// </summary>
        public void SetTestIndex(int testIndex)
        {
            // A negative index selects no test. InitializeUsercontrol relies on this to leave the
            // panel cleared.
            if (testIndex < 0)
                return;

            if (LogicManager.Instance().GetTestSettings(testIndex).Testtype == TestType.WideBandTympanometry)
            {
                currentTestIndex = testIndex;
                // The object returned by GetTestSettings is kept, and timer1_Tick writes the view
                // state into it.
                wbtSettings = (WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex);
                // The flag is only read here. Nothing in this control clears it.
                if (((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).SettingsJustChanged)
                {
                    // Animation steps go to 0 so changed settings jump to the free view at once.
                    // They are then restored to 100 for later rotations.
                    chart3dControl1.SetAnimationSteps(0);
                    chart3dControl1.SetViewingMode(ViewingMode.Iso);
                    chart3dControl1.SetAnimationSteps(100);
                    // Each uncheck raises its handler. The view handlers send the chart to Iso
                    // again, and the slice-line handlers hide their lines if data is present and
                    // no measurement runs.
                    checkBoxFrequencyView.Checked = false;
                    checkBoxPressureView.Checked = false;
                    checkBoxSingleFrequency.Checked = false;
                    checkBoxSinglePressure.Checked = false;
                    pressureView = false;
                    frequencyView = false;
                    // The frequency slice returns to the lowest frequency, and the ValueChanged
                    // handler records that index.
                    sliderSingleFrequency.Value = sliderSingleFrequency.Minimum;
                }
                if (wbtSettings.ShowWithMultiColor)
                {
                    showWithMultiColor = true;
                }
                else
                {
                    showWithMultiColor = false;
                }
                // Redraw, values and title position are refreshed in the same order as in
                // OnChangeSelectedEar.
                Update3DGraph();
                SetValueText();
                PlaceTextAndEar();
            }
        }

        public void SendMessageToControls(object obj)
        { }

        public void ShowWarning(int subIndex,string text, int level)
        {
        }

        /// <summary>
        /// Nothing is cleared for a per-test request. The graph clears only through
        /// ClearCurrentControl.
        /// </summary>
        public void ClearControl(int testIndex, int subIndex)
        {
        }

        /// <summary>
        /// Empties the surface, hides both slice lines and the grid, disables the pressure slider,
        /// shows "-" for pressure and arms firstDataSet. Update3DGraph calls it before every
        /// reload.
        /// </summary>
        public void ClearCurrentControl(int testIndex, int subIndex)
        {
            // yData is kept but filled with NaN, so its length and the curve's reference to it
            // stay valid for the slider handlers.
            for (int i = 0; yData != null && i < yData.Length; ++i)
                yData[i] = double.NaN;
            if (surfaceLineY != null)
                surfaceLineY.Visible = false;
            if (surfaceLineX != null)
                surfaceLineX.Visible = false;

            // Each curve setter is guarded on its own so one failure does not skip the others.
            try
            {
                curve3D.Data = null;
            }
            catch { }
            try
            {
                curve3D.XData = null;
            }
            catch { }
            try
            {
                // yData is null until the first data pass, so the curve may receive null here.
                curve3D.YData = yData;
            }
            catch { }
            if (gridCurve != null && gridAdded)
            {
                chart3dControl1.RemoveCurve(gridCurve);
                gridAdded = false;
            }

            // The pressure slider stays disabled until SetupSliders, Update3DGraph or
            // UpdateSlidersAndCheckBoxes enables it for data with at least two samples.
            sliderSinglePressure.Enabled = false;
            // This uses the control width, while SetValueText and the slider handlers use the 3D
            // panel width.
            if (Width > largeWidth)
            {
                labelPressure.Text = string.Format(Properties.Resources.stringDrawAbsorbanceLinedaPa, "-");            
            }
            else
            {
                labelPressure.Text = string.Format(Properties.Resources.stringDrawAbsorbanceLinedaPaShort, "-");
            }
            // The next data set reallocates the arrays and re-runs first-time chart setup.
            firstDataSet = true;
        }

        /// <summary>
        /// Reads the ear mode from either the 3D settings or the parent panel's settings. It
        /// re-applies the side and title colors and takes the associated tests, but does not
        /// redraw.
        /// </summary>
        public void SetControlSettings(ControlSettings settings)
        {
            try
            {
                if (settings is WideBandTymp3DControlSettings)
                {
                    WideBandTymp3DControlSettings txySettings = (WideBandTymp3DControlSettings)settings;
                    showLeft = txySettings.showLeft;
                    showRight = txySettings.showRight;
                    showSelectedEar = txySettings.showSelectedEar;
                }
                else if (settings is WideBandTympanometryControlSettings)
                {
                    WideBandTympanometryControlSettings wbtSettings = (WideBandTympanometryControlSettings)settings;
                    showLeft = wbtSettings.showLeft;
                    showRight = wbtSettings.showRight;
                    showSelectedEar = wbtSettings.showSelectedEar;
                }
            }
            catch (Exception)
            {
                // On a failure the associated tests are left as they were.
                return;
            }

            // When neither flag is set, the current side is kept. When both are set, right wins.
            if (!showSelectedEar)
            {
                if (showLeft)
                    earSide = EarSide.Left;
                if (showRight)
                    earSide = EarSide.Right;
            }
            else
            {
                showSelectedEar = true;
            }
            // Only the title and icon change here. The surface follows the new side at the next
            // Update3DGraph.
            ColorChange();
            // The associated tests are taken even when the settings type matched neither branch.
            AssociatedTests = settings.AssociatedTests;
        }

        /// <summary>
        /// Always saves as the 3D settings type, which SetControlSettings reads back through its
        /// first branch.
        /// </summary>
        public ControlSettings GetControlSettings()
        {
            WideBandTymp3DControlSettings settings = new WideBandTymp3DControlSettings();
            settings.showLeft = this.showLeft;
            settings.showRight = this.showRight;
            settings.showSelectedEar = this.showSelectedEar;
            settings.AssociatedTests = AssociatedTests;
            return settings;
        }

        public void SettingsChanged()
        {
        }

        public void LoadProtocol(string selectedTestName)
        {
        }

        /// <summary>
        /// The chart is created in the constructor. The Chart setter only swaps this reference, and
        /// nothing in it re-adds curves, re-parents the chart or re-subscribes RotationDone.
        /// </summary>
        Chart3dControl chart3dControl1;
        public Chart3dControl Chart
        {
            get { return chart3dControl1; }
            set { chart3dControl1 = value; }
        }

        #endregion

        /// <summary>
        /// Outside the wizard, the menu lists the data sets of the displayed ear. It stays empty
        /// when that ear has one set or none, or when the followed test has no data.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // In wizard mode the menu built in LoadedByDisplayWizard is kept. Otherwise it is
            // rebuilt on every opening.
            if (isUsedFromDisplayWizard)
                return;
            contextMenuStrip1.Items.Clear();
            TestDataManager tdMan = TestDataManager.Instance();
            TestData testData = tdMan.GetTestData(currentTestIndex);

            if (testData != null)
            {
                // The cast assumes the followed test holds wideband tympanometry data.
                List<WideBandTympTestDataMatrix> wideBandTestDataLines = ((WideBandTympanometryTestData)testData).GetWideBandTestDataLine(earSide);

                // Data-set choices are offered only when the displayed ear has more than one.
                if (wideBandTestDataLines.Count > 1)
                {
                    int i = 1;
                    foreach (WideBandTympTestDataMatrix item in wideBandTestDataLines)
                    {
                        ToolStripMenuItem tmpItem = new ToolStripMenuItem();
                        tmpItem.Name = "DataSet";
                        tmpItem.Tag = item;
                        // Items are numbered from 1 in list order and end with the ear name, for
                        // example "2 ... Left" for the second left-ear set.
                        tmpItem.Text = i.ToString() + " " + ImpUIControls.Properties.Resources.StringDataSet + " " + earSide.ToString();
                        tmpItem.CheckOnClick = true;
                        tmpItem.Click += new System.EventHandler(this.dataSet_Click);
                        contextMenuStrip1.Items.Add(tmpItem);
                        // The check mark shows the data set currently selected on the matrix
                        // itself, so the menu always reflects the data model.
                        if (item.IsSelected())
                            tmpItem.Checked = true;
                        ++i;
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the slider panel and re-runs the layout. Resize then decides panel1's visibility
        /// from the height again.
        /// </summary>
        private void showHideItem_Click(object sender, EventArgs e)
        {
            if (showSingleLines)
            {
                panel1.Hide();
                showSingleLines = false;
            }
            else
            {
                panel1.Show();
                showSingleLines = true;
            }
            WideBandTymp3DGraphControl_Resize(null, null);
        }

        /// <summary>
        /// The menu item's check state selects rainbow or single-color. UpdateColor sends the map
        /// only if the scheme actually changes.
        /// </summary>
        private void colorSelection_Click(object sender, EventArgs e)
        {
            if (((ToolStripMenuItem)sender).Checked)
            {
                showWithMultiColor = true;
            }
            else
            {
                showWithMultiColor = false;
            }
            UpdateColor();
        }

        /// <summary>
        /// Makes the clicked data set the only selected one for the displayed ear, then redraws
        /// through the parent or directly and refreshes the values.
        /// </summary>
        private void dataSet_Click(object sender, EventArgs e)
        {
            // The data set cannot be changed while a measurement runs.
            if (LogicManager.Instance().IsRunnig())
                return;

            TestDataManager tdMan = TestDataManager.Instance();
            TestData testData = tdMan.GetTestData(currentTestIndex);
            if (testData == null)
            {
                return;
            }

            List<WideBandTympTestDataMatrix> wideBandTestDataLines = ((WideBandTympanometryTestData)testData).GetWideBandTestDataLine(earSide);
            // Exactly one data set per ear stays selected after the click.
            foreach (WideBandTympTestDataMatrix item in wideBandTestDataLines)
            {
                item.Deselect();
            }
            ((WideBandTympTestDataMatrix)((ToolStripMenuItem)sender).Tag).Select();
            // The parent redraws all its views when present. Without one, only this graph is
            // redrawn.
            if (parentControl != null)
                parentControl.UpdateDataSet();
            else
                Update3DGraph();
            SetValueText();
        }

        /// <summary>
        /// Lays out the 3D panel, slider panel, title and value labels from the control size, then
        /// refreshes the texts in short or long form.
        /// </summary>
        private void WideBandTymp3DGraphControl_Resize(object sender, EventArgs e)
        {
            int width = Width;
            int height = Height;

            // Above largeHeight (361 px) the slider panel is shown along the bottom, and its
            // tooltip copy of the values is dropped.
            if (height > largeHeight)
            {
                panel1.Show();
                showSingleLines = true;
                toolTip1.RemoveAll();
            }
            else
            {
                panel1.Hide();
                showSingleLines = false;
            }
            // Example for a 600 x 500 control: panel3d is 594 x 398 and panel1 is 594 x 96 at y
            // 401.
            if (showSingleLines)
            {
                panel3d.Size = new System.Drawing.Size(width - 6, height - panel1.Height - 6);
                panel3d.Location = new System.Drawing.Point(3, 3);

                // The slider panel is 96 px tall with a 3 px margin. Example: height 500 puts it
                // at y 401 and leaves the 3D panel 398 px tall.
                panel1.Size = new System.Drawing.Size(width - 6, 96);
                panel1.Location = new System.Drawing.Point(3, height - 99);
            }
            else
            {
                panel3d.Size = new System.Drawing.Size(width - 6, height - 6);
                panel3d.Location = new System.Drawing.Point(3, 3);
            }
            // The title position depends on the new Width, so it is recomputed before the chart is
            // placed.
            PlaceTextAndEar();

            // The chart keeps a 5:4 aspect ratio, centred in the panel. Example: a 608 x 398 panel
            // gives 1.25 * 398 = 497 < 608, so the chart is 497 x 397 at offset (55, 0).
            int chartWidth = (panel3d.Width < panel3d.Height * 1.25 ? panel3d.Width :
                (int)(panel3d.Height * 1.25));
            chart3dControl1.Size = new System.Drawing.Size(chartWidth, (int)(chartWidth / 1.25));
            chart3dControl1.Location = new System.Drawing.Point((panel3d.Width - chartWidth) / 2, (panel3d.Height - (int)(chartWidth / 1.25)) / 2);

            // Values sit in the right third of the panel, the frequency controls on the left and
            // the pressure controls in the middle third.
            labelEquivalentEarVol.Location = new System.Drawing.Point(2 * width / 3, 5);
            labelResonanceFrequency.Location = new System.Drawing.Point(2 * width / 3, 24);
            labelPeakPressure.Location = new System.Drawing.Point(2 * width / 3, 43);
            labelCompliance.Location = new System.Drawing.Point(2 * width / 3, 62);

            // Example at width 600: the frequency controls are at x 9, the pressure controls at x
            // 200 and the value labels at x 400, each column in 19 px rows from y 5.
            checkBoxSingleFrequency.Location = new System.Drawing.Point(9, 5);
            checkBoxPressureView.Location = new System.Drawing.Point(9, 24);
            labelFrequency.Location = new System.Drawing.Point(9, 43);
            sliderSingleFrequency.Location = new System.Drawing.Point(9, 62);
            
            checkBoxSinglePressure.Location = new System.Drawing.Point(width / 3, 5);
            checkBoxFrequencyView.Location = new System.Drawing.Point(width / 3, 24);
            labelPressure.Location = new System.Drawing.Point(width / 3, 43);
            sliderSinglePressure.Location = new System.Drawing.Point(width / 3, 62);

            // Runs after the 3D panel is resized, because SetValueText picks the short or long
            // texts from panel3d.Width.
            SetValueText();

            if (width > largeWidth)
            {
                checkBoxPressureView.Text = ImpUIControls.Properties.Resources.stringTympView;
                checkBoxSinglePressure.Text = ImpUIControls.Properties.Resources.stringDrawAbsorbanceLine;
                checkBoxSingleFrequency.Text = ImpUIControls.Properties.Resources.stringDrawPressureLine;
                checkBoxFrequencyView.Text = ImpUIControls.Properties.Resources.stringAbsorbanceView;

                // Pressure is shown only when yData is the array handed to the curve and no
                // measurement runs. Otherwise the slider index could point at stale or NaN rows.
                if (!LogicManager.Instance().IsRunnig() && yData != null && yData == curve3D.YData)
                {
                    labelPressure.Text = string.Format(Properties.Resources.stringDrawAbsorbanceLinedaPa, (int)yData[sliderSinglePressure.Value]);
                }
                else
                {
                    labelPressure.Text = string.Format(Properties.Resources.stringDrawAbsorbanceLinedaPa, "-");
                }

                // The frequency label has no same-array check, because xData is assigned to the
                // curve whenever it is rebuilt.
                if (!LogicManager.Instance().IsRunnig() && xData != null && xData.Length > 0)
                {
                    labelFrequency.Text = string.Format(Properties.Resources.stringDrawPressureLineHz, (int)xData[sliderSingleFrequency.Value]);
                }
                else
                {
                    labelFrequency.Text = string.Format(Properties.Resources.stringDrawPressureLineHz, "-");
                }

                // In the large layout, slider width is capped at largeWidth / 3.8 = 149 px.
                // Smaller layouts scale with width / 3.8.
                sliderSingleFrequency.Width = (int)(largeWidth / 3.8);
                sliderSinglePressure.Width = (int)(largeWidth / 3.8);
            }
            else
            {
                checkBoxPressureView.Text = ImpUIControls.Properties.Resources.stringTympView;
                checkBoxSinglePressure.Text = ImpUIControls.Properties.Resources.stringDrawAbsorbanceLineShort;
                checkBoxSingleFrequency.Text = ImpUIControls.Properties.Resources.stringDrawPressureLineShort;
                checkBoxFrequencyView.Text = ImpUIControls.Properties.Resources.stringAbsorbanceViewShort;
                if (!LogicManager.Instance().IsRunnig() && yData != null && yData == curve3D.YData)
                {
                    labelPressure.Text = string.Format(Properties.Resources.stringDrawAbsorbanceLinedaPaShort, (int)yData[sliderSinglePressure.Value]);
                }
                else
                {
                    labelPressure.Text = string.Format(Properties.Resources.stringDrawAbsorbanceLinedaPaShort, "-");
                }
                if (!LogicManager.Instance().IsRunnig() && xData != null && xData.Length > 0)
                {
                    labelFrequency.Text = string.Format(Properties.Resources.stringDrawPressureLineHzShort, (int)xData[sliderSingleFrequency.Value]);
                }
                else
                {
                    labelFrequency.Text = string.Format(Properties.Resources.stringDrawPressureLineHzShort, "-");
                }

                // Example: width 450 gives sliders 118 px wide, the same formula that yields 149
                // px at largeWidth.
                sliderSingleFrequency.Width = (int)(width / 3.8);
                sliderSinglePressure.Width = (int)(width / 3.8);
            }
        }

        /// <summary>
        /// Centres the title and ear icon as a pair. The icon sits left of the title for the left
        /// ear and right of it for the right ear.
        /// </summary>
        private void PlaceTextAndEar()
        {
            // The title and ear icon are centred as a pair, with the left-ear icon before the
            // title and the right-ear icon after it. Example: width 600, label 80 and icon 24 give
            // 248, so a left ear puts the icon at 248 and the label at 272.
            int pairLeft = (Width - labelTestName1.Width - panelEar1.Width) / 2;
            switch (earSide)
            {
                case EarSide.Left:
                    panelEar1.Left = pairLeft;
                    labelTestName1.Left = pairLeft + panelEar1.Width;
                    break;
                case EarSide.Right:
                    panelEar1.Left = pairLeft + labelTestName1.Width;
                    labelTestName1.Left = pairLeft;
                    break;
                case EarSide.Both:
                    // With Both, only the title is centred. The icon goes after it but is hidden
                    // by ColorChange.
                    labelTestName1.Left = (Width - labelTestName1.Width) / 2;
                    panelEar1.Left = labelTestName1.Left + labelTestName1.Width;
                    break;
            }
        }

        /// <summary>
        /// The slider Click handlers do nothing. Slider changes are handled in the ValueChanged
        /// handlers.
        /// </summary>
        private void sliderSinglePressure_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows or hides the pressure slice line and places it at the slider's pressure. Nothing
        /// happens during a measurement or before data exists.
        /// </summary>
        private void checkBoxSinglePressure_CheckedChanged(object sender, EventArgs e)
        {
            if (LogicManager.Instance().IsRunnig() || yData == null || xData == null || xData.Length == 0 || yData.Length == 0)
            {
                return;
            }
            // In a preset view, a user toggle becomes the value RotationDone restores. Toggles
            // made by the view handlers are excluded by handlingCheckChanged.
            if (currentViewingMode != ViewingMode.Iso && !handlingCheckChanged)
            {
                previouslySinglePressure = checkBoxSinglePressure.Checked;
            }
            if (curve3D.Data != null)
            {
                surfaceLineY.Visible = checkBoxSinglePressure.Checked;
                // The line is repositioned here as well as in the slider handler, because the
                // slider handler only moves it while the box is checked.
                surfaceLineY.SliceValue = yData[sliderSinglePressure.Value];
            }
        }

        /// <summary>
        /// Moves the frequency slice line if shown, writes the frequency label, and remembers the
        /// slider index. The label reads "-" during a measurement or before the surface has data.
        /// </summary>
        private void sliderSingleFrequency_ValueChanged(object sender, EventArgs e)
        {
            if (labelFrequency.InvokeRequired)
            {
                try
                {
                    BeginInvoke((System.Windows.Forms.MethodInvoker)delegate() { sliderSingleFrequency_ValueChanged(sender, e); });
                }
                catch
                { }
            }
            else
            {
                string text;
                if (LogicManager.Instance().IsRunnig() || xData == null || curve3D.Data == null)
                {
                    text = "-";
                }
                else
                {

                    // While the box is unchecked, the line is not moved.
                    // checkBoxSingleFrequency_CheckedChanged places it when the box is checked
                    // again.
                    if (checkBoxSingleFrequency.Checked)
                    {
                        surfaceLineX.SliceValue = xData[sliderSingleFrequency.Value];
                    }
                    // The label guard covers a slider value beyond xData, such as the placeholder
                    // range of 0 to 100 before the real ranges are set.
                    if (xData.Length > sliderSingleFrequency.Value)
                    {
                        text = ((int)xData[sliderSingleFrequency.Value]).ToString();
                    }
                    else
                    {
                        text = "-";
                    }
                }
                if (panel3d.Width > largeWidth)
                {
                    labelFrequency.Text = string.Format(Properties.Resources.stringDrawPressureLineHz, text);
                }
                else
                {
                    labelFrequency.Text = string.Format(Properties.Resources.stringDrawPressureLineHzShort, text);
                }
                labelFrequency.Update();
                // The index is remembered even while a test runs, so SetupSliders and
                // UpdateSlidersAndCheckBoxes return the slider to it later if it is still in
                // range.
                currentFrequencyIdx = sliderSingleFrequency.Value;
            }
        }

        /// <summary>
        /// Shows or hides the frequency slice line and places it at the slider's frequency, under
        /// the same running and no-data guards as the pressure line.
        /// </summary>
        private void checkBoxSingleFrequency_CheckedChanged(object sender, EventArgs e)
        {
            if (LogicManager.Instance().IsRunnig() || xData == null || xData.Length == 0)
            {
                return;
            }
            // Same rule as for the pressure line: only user toggles made during a preset view
            // update the value restored afterwards.
            if (currentViewingMode != ViewingMode.Iso && !handlingCheckChanged)
            {
                previouslySingleFrequency = checkBoxSingleFrequency.Checked;
            }
            if (curve3D.Data != null)
            {

                surfaceLineX.Visible = checkBoxSingleFrequency.Checked;
                surfaceLineX.SliceValue = xData[sliderSingleFrequency.Value];
            }
        }

        /// <summary>
        /// The label and remembered index are updated only on the UI thread. Calls from other
        /// threads are queued with BeginInvoke.
        /// </summary>
        private void sliderSinglePressure_ValueChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke((System.Windows.Forms.MethodInvoker)delegate() { sliderSinglePressure_ValueChanged(sender, e); });
                return;
            }
            // A reference comparison. The slice is moved only when this yData is the array the
            // curve is drawing, so the index always matches the displayed rows.
            if (LogicManager.Instance().IsRunnig() || yData == null || yData != curve3D.YData)
                return;
            if (checkBoxSinglePressure.Checked)
            {
                surfaceLineY.SliceValue = yData[sliderSinglePressure.Value];
            }
            if (labelPressure.Visible)
            {
                if (panel3d.Width > largeWidth)
                {
                    labelPressure.Text = string.Format(Properties.Resources.stringDrawAbsorbanceLinedaPa, (int)yData[sliderSinglePressure.Value]);
                }
                else
                {
                    labelPressure.Text = string.Format(Properties.Resources.stringDrawAbsorbanceLinedaPaShort, (int)yData[sliderSinglePressure.Value]);
                }
                labelPressure.Update();
                // The index is remembered only while the label is shown, which requires panel1,
                // its parent, to be visible.
                currentPressureIdx = sliderSinglePressure.Value;
            }
        }

        private void sliderSingleFrequency_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Checking the box turns to the bottom view with the pressure slice line forced on and the
        /// grid removed. Unchecking it returns to the free view.
        /// </summary>
        private void checkBoxFrequencyView_CheckedChanged(object sender, EventArgs e)
        {
            if (handlingCheckChanged)
                return;
            // Setting the other view checkbox below raises its CheckedChanged. This flag makes
            // that handler return at once. It also keeps the slice-line handlers from recording
            // the forced checks as the user's choice.
            handlingCheckChanged = true;
            // Both view boxes stay disabled until RotationDone, so no new view can be requested
            // while an animation runs.
            checkBoxFrequencyView.Enabled = false;
            checkBoxPressureView.Enabled = false;

            if (checkBoxFrequencyView.Checked)
            {
                pressureView = false;
                frequencyView = true;
                if (gridAdded)
                {
                    chart3dControl1.RemoveCurve(gridCurve);
                    gridAdded = false;
                }
                // The absorbance view needs the pressure slice line, so it is forced on. The
                // user's setting is kept for RotationDone to restore when the view is left.
                previouslySinglePressure = checkBoxSinglePressure.Checked;
                checkBoxSinglePressure.Checked = true;
                checkBoxPressureView.Checked = false;
                // From the free view a single rotation reaches the bottom view. RotationDone then
                // re-enables the boxes and restores the frequency line.
                if (currentViewingMode == ViewingMode.Iso)
                {

                    previouslySingleFrequency = checkBoxSingleFrequency.Checked;
                    currentViewingMode = ViewingMode.Bottom;
                    checkBoxSingleFrequency.Checked = previouslySingleFrequency;
                    chart3dControl1.SetViewingMode(ViewingMode.Bottom);
                }
            else
                {
                    // Going straight from one preset view to another is done in two rotations.
                    // This one goes back to Iso, and RotationDone then starts nextViewingMode.
                    handlingLargeRotation = true;
                    nextViewingMode = ViewingMode.Bottom;
                    chart3dControl1.SetViewingMode(ViewingMode.Iso);
                }
            }
            else
            {
                // The uncheck path also runs when the other view handler clears this box. It
                // returns early there because of the guard, which is why the peer handler resets
                // this view's flag itself.
                currentViewingMode = ViewingMode.Iso;
                frequencyView = false;
                chart3dControl1.SetViewingMode(ViewingMode.Iso);
            }
            handlingCheckChanged = false;
        }

        /// <summary>
        /// The mirror of the absorbance-view handler: checking turns to the top view with the
        /// frequency slice line forced on and the grid removed.
        /// </summary>
        private void checkBoxPressureView_CheckedChanged(object sender, EventArgs e)
        {
            if (handlingCheckChanged)
                return;
            handlingCheckChanged = true;
            checkBoxFrequencyView.Enabled = false;
            checkBoxPressureView.Enabled = false;
            if (checkBoxPressureView.Checked)
            {

                pressureView = true;
                frequencyView = false;
                if (gridAdded)
                {

                    chart3dControl1.RemoveCurve(gridCurve);
                    gridAdded = false;
                }
                // The tymp view needs the frequency slice line, so it is forced on. The previous
                // setting is saved for RotationDone to restore.
                previouslySingleFrequency = checkBoxSingleFrequency.Checked;
                checkBoxSingleFrequency.Checked = true;
                checkBoxFrequencyView.Checked = false;
                // From the free view a single rotation reaches the top view. From the bottom view,
                // two rotations pass through Iso.
                if (currentViewingMode == ViewingMode.Iso)
                {
                    previouslySinglePressure = checkBoxSinglePressure.Checked;
                    currentViewingMode = ViewingMode.Top;
                    chart3dControl1.SetViewingMode(ViewingMode.Top);
                    checkBoxSinglePressure.Checked = previouslySinglePressure;
                }
                else
                {
                    handlingLargeRotation = true;
                    nextViewingMode = ViewingMode.Top;
                    chart3dControl1.SetViewingMode(ViewingMode.Iso);
                }
            }
            else
            {
                currentViewingMode = ViewingMode.Iso;
                pressureView = false;
                chart3dControl1.SetViewingMode(ViewingMode.Iso);

            }
            handlingCheckChanged = false;
        }

        /// <summary>
        /// Reloads the surface from the selected data set of the displayed ear: clears everything,
        /// rebuilds the arrays and grid rows, sets the slider ranges when no measurement runs, and
        /// copies the metrics.
        /// </summary>
        public void Update3DGraph()
        {
            TestData testData = TestDataManager.Instance().GetTestData(currentTestIndex);
            if (testData == null)
            {
                return;
            }
            UpdateColor();
            // testType is set to WideBandTympanometry in the constructor, so this check passes
            // unless that field is changed.
            if (testType == TestType.WideBandTympanometry)
            {
                WideBandTympanometryTestData td = (WideBandTympanometryTestData)testData;
                // Every redraw starts from cleared arrays. ClearCurrentControl sets firstDataSet,
                // so the arrays are reallocated below and no samples of a previous ear or data set
                // remain.
                ClearCurrentControl(currentTestIndex, 0);
                if (td == null || td.Results.Count == 0)
                    return;
                double startp = ((WideBandTympanometrySettings)td.GetTestSettings()).StartPressure;
                double stopp = ((WideBandTympanometrySettings)td.GetTestSettings()).StopPressure;
                bool anyLine = false;
                // Results[0] is only a placeholder. anyLine decides whether a qualifying matrix
                // was found.
                WideBandTympTestDataMatrix tdl = td.Results[0];
                // With EarSide.Both, any selected matrix qualifies, and the last one in Results
                // wins. Without a qualifying matrix the graph stays cleared.
                foreach (WideBandTympTestDataMatrix item in td.Results)
                {
                    if (item.IsSelected())
                        if (item.EarSide == earSide || earSide == EarSide.Both)
                        {
                            tdl = item;
                            anyLine = true;
                            measurementExists = true;
                        }
                }
                if (!anyLine)
                    return;
                // ClearCurrentControl above set firstDataSet, so this condition always holds here
                // and the arrays are reallocated on every call.
                if (earSide == tdl.EarSide || firstDataSet)
                {
                    lock (tdl)
                    {
                        if (firstDataSet)
                        {
                            xData = new double[tdl.Frequencies.Count];
                            yData = new double[numberOfPressures];
                            zData = new double[xData.Length, numberOfPressures];
                            for (int kk = 0; kk < tdl.Frequencies.Count; kk++)
                            {
                                xData[kk] = tdl.Frequencies[kk];
                            }
                            for (int i = 0; i < yData.Length; ++i)
                                yData[i] = double.NaN;
                        }

                        if (tdl.Pressures.Count < 2 && gridAdded && gridCurve != null)
                        {
                            chart3dControl1.RemoveCurve(gridCurve);
                            gridAdded = false;
                        }

                        // With fewer than two pressures, only the metrics below are taken, and no
                        // surface is drawn.
                        if (tdl.Pressures.Count >= 2)
                        {
                            double first = tdl.Pressures[0];
                            double last = tdl.Pressures[tdl.Pressures.Count - 1];
                            int length = tdl.Pressures.Count;

                            double max = double.MinValue;
                            double min = double.MaxValue;
                            // The same ascending reordering as in OnDataReady. Example: a sweep
                            // from 200 down to -400 is stored from -400 up to 200.
                            bool increasing = tdl.Pressures[0] - tdl.Pressures[length - 1] > 0 ? false : true;
                            for (int kk = 0; kk < length; kk++)
                            {
                                if (increasing)
                                {
                                    yData[kk] = tdl.Pressures[kk];
                                }
                                else
                                {
                                    yData[kk] = tdl.Pressures[length - kk - 1];
                                }
                                if (tdl.Pressures[kk] > max)
                                {
                                    max = tdl.Pressures[kk];
                                }
                                if (tdl.Pressures[kk] < min)
                                {
                                    min = tdl.Pressures[kk];
                                }
                            }

                            for (int i = length; i < yData.Length; ++i)
                                yData[i] = double.NaN;

                            if (first < last)
                            {
                                for (int kk = 0; kk < tdl.Frequencies.Count; kk++)
                                {
                                    for (int yy = 0; yy < tdl.Pressures.Count; yy++)
                                    {
                                        zData[kk, yy] = tdl.Absorbance(yy, kk);
                                    }
                                }
                            }
                            else
                            {


                                // Same column mirroring as the yData reversal, here bounded by
                                // Pressures.Count. Example: with 25 samples, sample 0 lands in
                                // column 24.
                                for (int kk = 0; kk < tdl.Frequencies.Count; kk++)
                                {
                                    for (int yy = 0; yy < tdl.Pressures.Count; yy++)
                                    {
                                        zData[kk, tdl.Pressures.Count - 1 - yy] = tdl.Absorbance(yy, kk);
                                    }
                                }
                            }
                            // Suspended until both the grid setup and the slider setup below are
                            // done.
                            chart3dControl1.SuspendLayout();
                            chart3dControl1.SuspendUpdate();
                            curve3D.XData = xData;
                            curve3D.YData = yData;
                            curve3D.Data = zData;

                            double waitForPressure = 25;
                            // Same row sampling as in OnDataReady, but sized only from the span,
                            // on the assumption that the finished sweep ends at its farthest
                            // point. Example: 200 to -400 daPa gives 26 slots, and slot 25 holds
                            // the last sample.
                            yIndexes = new int[(int)(Math.Abs(last - first) / waitForPressure + 2)];
                            yIndexes[0] = 0;
                            yIndexes[(int)(Math.Abs(last - first) / waitForPressure + 1)] = tdl.Pressures.Count - 1;
                            int k = 1;
                            int kkk = 1;
                            while (k < tdl.Pressures.Count)
                            {
                                if (kkk * waitForPressure < Math.Abs(first - tdl.Pressures[k]))
                                {
                                    yIndexes[kkk] = k;
                                    ++kkk;
                                }
                                ++k;
                            }


                            try
                            {
                                if (firstDataSet)
                                {
                                    lock (this)
                                    {
                                        firstDataSet = false;
                                        chart3dControl1.XAxis.Logarithmic = true;
                                        if (!curvesAdded)
                                        {
                                            chart3dControl1.AddCurve(surfaceLineX);
                                            chart3dControl1.AddCurve(surfaceLineY);
                                            chart3dControl1.AddCurve(curve3D);
                                            curvesAdded = true;
                                        }

                                        surfaceLineX.Visible = checkBoxSingleFrequency.Checked;
                                        surfaceLineY.Visible = checkBoxSinglePressure.Checked;

                                        int maximum = 50;
                                        int[] indexes = new int[maximum];
                                        for (k = 0; k < maximum - 1; ++k)
                                        {
                                            // Same 50-column spread as in OnDataReady. Example:
                                            // 107 frequencies put column 1 at index 2 and column
                                            // 49 at index 106.
                                            indexes[k] = Convert.ToInt32((tdl.Frequencies.Count / (double)maximum) * k);
                                        }
                                        indexes[maximum - 1] = tdl.Frequencies.Count - 1;
                                        gridCurve.XIndexes = indexes;
                                        if (!gridAdded && gridCurve != null)
                                        {
                                            if (length > 2)
                                            {
                                                // In a preset view the grid stays off. RotationDone
                                                // adds it when the free view returns.
                                                if (!frequencyView && !pressureView)
                                                {
                                                    chart3dControl1.AddCurve(gridCurve);
                                                    gridAdded = true;
                                                }
                                                gridCurve.YIndexes = yIndexes;
                                                gridCurve.Visible = true;
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ee)
                            {
                                ZenveNo.UI.MessageBox.Show(ee.Message);
                            }
                            // Inline form of SetupSliders, without its thread check. It runs only
                            // when no measurement is in progress, so slider ranges never follow
                            // partial data.
                            if (!LogicManager.Instance().IsRunnig())
                            {
                                if (tdl.Pressures.Count > 1)
                                {
                                    sliderSinglePressure.Enabled = true;
                                    sliderSinglePressure.Maximum = tdl.Pressures.Count - 1;
                                    sliderSinglePressure.Minimum = 0;

                                    if (currentPressureIdx < sliderSinglePressure.Minimum || currentPressureIdx > sliderSinglePressure.Maximum)
                                    {
                                        currentPressureIdx = GetZeroPressureIndex();
                                    }

                                    if (currentPressureIdx == sliderSinglePressure.Value)
                                    {
                                        sliderSinglePressure.Value = currentPressureIdx;
                                        sliderSinglePressure_ValueChanged(null, null);
                                    }
                                    else
                                    {
                                        sliderSinglePressure.Value = currentPressureIdx;
                                    }
                                }


                                // With a single frequency, the frequency slider range is 0 to 0.
                                sliderSingleFrequency.Maximum = tdl.Frequencies.Count - 1;
                                sliderSingleFrequency.Minimum = 0;

                                if (currentFrequencyIdx < sliderSingleFrequency.Minimum || currentFrequencyIdx > sliderSingleFrequency.Maximum)
                                {
                                    currentFrequencyIdx = sliderSingleFrequency.Minimum;
                                }

                                if (currentFrequencyIdx == sliderSingleFrequency.Value)
                                {
                                    sliderSingleFrequency.Value = currentFrequencyIdx;
                                    sliderSingleFrequency_ValueChanged(null, null);
                                }
                                else
                                {
                                    sliderSingleFrequency.Value = currentFrequencyIdx;
                                }
                            }

                            chart3dControl1.ResumeUpdate();
                            chart3dControl1.ResumeLayout();
                        }

                        // Metrics are copied even when no surface could be drawn, so the labels
                        // still show them.
                        earVolume = tdl.EarVolume;
                        prematureStopped = tdl.PrematureStopped;
                        peakPressure = tdl.PeakPressure;
                        resonenceFrequency = tdl.ResonanceFrequency;
                        compliance226Hz = tdl.WbtValues226Hz.Compliance;
                        compliance1000Hz = tdl.WbtValues1000Hz.Compliance;
                        measurementExists = true;
                    }
                }
            }
        }

        /// <summary>
        /// Used by the parent panel. It syncs the associated tests, re-applies the current ear
        /// (which redraws), then runs the normal start handling.
        /// </summary>
        internal void OnStartTest(int testIndex, int subIndex, List<int> AssociatedTests)
        {
            // The associated tests are set before the start is handled, because OnStartTest
            // ignores tests outside that list.
            this.AssociatedTests = AssociatedTests;
            OnChangeSelectedEar(earSide);
            OnStartTest(testIndex, subIndex);
        }

        /// <summary>
        /// Polls the chart on each tick rather than reacting to rotation events, so manual spins
        /// and zooms are captured as well.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {

            // Every 500 ms while active, the current view, spin and flip angles and zoom are
            // copied into the settings object taken in SetTestIndex.
            chart3dControl1.GetViewingMode(out viewMode, out spinAngle, out flipAngle, out zoomValue);
            // Only the fields of the held settings object change. Nothing here saves or applies
            // them.
            wbtSettings.ViewingMode = viewMode;
            wbtSettings.SpinAngle = spinAngle;
            wbtSettings.FlipAngle = flipAngle;
            wbtSettings.ZoomValue = zoomValue;
        }

        #region ISessionObserver Members

        /// <summary>
        /// No work when a pressure measurement is ready.
        /// </summary>
        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
        }

        #endregion

        /// <summary>
        /// On first load the ear is applied through OnChangeSelectedEar, which also draws any data
        /// already present for the followed test.
        /// </summary>
        private void WideBandTymp3DGraphControl_Load(object sender, EventArgs e)
        {
            // When not following the selected ear and not set to left, the panel shows the right
            // ear.
            if (showSelectedEar)
                OnChangeSelectedEar(LogicManager.Instance().Earside);
            else if (showLeft)
            {
                this.OnChangeSelectedEar(EarSide.Left);
            }
            else
            {
                this.OnChangeSelectedEar(EarSide.Right);
            }
        }

        /// <summary>
        /// Empty. The chart's view is reset in SetTestIndex when settings have just changed.
        /// </summary>
        internal void SetDefaultView()
        {

        }

        /// <summary>
        /// Disposes the designer container, which owns timer1 and contextMenuStrip1, and then the
        /// base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Stops and detaches the timer, empties the menu, takes every curve off the chart,
        /// unsubscribes and disposes the chart, and drops the data arrays.
        /// </summary>
        private void DisposeAll()
        {
            if (timer1 != null)
            {
                timer1.Stop();
                timer1.Tick -= new System.EventHandler(timer1_Tick);
                timer1.Dispose();
            }
            if (contextMenuStrip1 != null)
            {
                contextMenuStrip1.Items.Clear();
            }
            // Curves are taken off the chart before it is disposed, and the rotation handler is
            // detached, so the chart keeps no references to this control.
            if (surfaceLineX != null)
            {
                if (chart3dControl1 != null)
                {
                    chart3dControl1.RemoveCurve(surfaceLineX);
                }
                surfaceLineX = null;
            }
            if (surfaceLineY != null)
            {
                if (chart3dControl1 != null)
                {
                    chart3dControl1.RemoveCurve(surfaceLineY);
                }
                surfaceLineY = null;
            }
            if (gridCurve != null)
            {
                if (chart3dControl1 != null)
                {
                    chart3dControl1.RemoveCurve(gridCurve);
                }
                gridCurve = null;
            }
            if (curve3D != null)
            {
                if (chart3dControl1 != null)
                {
                    chart3dControl1.RemoveCurve(curve3D);
                    // Cleared so that a later first data pass would add the curves again.
                    curvesAdded = false;
                }
                curve3D = null;
            }
            if (chart3dControl1 != null)
            {
                chart3dControl1.RotationDone -= new RotationDone(chart3dControl1_RotationDone);
                chart3dControl1.Dispose();
                chart3dControl1 = null;
            }
            // The arrays are only dropped as references. Nothing else releases them.
            if (multiColors != null)
            {
                multiColors = null;
            }
            if (xData != null)
            {
                xData = null;
            }
            if (yData != null)
            {
                yData = null;
            }
            if (zData != null)
            {
                zData = null;
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Creates the child controls. Sizes, locations and texts come from the resource file
        /// through ApplyResources, and the constructor and Resize override several colors and
        /// positions set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WideBandTymp3DGraphControl));
            this.panel1 = new ZenveNo.UI.Panel();
            this.labelCompliance = new ZenveNo.UI.Label();
            this.labelPeakPressure = new ZenveNo.UI.Label();
            this.checkBoxSingleFrequency = new ZenveNo.UI.CheckBox();
            this.checkBoxPressureView = new ZenveNo.UI.CheckBox();
            this.labelPressure = new ZenveNo.UI.Label();
            this.checkBoxSinglePressure = new ZenveNo.UI.CheckBox();
            this.checkBoxFrequencyView = new ZenveNo.UI.CheckBox();
            this.sliderSingleFrequency = new ZenveNo.UI.Slider();
            this.sliderSinglePressure = new ZenveNo.UI.Slider();
            this.labelFrequency = new ZenveNo.UI.Label();
            this.labelResonanceFrequency = new ZenveNo.UI.Label();
            this.labelEquivalentEarVol = new ZenveNo.UI.Label();
            this.panel3d = new ZenveNo.UI.Panel();
            this.leftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panelEar1 = new ZenveNo.UI.Panel();
            this.labelTestName1 = new ZenveNo.UI.Label();
            this.toolTip1 = new ZenveNo.UI.ToolTip();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(0, 89, 157);
            this.panel1.Controls.Add(this.labelCompliance);
            this.panel1.Controls.Add(this.labelPeakPressure);
            this.panel1.Controls.Add(this.checkBoxSingleFrequency);
            this.panel1.Controls.Add(this.checkBoxPressureView);
            this.panel1.Controls.Add(this.labelPressure);
            this.panel1.Controls.Add(this.checkBoxSinglePressure);
            this.panel1.Controls.Add(this.checkBoxFrequencyView);
            this.panel1.Controls.Add(this.sliderSingleFrequency);
            this.panel1.Controls.Add(this.sliderSinglePressure);
            this.panel1.Controls.Add(this.labelFrequency);
            this.panel1.Controls.Add(this.labelResonanceFrequency);
            this.panel1.Controls.Add(this.labelEquivalentEarVol);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // labelCompliance
            // 
            resources.ApplyResources(this.labelCompliance, "labelCompliance");
            this.labelCompliance.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelCompliance.BorderWidth = 1F;
            this.labelCompliance.Name = "labelCompliance";
            this.labelCompliance.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelPeakPressure
            // 
            resources.ApplyResources(this.labelPeakPressure, "labelPeakPressure");
            this.labelPeakPressure.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelPeakPressure.BorderWidth = 1F;
            this.labelPeakPressure.Name = "labelPeakPressure";
            this.labelPeakPressure.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkBoxSingleFrequency
            // 
            resources.ApplyResources(this.checkBoxSingleFrequency, "checkBoxSingleFrequency");
            this.checkBoxSingleFrequency.ForeColor = System.Drawing.Color.White;
            this.checkBoxSingleFrequency.Name = "checkBoxSingleFrequency";
            this.checkBoxSingleFrequency.UseVisualStyleBackColor = true;
            this.checkBoxSingleFrequency.CheckedChanged += new System.EventHandler(this.checkBoxSingleFrequency_CheckedChanged);
            // 
            // checkBoxPressureView
            // 
            resources.ApplyResources(this.checkBoxPressureView, "checkBoxPressureView");
            this.checkBoxPressureView.ForeColor = System.Drawing.Color.White;
            this.checkBoxPressureView.Name = "checkBoxPressureView";
            this.checkBoxPressureView.UseVisualStyleBackColor = true;
            this.checkBoxPressureView.CheckedChanged += new System.EventHandler(this.checkBoxPressureView_CheckedChanged);
            // 
            // labelPressure
            // 
            resources.ApplyResources(this.labelPressure, "labelPressure");
            this.labelPressure.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelPressure.BorderWidth = 1F;
            this.labelPressure.Name = "labelPressure";
            this.labelPressure.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkBoxSinglePressure
            // 
            resources.ApplyResources(this.checkBoxSinglePressure, "checkBoxSinglePressure");
            this.checkBoxSinglePressure.ForeColor = System.Drawing.Color.White;
            this.checkBoxSinglePressure.Name = "checkBoxSinglePressure";
            this.checkBoxSinglePressure.UseVisualStyleBackColor = true;
            this.checkBoxSinglePressure.CheckedChanged += new System.EventHandler(this.checkBoxSinglePressure_CheckedChanged);
            // 
            // checkBoxFrequencyView
            // 
            resources.ApplyResources(this.checkBoxFrequencyView, "checkBoxFrequencyView");
            this.checkBoxFrequencyView.ForeColor = System.Drawing.Color.White;
            this.checkBoxFrequencyView.Name = "checkBoxFrequencyView";
            this.checkBoxFrequencyView.UseVisualStyleBackColor = true;
            this.checkBoxFrequencyView.CheckedChanged += new System.EventHandler(this.checkBoxFrequencyView_CheckedChanged);
            // 
            // sliderSingleFrequency
            // 
            resources.ApplyResources(this.sliderSingleFrequency, "sliderSingleFrequency");
            this.sliderSingleFrequency.BackColor = System.Drawing.Color.White;
            this.sliderSingleFrequency.ForeColor = System.Drawing.Color.White;
            this.sliderSingleFrequency.Name = "sliderSingleFrequency";
            this.sliderSingleFrequency.TabStop = true;
            this.sliderSingleFrequency.ValueChanged += new System.EventHandler(this.sliderSingleFrequency_ValueChanged);
            this.sliderSingleFrequency.Click += new System.EventHandler(this.sliderSingleFrequency_Click);
            // 
            // sliderSinglePressure
            // 
            resources.ApplyResources(this.sliderSinglePressure, "sliderSinglePressure");
            this.sliderSinglePressure.BackColor = System.Drawing.Color.White;
            this.sliderSinglePressure.ForeColor = System.Drawing.Color.White;
            this.sliderSinglePressure.LargeChange = 2;
            this.sliderSinglePressure.Name = "sliderSinglePressure";
            this.sliderSinglePressure.PaintType = ZenveNo.UI.Slider.PaintTypes.Custom;
            this.sliderSinglePressure.TabStop = true;
            this.sliderSinglePressure.ValueChanged += new System.EventHandler(this.sliderSinglePressure_ValueChanged);
            // 
            // labelFrequency
            // 
            resources.ApplyResources(this.labelFrequency, "labelFrequency");
            this.labelFrequency.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelFrequency.BorderWidth = 1F;
            this.labelFrequency.Name = "labelFrequency";
            this.labelFrequency.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelResonanceFrequency
            // 
            resources.ApplyResources(this.labelResonanceFrequency, "labelResonanceFrequency");
            this.labelResonanceFrequency.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelResonanceFrequency.BorderWidth = 1F;
            this.labelResonanceFrequency.Name = "labelResonanceFrequency";
            this.labelResonanceFrequency.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelEquivalentEarVol
            // 
            resources.ApplyResources(this.labelEquivalentEarVol, "labelEquivalentEarVol");
            this.labelEquivalentEarVol.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelEquivalentEarVol.BorderWidth = 1F;
            this.labelEquivalentEarVol.Name = "labelEquivalentEarVol";
            this.labelEquivalentEarVol.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel3d
            // 
            this.panel3d.BackColor = System.Drawing.Color.FromArgb(174, 27, 27);
            resources.ApplyResources(this.panel3d, "panel3d");
            this.panel3d.Name = "panel3d";
            // 
            // leftToolStripMenuItem
            // 
            this.leftToolStripMenuItem.Name = "leftToolStripMenuItem";
            resources.ApplyResources(this.leftToolStripMenuItem, "leftToolStripMenuItem");
            this.leftToolStripMenuItem.Click += new System.EventHandler(this.leftToolStripMenuItem_Click);
            // 
            // rightToolStripMenuItem
            // 
            this.rightToolStripMenuItem.Name = "rightToolStripMenuItem";
            resources.ApplyResources(this.rightToolStripMenuItem, "rightToolStripMenuItem");
            this.rightToolStripMenuItem.Click += new System.EventHandler(this.rightToolStripMenuItem_Click);
            // 
            // showSelectedToolStripMenuItem
            // 
            this.showSelectedToolStripMenuItem.Name = "showSelectedToolStripMenuItem";
            resources.ApplyResources(this.showSelectedToolStripMenuItem, "showSelectedToolStripMenuItem");
            this.showSelectedToolStripMenuItem.Click += new System.EventHandler(this.showSelectedToolStripMenuItem_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // panelEar1
            // 
            resources.ApplyResources(this.panelEar1, "panelEar1");
            this.panelEar1.Name = "panelEar1";
            // 
            // labelTestName1
            // 
            resources.ApplyResources(this.labelTestName1, "labelTestName1");
            this.labelTestName1.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelTestName1.BorderWidth = 1F;
            this.labelTestName1.Name = "labelTestName1";
            this.labelTestName1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.Transparent;
            this.toolTip1.OwnerDraw = true;
            // 
            // WideBandTymp3DGraphControl
            // 
            this.AssociatedTests = ((System.Collections.Generic.List<int>)(resources.GetObject("$this.AssociatedTests")));
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Maroon;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.labelTestName1);
            this.Controls.Add(this.panelEar1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel3d);
            this.Name = "WideBandTymp3DGraphControl";
            this.Load += new System.EventHandler(this.WideBandTymp3DGraphControl_Load);
            this.Resize += new System.EventHandler(this.WideBandTymp3DGraphControl_Resize);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Owns timer1 and contextMenuStrip1, so Dispose releases them together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The bottom panel with the slice checkboxes, the sliders and the value labels. It is
        /// shown only above largeHeight or by the show/hide toggle.
        /// </summary>
        private ZenveNo.UI.Panel panel1;
        private ZenveNo.UI.CheckBox checkBoxSingleFrequency;
        private ZenveNo.UI.CheckBox checkBoxSinglePressure;
        /// <summary>
        /// Steps through pressure sample indexes, not daPa values. The designer sets LargeChange to
        /// 2 samples.
        /// </summary>
        private ZenveNo.UI.Slider sliderSinglePressure;
        /// <summary>
        /// Steps through frequency indexes into xData.
        /// </summary>
        private ZenveNo.UI.Slider sliderSingleFrequency;
        private ZenveNo.UI.Label labelFrequency;
        private ZenveNo.UI.Label labelPressure;
        private ZenveNo.UI.CheckBox checkBoxFrequencyView;
        private ZenveNo.UI.CheckBox checkBoxPressureView;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        /// <summary>
        /// Hosts the chart, which Resize centres inside it at a 5:4 ratio.
        /// </summary>
        private ZenveNo.UI.Panel panel3d;
        /// <summary>
        /// Fires every 500 ms while the panel is active, copying the chart's view into the
        /// settings.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolStripMenuItem leftToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showSelectedToolStripMenuItem;
        private ZenveNo.UI.Label labelEquivalentEarVol;
        private ZenveNo.UI.Label labelResonanceFrequency;
        private ZenveNo.UI.Label labelPeakPressure;
        /// <summary>
        /// Shows the ear icon next to the title. ColorChange hides it for Both.
        /// </summary>
        private ZenveNo.UI.Panel panelEar1;
        private ZenveNo.UI.Label labelTestName1;
        private ZenveNo.UI.Label labelCompliance;
        /// <summary>
        /// Owner-drawn tooltip on the title. SetValueText fills it while the slider panel is
        /// hidden.
        /// </summary>
        private ZenveNo.UI.ToolTip toolTip1;

        /// <summary>
        /// Delegate for queuing the int overload of OnDataReady onto the UI thread with
        /// BeginInvoke.
        /// </summary>
        private delegate void OnDataReadyDelegate(int p);
    }
}
