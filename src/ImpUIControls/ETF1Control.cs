/*
 * Shows ETF1 tympanometry results for one ear as a graph, hosted in a GenerelTympControl, plus
 * three peak-pressure readouts. Session callbacks drive it in order: OnStartTest arms the
 * runThisTest flag and resets the graph, OnSubTestStart picks the sub-test line, OnDataReady
 * streams points into the graph, OnSubTestDone fills the labels and OnTestDone disarms. The shared
 * state is currentTestIndex, currentSubIndex, the selected ear and selectedTestDataLineList, which
 * CreateSelectedTestDataLineList rebuilds from TestDataManager for the graph to draw. EarSide
 * fixes one side or, when Both, follows the selected ear; the context menu switches it, and the
 * control-settings methods save and restore it with the associated tests.
 */
namespace ImpUIControls
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using ZALNERO.Titan.Suite.Impedance;
    using ZALNERO.Titan.Suite.Impedance.ImpTestData;
    using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
    using ZALNERO.Titan.Suite.Impedance.ImpCommon;
    using ZenveNo.GeneralSuiteAndModuleInterface;
    using DisplayWizard;
    using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
    using ZALNERO.Titan.Suite.Impedance.Enums;
    using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;

    /// <summary>
    /// A UserControl that display graphically a test data line.
    /// </summary>
    public partial class ETF1Control : TitanUserControl, IDockingControl, ISessionObserver, ControlTransferInterface, ISettingObserver
    {
        private delegate void OnDataReadyDelegate(double x, double y, double phase);
        /// <summary>
        /// ClearLabels and UpdateLabels use these delegates to re-post themselves with BeginInvoke
        /// when called off the UI thread.
        /// </summary>
        private delegate void ClearLabelsDelegate();
        private delegate void UpdateLabelsDelegate();
        
        /// <summary>
        /// Singleton store that ETF1TestData is read from, by currentTestIndex.
        /// </summary>
        private TestDataManager testDataManager = TestDataManager.Instance();

        GenerelTympControl generelTympControl;
        /// <summary>
        /// Stays -1 until a test is started, activated or set; OnSettingsChanged does nothing while
        /// it is -1, and Activate then falls back to the first associated test.
        /// </summary>
        private int currentTestIndex;
        private int currentSubIndex;
        /// <summary>
        /// Gate for the live callbacks: OnDataReady, OnSubTestDone, OnSubTestStart and
        /// OnPressureMeasurementReady return at once unless OnStartTest set it, and OnTestDone
        /// clears it.
        /// </summary>
        private bool runThisTest;

        /// <summary>
        /// Backing field of EarSide; assigning the field directly skips pushing the side to the
        /// graph and the headline panel.
        /// </summary>
        EarSide earSide;

        private ToolStripMenuItem ShowLeftMenuItem;
        private ToolStripMenuItem ShowRightMenuItem;
        private ToolStripMenuItem ShowSelectedMenuItem;

        private PanelWithHeadline panel;
        /// <summary>
        /// One list instance, reused: it is cleared and refilled in place and handed to
        /// generelTympControl.UpdateGraph after each rebuild.
        /// </summary>
        private List<TympanometryTestDataLine> selectedTestDataLineList;
        /// <summary>
        /// Ensures the ear-channel volume goes to the graph only once per run; OnStartTest resets
        /// it and the first OnDataReady sets it.
        /// </summary>
        private bool earVolumeHasBeenSet;
      
        public ETF1Control()
        {
            this.testType = TestType.Etf1;
            // Sets the field, not the property, because the property setter touches
            // generelTympControl and panel, which do not exist yet.
            this.earSide = EarSide.Both;

            InitializeComponent();
            this.panel = new PanelWithHeadline();
            panel.Dock = DockStyle.Fill;
            // Removes the designer's tableLayoutPanel1 from the control itself so it can be put
            // inside the headline panel's content area.
            this.Controls.Clear();
            this.Controls.Add(this.panel);
            this.panel.Content.Controls.Add(this.tableLayoutPanel1);


            DisposeAll();
            // The graph fills panel1, which spans all six columns of row 0 in the designer layout.
            generelTympControl = new GenerelTympControl();
            generelTympControl.ShowVolumeGraph = true;
            panel1.Controls.Add(generelTympControl);
            generelTympControl.Dock = DockStyle.Fill;
            generelTympControl.ShowY(true);
            generelTympControl.setPropeFrequency(226);
            generelTympControl.SetZoomVisible(true);
            generelTympControl.AutoZoom = true;
            // Each zoom change is stored on the first selected test line; DisposeAll removes this
            // handler again.
            generelTympControl.ZoomFactorChanged += new ZoomFactorChangedDelegate(generelTympControl_ZoomFactorChanged);
           
            this.Size = new System.Drawing.Size(50, 50);
            // Minimum sizes per size class, written to inherited fields.
            minLarge.Width = 280;
            minLarge.Height = 400;
            minMedium.Width = 210;
            minMedium.Height = 240;
            minSmall.Width = 210;
            minSmall.Height = 240;
            this.Name = ImpConstants.ETF1ControlName;

            this.Dock = DockStyle.Right;
            // -1 marks that no test is current yet.
            this.currentTestIndex = -1;

            this.selectedTestDataLineList = new List<TympanometryTestDataLine>();
            Init();
        }
        
        private void Init()
        {
            // The menu is built here but only becomes the control's ContextMenuStrip in
            // LoadedByDisplayWizard.
            this.contextMenuStrip1 = new ContextMenuStrip();
            this.ShowLeftMenuItem = new ToolStripMenuItem();
            this.ShowRightMenuItem = new ToolStripMenuItem();
            this.ShowSelectedMenuItem = new ToolStripMenuItem();
            // Ear-choice items take merge indexes 302 to 304, clear of the 101+index range that
            // LoadedByDisplayWizard gives the per-test items.
            this.ShowLeftMenuItem.MergeIndex = 302;
            this.ShowRightMenuItem.MergeIndex = 303;
            this.ShowSelectedMenuItem.MergeIndex = 304;

            this.ShowLeftMenuItem.CheckOnClick = true;
            // When called from the constructor, earSide is still Both, so only the ShowSelected
            // item starts checked.
            if (this.EarSide == EarSide.Left)
            {
                this.ShowLeftMenuItem.Checked = true;
            }
            this.ShowLeftMenuItem.Name = "ShowLeftMenuItem";
            this.ShowLeftMenuItem.Size = new System.Drawing.Size(167, 22);
            this.ShowLeftMenuItem.Text = Properties.Resources.StringShow + " " + Properties.Resources.StringLeft.ToLower();
            // The Tag carries the EarSide that the click handler assigns, so the three handlers
            // read the side from the sender, not from the item.
            this.ShowLeftMenuItem.Tag = EarSide.Left;
            this.ShowLeftMenuItem.Click += new System.EventHandler(this.ShowLeftMenuItem_Click);
            
            this.ShowRightMenuItem.CheckOnClick = true;
            if (this.EarSide == EarSide.Right)
            {
                this.ShowRightMenuItem.Checked = false;
            }
            this.ShowRightMenuItem.Name = "ShowRightMenuItem";
            this.ShowRightMenuItem.Size = new System.Drawing.Size(167, 22);
            this.ShowRightMenuItem.Text = Properties.Resources.StringShow + " " + Properties.Resources.StringRight.ToLower();
            this.ShowRightMenuItem.Tag = EarSide.Right;
            this.ShowRightMenuItem.Click += new System.EventHandler(this.ShowRightMenuItem_Click);
            
            this.ShowSelectedMenuItem.CheckOnClick = true;
            if (this.EarSide == EarSide.Both)
            {
                this.ShowSelectedMenuItem.Checked = true;
            }
            this.ShowSelectedMenuItem.Name = "ShowSelectedMenuItem";
            this.ShowSelectedMenuItem.Size = new System.Drawing.Size(167, 22);
            this.ShowSelectedMenuItem.Text = Properties.Resources.StringShow + " " + Properties.Resources.StringSelectedEar;
            this.ShowSelectedMenuItem.Tag = EarSide.Both;
            this.ShowSelectedMenuItem.Click += new System.EventHandler(this.ShowSelectedMenuItem_Click);
            
            this.contextMenuStrip1.Items.Add(this.ShowLeftMenuItem);
            this.contextMenuStrip1.Items.Add(this.ShowRightMenuItem);
            this.contextMenuStrip1.Items.Add(this.ShowSelectedMenuItem);
            
            UpdateTitleHeader();
            // Applies the first layout for the current size; the handler ignores both arguments,
            // so nulls are fine.
            this.WilliamsControl_Resize(null, null);
        }

        
        private void ClearLabels()
        {
            // BeginInvoke only queues the call, so off the UI thread the labels are still
            // unchanged when this method returns.
            if (this.InvokeRequired)
            {
                ClearLabelsDelegate d = ClearLabels;
                BeginInvoke(d);
                return;
            }

            // Each value appears twice: once in the full-size row and once in the compact strip
            // used by the Medium layout.
            this.labelPressure1.Text = "-";
            this.labelPressure1s.Text = "-";
            this.labelPressure2.Text = "-";
            this.labelPressure2s.Text = "-";
            this.labelPressure3.Text = "-";
            this.labelPressure3s.Text = "-";
        }

        private void UpdateLabels()
        {
            if (this.InvokeRequired)
            {
                UpdateLabelsDelegate d = UpdateLabels;
                BeginInvoke(d);
                return;
            }
            // Returns without change when no data exists yet for currentTestIndex.
            ETF1TestData testData = (ETF1TestData)testDataManager.GetTestData(this.currentTestIndex);
            if (testData == null)
            {
                return;
            }
            List<TympanometryTestDataLine> testLineList;

            // With Both, the line list follows the selected ear; with a fixed side it ignores the
            // selected ear.
            if (this.earSide == EarSide.Both)
            {
                if (this.selectedEar == EarSide.Left)
                {
                    testLineList = testData.LeftTympTestDataLineList;
                }
                else
                {
                    testLineList = testData.RightTympTestDataLineList;
                }
            }
            else if (this.earSide == EarSide.Left)
            {
                testLineList = testData.LeftTympTestDataLineList;
            }
            else
            {
                testLineList = testData.RightTympTestDataLineList;
            }

            string text;
            
            // The list must hold at least three lines, since indexes 0, 1 and 2 are read directly;
            // a NaN peak pressure shows as "-".
            if(!Double.IsNaN(testLineList[0].PeakPressure))
            {
                // Same text goes to both labels of each pair, so the Large and Medium layouts
                // agree.
                text = TestDataManager.GetString(testLineList[0].PeakPressure, 0);

            }
            else
            {
                text = "-";
            }
            
            this.labelPressure1.Text = text;
            this.labelPressure1s.Text = text;

            if (!Double.IsNaN(testLineList[1].PeakPressure))
            {
                text = TestDataManager.GetString(testLineList[1].PeakPressure, 0);

            }
            else
            {
                text = "-";
            }

            this.labelPressure2.Text = text;
            this.labelPressure2s.Text = text;

            if (!Double.IsNaN(testLineList[2].PeakPressure))
            {
                text = TestDataManager.GetString(testLineList[2].PeakPressure, 0);

            }
            else
            {
                text = "-";
            }

            this.labelPressure3.Text = text;
            this.labelPressure3s.Text = text;
        }
        
        private void CreateSelectedTestDataLineList()
        {
            // The list is always cleared, so with no test data the graph gets an empty list.
            ETF1TestData testData = (ETF1TestData)testDataManager.GetTestData(this.currentTestIndex);
            this.selectedTestDataLineList.Clear();
            if (testData != null)
            {
                List<TympanometryTestDataLine> testLineList;
                // Left list when the side is fixed to Left, or when it is Both and the selected
                // ear is Left; right list in every other case.
                if (this.EarSide == EarSide.Left || (this.EarSide == EarSide.Both && this.selectedEar == EarSide.Left))
                {
                    testLineList = testData.LeftTympTestDataLineList;
                }
                else
                {
                    testLineList = testData.RightTympTestDataLineList;
                }

                foreach (TestDataLine testDataLine in testLineList)
                {
                    // A line is kept when its side equals EarSide, or when EarSide is Both and the
                    // line's side equals the selected ear.
                    if (testDataLine.earSide == this.EarSide ||
                         (testDataLine.earSide == this.selectedEar && EarSide == EarSide.Both))
                    {
                        TympanometryTestDataLine TestLine = (TympanometryTestDataLine)testDataLine;
                        this.selectedTestDataLineList.Add(TestLine);
                        // Stops after the first line with no result points, so lines with data
                        // plus the first empty one are kept. Example: lines A (data), B (empty), C
                        // (data) give A and B.
                        if (TestLine.ResultData.DataList.Count == 0)
                        {
                            break;
                        }
                    }
                }
            }
        }
        
        #region Menu related

        private void ShowLeftMenuItem_Click(object sender, EventArgs e)
        {
            // Setting the property pushes the new side to the graph and headline; the checks are
            // set by hand so the three items act as one choice.
            this.EarSide = (EarSide)((ToolStripMenuItem)sender).Tag;
            this.ShowSelectedMenuItem.Checked = false;
            this.ShowLeftMenuItem.Checked = true;
            this.ShowRightMenuItem.Checked = false;

        }

        private void ShowRightMenuItem_Click(object sender, EventArgs e)
        {
            this.EarSide = (EarSide)((ToolStripMenuItem)sender).Tag;
            this.ShowSelectedMenuItem.Checked = false;
            this.ShowLeftMenuItem.Checked = false;
            this.ShowRightMenuItem.Checked = true;
        }

        private void ShowSelectedMenuItem_Click(object sender, EventArgs e)
        {
            this.EarSide = (EarSide)((ToolStripMenuItem)sender).Tag;
            this.ShowSelectedMenuItem.Checked = true;
            this.ShowLeftMenuItem.Checked = false;
            this.ShowRightMenuItem.Checked = false;
        }

        #endregion

        private void UpdateTitleHeader()
        {
            this.panel.Heading = Properties.Resources.ETFNonPerforated;
        }

        private void WilliamsControl_Resize(object sender, EventArgs e)
        {
            // Layout only changes when the size class changes, but ResizeGraph runs on every
            // resize.
            TitanControlSize newSize = GetControlSize();
            if (this.controlSize != newSize)
            {
                this.controlSize = newSize;
                this.SuspendLayout();
                switch (this.controlSize)
                {
                    // Row 0 holds the graph, rows 1 and 2 the headings and pressures, row 3 the
                    // compact strip, row 4 a bottom margin. Large shows rows 1 and 2 at 28 px and
                    // hides the strip.
                    case TitanControlSize.Large:

                        tableLayoutPanel1.RowStyles[1].Height = 28f;
                        tableLayoutPanel1.RowStyles[2].Height = 28f;
                        tableLayoutPanel1.RowStyles[3].Height = 0f;
                        tableLayoutPanel1.RowStyles[4].Height = 20f;
                        tableLayoutPanel2.Visible = false;

                        this.generelTympControl.ShowGraphTitle = true;
                        break;

                    // Medium collapses the two label rows and shows the one-line strip in row 3 at
                    // 20 px.
                    case TitanControlSize.Medium:

                        tableLayoutPanel1.RowStyles[1].Height = 0f;
                        tableLayoutPanel1.RowStyles[2].Height = 0f;
                        tableLayoutPanel1.RowStyles[3].Height = 20f;
                        tableLayoutPanel1.RowStyles[4].Height = 10f;
                        tableLayoutPanel2.Visible = true;

                        this.generelTympControl.ShowGraphTitle = false;
                        break;

                    // Small collapses every row but the graph row, so only the graph is shown.
                    case TitanControlSize.Small:
                        tableLayoutPanel1.RowStyles[1].Height = 0f;
                        tableLayoutPanel1.RowStyles[2].Height = 0f;
                        tableLayoutPanel1.RowStyles[3].Height = 0f;
                        tableLayoutPanel1.RowStyles[4].Height = 0f;
                        tableLayoutPanel2.Visible = false;
                        this.generelTympControl.ShowGraphTitle = false;
                        break;
                }
                this.ResumeLayout();
            }
            this.generelTympControl.ResizeGraph();
        }

        public Size GetDefaultSize()
        {
            return new Size(50, 50);
        }

        /// <summary>
        /// From UserControl with IDockingControl interface
        /// </summary>
        public UserControl Create()
        {
            // Returns a new, unconfigured instance; ear side and associated tests are not carried
            // over, unlike Clone.
            return new ETF1Control();
        }

        public void LoadedByDisplayWizard(List<TestEntry> testes)
        {
            // The graph takes the ear side before its own wizard load runs.
            this.generelTympControl.EarSide = this.EarSide;
            this.generelTympControl.LoadedByDisplayWizard();
            this.UpdateTitleHeader();
            this.panel.EarSide = this.earSide;
            this.ContextMenuStrip = this.contextMenuStrip1;
            // Each call appends a separator and per-test items to the existing menu.
            this.ContextMenuStrip.Items.Add(new ToolStripSeparator());
            bool firstTime = false;
            // With no associated tests yet, every ETF1 entry in the list gets associated.
            if (this.AssociatedTests.Count == 0)
            {
                firstTime = true;
            }
            // Counts positions across all entries, not only ETF1 ones. Example: entries [other,
            // ETF1, ETF1] give items tagged 1 and 2 with merge indexes 102 and 103.
            int index = 0;
            foreach (TestEntry te in testes)
            {

                if ((int)te.testType == (int)this.testType)
                {

                    if (firstTime)
                    {
                        this.AssociateWithTest(index);
                    }
                    ToolStripMenuItem menuItem = new ToolStripMenuItem(Properties.Resources.StringShowFrom + " " + te.testName);
                    menuItem.CheckOnClick = true;
                    menuItem.Checked = false;
                    if (this.AssociatedTestsContains(index))
                    {
                        menuItem.Checked = true;
                    }
                    menuItem.MergeIndex = 101 + index;
                    menuItem.Tag = index;
                    this.ContextMenuStrip.Items.Add(menuItem);                    
                    menuItem.Click += new System.EventHandler(this.DWAssociateTest_Click);


                }
                index++;
            }
            
        }

        public void UnloadedByDisplayWizard()
        {
            // Detaches the context menu that LoadedByDisplayWizard set.
            this.ContextMenuStrip = null;
            this.generelTympControl.UnloadedByDisplayWizard();
        }

        public IDockingControl Clone()
        {
            ETF1Control theClone = new ETF1Control();
            // Copies the side through the property, so the clone's graph and panel get it as well.
            theClone.EarSide = this.EarSide;
            theClone.AssociatedTests = this.AssociatedTests;
            return (IDockingControl)theClone;
        }

        public DockStyle GetDockStyle()
        {
            return this.Dock;
        }
        #region ISession members

        
        public void OnStartTest(int testIndex , int subIndex )
        {
            //validate data in order to proceed
            if (!this.AssociatedTestsContains(testIndex))
            {
                return;
            }
            // Ignored when a fixed side differs from the selected ear; with Both every ear passes.
            if(this.earSide != this.selectedEar && this.earSide != EarSide.Both)
            {
                return;
            }
            // If a run is already armed, only the graph is reset; the test indexes and labels stay
            // as they are.
            if (this.runThisTest)
            {
                this.generelTympControl.ResetGraph();
                return;
            }

            this.currentTestIndex = testIndex;
            this.currentSubIndex = subIndex;

            this.runThisTest = true;
            this.earVolumeHasBeenSet = false;

            this.selectedTestDataLineList.Clear();
            // Draws the empty list, clearing any earlier curves from the graph.
            this.generelTympControl.UpdateGraph(this.selectedTestDataLineList);

            this.generelTympControl.ShowPressureMarker(true);
            
            ClearLabels();
     
        }

        public void ClearControl(int testIndex, int subIndex)
        {
            //validate data in order to proceed
            if (!this.AssociatedTestsContains(testIndex))
            {
                return;
            }
            if (this.earSide != this.selectedEar && this.earSide != EarSide.Both)
            {
                return;
            }
            // Labels clear only for the current test and only when subIndex equals the 111111
            // value.
            if (testIndex == this.currentTestIndex && subIndex == 111111)
            {
                ClearLabels();
            }
            

        }
       
        public void OnDataReady(int p)
        {
            //validate state in order to proceed
            if (!this.runThisTest)
            {
                return;
            }
            //validate data in order to proceed
            if (!this.AssociatedTestsContains(this.currentTestIndex))
            {
                return;
            }
            if (this.earSide != this.selectedEar && this.earSide != EarSide.Both)
            {
                return;
            }

            ETF1TestData testData = (ETF1TestData)testDataManager.GetTestData(this.currentTestIndex);

            TympanometryTestDataLine tTestLine;

            if (this.selectedEar == EarSide.Left)
            {
                // The line comes from the selected ear's list at currentSubIndex, whatever EarSide
                // is.
                tTestLine = testData.LeftTympTestDataLineList[this.currentSubIndex];
            }
            else
            {
                tTestLine = testData.RightTympTestDataLineList[this.currentSubIndex];
            }
            // Takes only the newest sample from the result data, so each call adds one point to
            // the graph.
            double pressure = tTestLine.ResultData.GetLastX();
            double volume = tTestLine.ResultData.GetLastY();
            double phase = tTestLine.ResultData.GetLastPhase();

            if (!this.earVolumeHasBeenSet)
            {
                this.earVolumeHasBeenSet = true;
                // The ear-channel volume of the first line that reports data is used for the whole
                // run.
                this.generelTympControl.SetEarVolume(tTestLine.EarChannelVolume, this.selectedEar);
            }
            
            OnDataReady(pressure, volume, phase);

            // After the point is added, the pressure marker moves to the measured value, with the
            // target value.
            this.generelTympControl.SetPressure(tTestLine.ResultData.GetMeasuredPressure(), tTestLine.ResultData.GetTargetPressure());
        }

        public void OnDataReady(double x, double y, double phase)
        {
            this.generelTympControl.AddDataPoint(x, y, phase);
        }

        public void OnTestDone(int testIndex, int subIndex)
        {
            // Does not check testIndex, so any test ending disarms this control and hides the
            // marker.
            this.runThisTest = false;
            this.generelTympControl.HidePressureMarker();
        }
        public void OnSubTestDone(int testIndex)
        {
            //validate state in order to proceed
            if (!this.runThisTest)
            {
                return;
            }
            
            // Labels refresh after each sub-test, reading peak pressures from the finished lines.
            UpdateLabels();
        }

        public void OnSubTestStart(int subIndex)
        {
            //validate state in order to proceed
            if (!this.runThisTest)
            {
                return;
            }

            // Later OnDataReady and OnPressureMeasurementReady calls read the line at this
            // sub-index.
            this.currentSubIndex = subIndex;
            // Rebuilds the line list for the new sub-test, then redraws it.
            CreateSelectedTestDataLineList();
            
            this.generelTympControl.UpdateGraph(this.selectedTestDataLineList);
            this.generelTympControl.ShowPressureMarker(false);
        }

        public void OnTestChange(int testIndex)
        {
        }

        public void OnSettingsChanged(int testIndex, int subIndex)
        {

            // Both arguments are ignored; settings come from currentTestIndex.
            if (this.currentTestIndex == -1)
            {
                return;
            }
            // The normative box limits come from this test's ETF1 settings and are drawn only when
            // they are marked visible.
            ETF1Settings testSettings = (ETF1Settings)LogicManager.Instance().GetTestSettings(this.currentTestIndex);
                                   
            if (testSettings.NormativeBoxVisable)
            {
                this.generelTympControl.SetNormativeBox(testSettings.NormativeBoxMinPRessure, testSettings.NormativeBoxMaxPressure, testSettings.NormativeBoxMinVolume, testSettings.NormativeBoxMaxVolume);
                this.generelTympControl.NormativeBoxVisable = true;
            }
            else
            {
                this.generelTympControl.NormativeBoxVisable = false;
            }
        }

        public void InitializeUsercontrol()
        {
            this.generelTympControl.BackColor = Color.Transparent;
            this.generelTympControl.CurrentTestIndex = -1;
            this.generelTympControl.Dock = DockStyle.Fill;
            this.generelTympControl.Font = new Font( "Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel, ((Byte)(0)));
            this.generelTympControl.IsRunning = false;
            this.generelTympControl.Location = new Point( 0, 0 );
            this.generelTympControl.Margin = new Padding(0);
            this.generelTympControl.MinimumSize = new Size( 0, 10 );
            this.generelTympControl.Name = "generelTympControl";
            this.generelTympControl.Size = new Size(699, 552);
            this.generelTympControl.TabIndex = 0;
        }

        public void OnClose()//has to be implemented because of the interface
        {
        }

        public void OnChangeSelectedEar(EarSide side)
        {
            this.selectedEar = side;
            if (this.EarSide == EarSide.Both)
            {
                // With a fixed side, the graph keeps that side and only the line list and labels
                // follow the new ear.
                this.generelTympControl.EarSide = side;
            }

            CreateSelectedTestDataLineList();
            this.generelTympControl.UpdateGraph(this.selectedTestDataLineList);


            // Blue is used for left and red for right, matching the line-list choice in
            // CreateSelectedTestDataLineList.
            if (this.EarSide == EarSide.Left || (this.selectedEar == EarSide.Left && this.EarSide == EarSide.Both))
            {
                this.labelPressure1.ForeColor = Color.Blue;
                this.labelPressure1s.ForeColor = Color.Blue;
                this.labelPressure2.ForeColor = Color.Blue;
                this.labelPressure2s.ForeColor = Color.Blue;
                this.labelPressure3.ForeColor = Color.Blue;
                this.labelPressure3s.ForeColor = Color.Blue;
                this.panel.EarSide =  EarSide.Left;
            }
            else
            {
                this.labelPressure1.ForeColor = Color.Red;
                this.labelPressure1s.ForeColor = Color.Red;
                this.labelPressure2.ForeColor = Color.Red;
                this.labelPressure2s.ForeColor = Color.Red;
                this.labelPressure3.ForeColor = Color.Red;
                this.labelPressure3s.ForeColor = Color.Red;
                this.panel.EarSide = EarSide.Right;
            }

            // Labels refresh for the new ear; they do nothing when there is no test data.
            UpdateLabels();

            this.UpdateTitleHeader();
        }
        #endregion

        #region ITransferInterface members

        public void Activate(int testIndex)
        {
            // Prefers the given test if it is associated; otherwise keeps the current one, or
            // takes the first associated test, which must exist, when none is set.
            if (this.AssociatedTestsContains(testIndex))
            {
                this.currentTestIndex = testIndex;
            }
            else if (this.currentTestIndex == -1)
            {
                this.currentTestIndex = this.AssociatedTests[0];                
            }
            // This already rebuilds the list, redraws and refreshes the labels for LogicManager's
            // ear; the steps below repeat them after the normative box is set.
            OnChangeSelectedEar(LogicManager.Instance().Earside);
            
            this.CreateSelectedTestDataLineList();

            ETF1Settings testSettings = (ETF1Settings)LogicManager.Instance().GetTestSettings(this.currentTestIndex);

            if (testSettings.NormativeBoxVisable)
            {
                this.generelTympControl.SetNormativeBox(testSettings.NormativeBoxMinPRessure, testSettings.NormativeBoxMaxPressure, testSettings.NormativeBoxMinVolume, testSettings.NormativeBoxMaxVolume);
                this.generelTympControl.NormativeBoxVisable = true;
            }
            else
            {
                this.generelTympControl.NormativeBoxVisable = false;
            }
          
            this.generelTympControl.UpdateGraph(this.selectedTestDataLineList);
            UpdateLabels();
        }

        public void Deactivate(){}

        public void SetManualMode(bool isManual){}

        public void SendMessageToControls(object obj){}

        public void DoPause(int testIndex, int subtest, int value){}

        public void ShowWarning(int subIndex, string text, int level){}

        public void SetTestIndex(int testIndex)
        {
            // Indexes of unassociated tests are ignored.
            if (this.AssociatedTestsContains(testIndex))
            {
                this.currentTestIndex = testIndex;
            }
        }
        
        public void SettingsChanged(){}
       
        public void LoadProtocol(string selectedTestName){}

        #endregion
        public void SetControlSettings(ControlSettings settings)
        {
            // The settings object must be an ETF1ControlSettings, or the cast throws.
            ETF1ControlSettings s = (ETF1ControlSettings)settings;
            this.EarSide = s.earSide;
            // With Both, the selected ear is read from LogicManager and overrides the Both value
            // just pushed to the graph and headline.
            if (this.earSide == EarSide.Both)
            {
                this.selectedEar = LogicManager.Instance().Earside;
                this.generelTympControl.EarSide = this.selectedEar;
                this.panel.EarSide = this.selectedEar;                
            }
            this.AssociatedTests = s.AssociatedTests;
        }

        public ControlSettings GetControlSettings()
        {
            // Saves the same two values that SetControlSettings restores.
            ETF1ControlSettings theSettings = new ETF1ControlSettings();
            theSettings.earSide = this.EarSide;
            theSettings.AssociatedTests = this.AssociatedTests;
            return theSettings;
        }
       
      
        private void generelTympControl_ZoomFactorChanged(double zoomFactor)
        {
            // With no selected lines the zoom factor is not stored.
            if (this.selectedTestDataLineList.Count > 0)
            {
                this.selectedTestDataLineList[0].ZoomFactor = zoomFactor;
            }
        }

        public EarSide EarSide
        {
            get { return this.earSide; }
            // Keeps the field, the graph and the headline panel on one side.
            set
            {
                this.earSide = value;
                this.generelTympControl.EarSide = value;
                this.panel.EarSide =value;
            }
        }
        public override void InvalidateAll()
        {
            this.generelTympControl.InvalidateAll();
        }
        #region ISession members


        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
            //validate state in order to proceed
            if (!this.runThisTest)
            {
                return;
            }

            // Negative indexes are raised to 0; the line read below is still chosen by
            // currentSubIndex.
            if (subIndex < 0)
            {
                subIndex = 0;
            }

            ETF1TestData testData = (ETF1TestData)testDataManager.GetTestData(this.currentTestIndex);
            TympanometryTestDataLine tTestLine = null;

            if (this.selectedEar == EarSide.Left)
            {
                tTestLine = testData.LeftTympTestDataLineList[this.currentSubIndex];
            }
            else
            {
                tTestLine = testData.RightTympTestDataLineList[this.currentSubIndex];
            }
            // Moves the pressure marker without adding a data point.
            this.generelTympControl.SetPressure(tTestLine.ResultData.GetMeasuredPressure(), tTestLine.ResultData.GetTargetPressure());
            
        }
        #endregion
    }
}
