/*
 * Draws the pressure curve of one Etf2 test line in a chart and lists its paired values from
 * TubeOpenList and TubeClosedList as numbered label rows in two tables, a large one and a small
 * one. During a run, the session calls OnStartTest to pick the data line and clear the graph.
 * OnDataReady then appends the newest result point and adds rows for new closed entries, and the
 * wait handle keeps these steps in order. Activate and OnChangeSelectedEar reload a stored line
 * for one ear side. SetGraphArea scales the axes from the settings of the first Etf2 test. The
 * EarSide property picks the ear shown and the background tint, and the control settings save and
 * restore that side with the associated tests.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using DisplayWizard;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZenveNo.IaGraph;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.UI;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ImpCommon = ZALNERO.Titan.Suite.Impedance.ImpCommon;

namespace ImpUIControls
{
    /// <summary>
    /// Dockable control that observes both session events and setting changes for the tests listed
    /// in AssociatedTests.
    /// </summary>
    public class ETF2Control : TitanUserControl,IDockingControl,ISessionObserver,ISettingObserver,ControlTransferInterface
    {
        /// <summary>
        /// Used to post OnDataReady back onto the UI thread when it is called from another thread.
        /// </summary>
        private delegate void DataReadyDelegate(int p);

        /// <summary>
        /// The measured curve; it is filled from a stored result in one step or grows by one point
        /// per OnDataReady.
        /// </summary>
        private LineCurve lineCurve = null;
        /// <summary>
        /// Outline of the current axis range, rebuilt by SetGraphArea as five points that close the
        /// rectangle.
        /// </summary>
        private LineCurve frameCurve;
        /// <summary>
        /// Band from the top edge to the bottom edge of the axis range; its Color2 tint marks the
        /// ear side shown.
        /// </summary>
        private FilledCurve backgroundCurve;
        /// <summary>
        /// Holds the "#n" markers placed near each labelled point inside the graph area.
        /// </summary>
        private TextCurve textCurve = null;
        private CoordinateSystem coordinateSystem = null;
        /// <summary>
        /// Number of label rows already placed in the tables. AddLabel uses it for row position and
        /// corner styling and to find the previous row's labels, so it must return to 0 whenever
        /// the tables are cleared.
        /// </summary>
        int labelLines = 0;
        /// <summary>
        /// Pressure and duration from the last SetGraphArea pass; SetGraphArea compares against
        /// them to skip rescaling when nothing changed.
        /// </summary>
        int startPressure=0;
        int testDuration;
        Chart chart1;
        string strShow, strHz, strDaPa,strSelectedEar;
        /// <summary>
        /// Pixel sizes of the large table's labels; the slabel values size the small table.
        /// </summary>
        int labelHeight = 24, labelWidth = 70, sideMargin = 8;
        int slabelHeight = 14, slabelWidth = 60;
        /// <summary>
        /// Count of tube entries already turned into label rows during a live run, so each entry is
        /// labelled once.
        /// </summary>
        int openTubeCount = 0;
        /// <summary>
        /// Set only by OnStartTest when this control follows the started test and ear; OnDataReady
        /// and OnTestDone do nothing while it is false.
        /// </summary>
        bool runThisTest = false;
        private TestDataManager testDataManager = ZALNERO.Titan.Suite.Impedance.ImpTestData.TestDataManager.Instance();
        private LogicManager logicManager = LogicManager.Instance();

        /// <summary>
        /// Chooses the tint scheme in the EarSide setter: three colours (gray for Both) when true,
        /// only blue or red when false.
        /// </summary>
        bool isLoadedByDisplayWizard=false;
        /// <summary>
        /// When true, AddLabel still adds table rows but puts no "#n" markers in the graph.
        /// </summary>
        public bool isDeferoMode;
        ETF2TestDataLine currentDataLine = null;
        /// <summary>
        /// -1 means no test or subtest is current; Activate and OnChangeSelectedEar check the test
        /// index against this value.
        /// </summary>
        private int currentTestIndex = -1;
        private int currentSubIndex = -1;
        /// <summary>
        /// Starts unsignalled, so an OnDataReady before the first OnStartTest waits. AutoReset lets
        /// one waiter through per Set, and each OnDataReady sets it again when done.
        /// </summary>
        System.Threading.EventWaitHandle waitHandle = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.AutoReset); // to wait until old data is plotted before getting new	

        private ToolStripMenuItem ShowLeftMenuItem;
        private ToolStripMenuItem ShowRightMenuItem;
        private ToolStripMenuItem ShowSelectedMenuItem;

        /// <summary>
        /// Standard Constructor
        /// </summary>
        public ETF2Control()
        {
            // LoadedByDisplayWizard compares test entries against this type to decide which ones
            // this control can show.
            testType = TestType.Etf2;
            this.InitializeComponent();
            
            // InitializeComponent put the table straight on this control; it is taken off here and
            // placed inside the headline panel instead.
            base.Controls.Clear();
            // Read before Init and ReloadData so that ResetGraph colours the curve for the current
            // ear.
            selectedEar = logicManager.Earside;
            panel = new PanelWithHeadline();

            panel.Dock = DockStyle.Fill;
            panel.Content.Controls.Add(this.tableLayoutPanel1);
            panel.Heading = Properties.Resources.ETFPerforated;
            base.Controls.Add(panel);

            // Must run before EarSide is set, because the setter uses backgroundCurve, chart1 and
            // the menu items that Init creates.
            Init();

            this.Name = ImpCommon.ImpConstants.ETF2ControlName;
            this.Dock = DockStyle.Top;          
            EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Both;
            // With no data line this only resets the graph and sets the axes from the settings,
            // leaving an empty chart.
            ReloadData(null);
        }

        /// <summary>
        /// Creates a clone of the UserControl
        /// </summary>
        /// <returns></returns>
        public System.Windows.Forms.UserControl Create()
        {
            // Returns a fresh control; no ear side or associations are carried over.
            return new ETF2Control();
        }
     
        /// <summary>
        /// Standard for declaring the size which shall be used,
        /// if the control is freshly docked
        /// </summary>
        /// <returns></returns>
        public Size GetDefaultSize()
        {
            return new Size(50, 100);
        }

        /// <summary>
        /// Get the current setting for the docking parameter of the control.
        /// This is already existing in the UserControl-Class
        /// </summary>
        /// <returns>current docking style</returns>
        public DockStyle GetDockStyle()
        {
            return this.Dock;
        }
        /// <summary>
        /// get called when control is added to DisplayWizard on load
        /// </summary>
        /// <param name="testes"></param>
        public void LoadedByDisplayWizard(List<TestEntry> testes)
        {
            // Set first so that later EarSide changes use the three-colour scheme with gray for
            // Both.
            isLoadedByDisplayWizard = true;
            ResetGraph();
            panel.EarSide = earSide;
            // Tints the background for the fixed side, or gray when both ears are shown.
            switch (earSide)
            {
                case ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left:
                    backgroundCurve.Color2 = System.Drawing.Color.FromArgb(30, System.Drawing.Color.Blue);
                    break;
                case ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right:
                    backgroundCurve.Color2 = System.Drawing.Color.FromArgb(30, System.Drawing.Color.Red);
                    break;
                case ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Both:
                    backgroundCurve.Color2 = System.Drawing.Color.FromArgb(30, System.Drawing.Color.Gray);
                    break;
            }

            // Items are appended to the strip that Init built, after its three ear-side entries.
            this.ContextMenuStrip = contextMenuStrip1;

            ShowLeftMenuItem.Checked = this.EarSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left;
            ShowRightMenuItem.Checked = this.EarSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;
            ShowSelectedMenuItem.Checked = this.EarSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Both;
            this.ContextMenuStrip.Items.Add((new System.Windows.Forms.ToolStripSeparator()));

            // When nothing is associated yet, every test entry of this type gets associated in the
            // loop below.
            bool isFirst = false;
            if (AssociatedTests.Count == 0)
            {
                isFirst = true;
            }

            int cnt = 0;
            // cnt counts every entry, not only matching ones, so it is the entry's position in
            // testes.
            foreach (TestEntry tee in testes)
            {						// für alle testeinträge
                if ((int)tee.testType == (int)this.testType)
                {						// nur messungen dieses typs!
                    if (isFirst)
                    {
                        AssociateWithTest(cnt);				// zuordnen eines Steuerelementes an eine Prüfung, von links anfangend, zb
                    }
                    string head = Properties.Resources.StringShowFrom + " " + tee.testName;
                    ToolStripMenuItem item = new ToolStripMenuItem(head);
                    item.CheckOnClick = true;
                    item.Checked = false;

                    if (AssociatedTestsContains(cnt))
                    {						// existiert schon?
                        item.Checked = true;
                    }
                    // For example cnt 2 gives 103; the ear-side items from Init use 302 to 304.
                    item.MergeIndex = 1 + 100 + cnt; // 100 is the base index for associated tests 

                    item.Tag = cnt;	// index in dokliste(wird intern verwendet)
                    this.ContextMenuStrip.Items.Add(item);
                    item.Click += new System.EventHandler(DWAssociateTest_Click);
                }
                cnt++;
            }
        }
        /// <summary>
        /// get called when control is removed from DisplayWizard on unload
        /// </summary>
        public void UnloadedByDisplayWizard()
        {
            isLoadedByDisplayWizard = false;
            this.ContextMenuStrip = null;
            // for movable control removing it from a panel is not necessary
        }
      
        /// <summary>
        /// returns a new instance of this control
        /// </summary>
        /// <returns></returns>
        public IDockingControl Clone()
        {
            // The copy keeps the ear side and the test associations but starts with no data
            // loaded.
            return new ETF2Control()
            {
                EarSide = this.EarSide,
                AssociatedTests = this.AssociatedTests
            };
        }

        /// <summary>
        /// Picks the data line for the started subtest and clears the graph, then lets OnDataReady
        /// run. It returns early if the test is not associated, or if this control shows a fixed
        /// side other than the selected ear.
        /// </summary>
        public void OnStartTest(int testIndex, int subIndex)
        {
            // Cleared first so that a test this control ignores also stops point updates left over
            // from an earlier run.
            runThisTest = false;		// normal not very tidy!
            if (!AssociatedTests.Contains(testIndex))
            {
                return;
            }
            if (this.EarSide != selectedEar && this.EarSide != ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Both)
            {
                return;
            }
            runThisTest = true;						// set my status for this test

            currentTestIndex = testIndex;
            currentSubIndex = subIndex;
            currentDataLine = (ETF2TestDataLine)testDataManager.GetTestData(currentTestIndex).GetTestDataLine(currentSubIndex);
            // The data line is stamped with the ear being measured; Activate and
            // OnChangeSelectedEar later find lines by this side.
            currentDataLine.earSide = selectedEar;
            // The counters reset before ResetGraph clears the tables, so labelling starts again at
            // row 0 and tube entry 0.
            openTubeCount = 0;
            labelLines = 0;
            ResetGraph();
            waitHandle.Set();		// release the waiting OnDataReady
        }
        public void ClearControl(int testIndex, int subIndex)
        {
        }

        /// <summary>
        /// Adds the newest result point to the curve and labels any new tube entries. Calls from
        /// other threads are posted to the UI thread with BeginInvoke and return at once; p is only
        /// passed along.
        /// </summary>
        public void OnDataReady(int p)
        {
            if (!runThisTest)
                return;

            if (InvokeRequired)
            {
                DataReadyDelegate drd = new DataReadyDelegate(OnDataReady);
                this.BeginInvoke(drd, new Object[] { p }); // to have it asynchronously and local
                return;
            }
            try
            {
                // Waits until OnStartTest or the previous OnDataReady has signalled, so a point is
                // never added before the new data line is set up.
                waitHandle.WaitOne();		// wait for ok

                // Only the last X and Y of the result are read, so one point is added per call.
                XYPoint p2 = new XYPoint(currentDataLine.ResultData.GetLastX(), currentDataLine.ResultData.GetLastY());
                lineCurve.DataList.Add(p2);
                chart1.UpdateUi();

                UpdateOpenPoints();

                waitHandle.Set();		// release again
            }
            catch
            {
                waitHandle.Set();		// release again
            }
        }

        /// <summary>
        /// Adds a row for each closed-tube entry not yet labelled, pairing it with the open-tube
        /// entry at the same index. Example: with openTubeCount 1 and three closed entries, rows #2
        /// and #3 are added and openTubeCount becomes 3. TubeOpenList must hold at least as many
        /// points as TubeClosedList.
        /// </summary>
        void UpdateOpenPoints()
        {
            if (currentDataLine == null)
                return;
            int cnt = currentDataLine.TubeClosedList.PointList.Count;

            while (cnt > openTubeCount)
            {
                double p1Level1 = currentDataLine.TubeOpenList.PointList[openTubeCount].Y;
                double p1Level2 = currentDataLine.TubeClosedList.PointList[openTubeCount].Y;
                double p1X = currentDataLine.TubeOpenList.PointList[openTubeCount].X;
                // labelLines + 1 gives a 1-based row number; AddLabel then increments labelLines.
                AddLabel(labelLines + 1, p1X, p1Level1, p1Level2);
                openTubeCount++;
            }
        }

        public void OnTestDone(int testIndex, int subIndex)
        {
            if (!runThisTest)
                return;
            // One more pass draws the final point and any tube entries added since the last
            // update.
            OnDataReady(0);
        }

        public void OnSubTestDone(int testIndex)
        {
        }

        public void OnSubTestStart(int testIndex)
        {
        }

        public void OnTestChange(int testIndex)
        {
        }

        public void OnSettingsChanged(int testIndex, int subIndex)
        {
            // SetGraphArea returns early unless the start pressure or the duration changed.
            SetGraphArea();
            Refresh();
        }

        public void InitializeUsercontrol()
        {
            // Clearing the index keeps Activate's early return from firing. Because -1 is normally
            // not associated, Activate falls back to the first associated test, which must exist.
            currentTestIndex = -1;
            Activate(-1);
        }
        public void OnClose()
        {
        }

        /// <summary>
        /// Event is fired when the selee ear is changed
        /// </summary>
        /// <param name="side">New ear side</param>
        public void OnChangeSelectedEar(ZenveNo.GeneralSuiteAndModuleInterface.EarSide side)
        {
            // Controls fixed to one side only record the selected ear. Controls showing Both
            // recolour and load that ear's data line.
            selectedEar = side;
       
            if (this.EarSide != ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Both)
            {
                return;
            }


            if (side == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left)
            {
                lineCurve.Color = Colors.Blue;
                backgroundCurve.Color2 = System.Drawing.Color.FromArgb(30, System.Drawing.Color.Blue);
                panel.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left;
            }
            else
            {
                lineCurve.Color = Colors.Red;
                backgroundCurve.Color2 = System.Drawing.Color.FromArgb(30, System.Drawing.Color.Red);
                panel.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;
            }

            selectedEar = side;
            chart1.UpdateUi();
             // Without an active test there is no stored line to look up.
             if (currentTestIndex < 0)
                return;
            currentDataLine = null;
            // If several lines match the side, the last one is used. With no match,
            // currentDataLine stays null and the graph is cleared.
            foreach (TestDataLine tdl in testDataManager.GetTestData(currentTestIndex).GetTestDataLineList())
            {
                if (side == tdl.earSide)
                {
                    currentDataLine = (ETF2TestDataLine)tdl;
                }
            }
            ReloadData(currentDataLine);
        }

        /// <summary>
        /// Switches the control to a test (or to its first associated test) and reloads the stored
        /// line for the ear side this control shows.
        /// </summary>
        public void Activate(int testIndex)
        {       
            // Repeated calls with the same valid index do nothing; -1 is let through so that
            // startup activation always loads.
            if ((currentTestIndex == testIndex) && (currentTestIndex != -1))
            {
                return;					// abgesehen von der der beim aufstarten von suite (index=-1) reinkommt wird das hier häufig aufgerufen mit dem gleichen testindex -> nichts tun
            }
            // AssociatedTests must hold at least one index for this fallback.
            if (!(AssociatedTests.Contains(testIndex)))
            {
                currentTestIndex = AssociatedTests[0];
            }
            else
            {
                currentTestIndex = testIndex; ;
            }
         
            ZenveNo.GeneralSuiteAndModuleInterface.EarSide oldearside;
            // For Both, the previously selected ear is captured before selectedEar is refreshed
            // from the logic manager on the next line; otherwise the fixed side is used.
            if (earSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Both)
                oldearside = this.selectedEar;
            else
                oldearside = this.earSide;
            selectedEar = logicManager.Earside;

            TestData td = testDataManager.GetTestData(currentTestIndex);
            currentDataLine = null;
            List<TestDataLine> tdll = td.GetTestDataLineList();
            // The last line whose side matches wins; with no match the graph is cleared.
            for (int i = 0; i < tdll.Count; i++)
            {
                if (oldearside == tdll[i].earSide)
                    currentDataLine = (ETF2TestDataLine)tdll[i];
            }
            ReloadData(currentDataLine);
            return;
        }
        public void Deactivate()
        {
        }
        /// <summary>
        /// activated manual easy mode for ToneGenerator
        /// </summary>
        /// <param name="isManual"></param>
        public void SetManualMode(bool isManual)
        {
            return;
        }
		
            
        /// <summary>
        /// sends a string as next command to the current Testprocess
        /// </summary>
        /// <param name="obj"></param>
        public void SendMessageToControls(object obj)
        {
            return;
        }
		
            
        /// <summary>
        /// insert the DoPause methode which was called upon the control from TestForm
        /// </summary>
        /// <param name="testIndex">int for the aktual test</param>
        /// <param name="subtest">the omst subtest</param>
        public void DoPause(int testIndex, int subtest, int value)
        {
            return;
        }
		
            
        /// <summary>
        /// Overrideable Method from Session Observer
        /// </summary>
        public void ShowWarning(int subIndex, string text, int level)
        {
        }
		

        /// <summary>
        /// Only Private Methods which are necessary for internal DisplayWizard-Functions should
        /// be made public
        /// </summary>
        /// <param name="testIndex"></param>
        public void SetTestIndex(int testIndex)
        {
            // Only changes the index for an associated Etf2 test; it does not reload data.
            TestData td = testDataManager.GetTestData(testIndex);
            if (td.TestType == TestType.Etf2)
            {
                if (AssociatedTestsContains(testIndex))
                {
                    this.currentTestIndex = testIndex;
                }
            }
        }
        /// <summary>
        /// global setting changes detected
        /// </summary>
        public void SettingsChanged()
        {
            SetGraphArea();
        }
        
        /// <summary>
        /// to load a new testprogram
        /// </summary>
        /// <param name="selectedTestName"></param>
        public void LoadProtocol(string selectedTestName)
        {
            
        }

        /// <summary>
        /// set up the Graph
        /// </summary>
        void Init()
        {
            // get rid of existing stuff
            DisposeAll();

            // The chart fills its table cell; the fixed location and size stay in effect only
            // until layout docks it.
            chart1 = new ZenveNo.IaGraph.Chart();
            chart1.Dock = DockStyle.Fill;	// noch in einer TableLayoutPanel geparkt
            chart1.BackColor = System.Drawing.Color.Transparent;
            chart1.Location = new System.Drawing.Point(200, 105);
            chart1.Name = "chart1";
            chart1.ShowCoordinateSystems = true;
            chart1.Size = new System.Drawing.Size(258, 172);
            chart1.TabIndex = 0;
            chart1.TitleText = "";

            lineCurve = chart1.NewCurve<LineCurve>();
            textCurve = chart1.NewCurve<TextCurve>();
            textCurve.Font = Font;
            textCurve.TextLabels.Add("");

            // Both curves share one coordinate system, so markers and curve are scaled by the same
            // axes.
            coordinateSystem = chart1.NewCoordinateSystem();
            lineCurve.CoordinateSystem = coordinateSystem;
            textCurve.CoordinateSystem = coordinateSystem;			// notwendig damit TextCurve sich an die Axispositionen im LineCurve anschließt!

            chart1.AddCurve(textCurve);
            chart1.AddCurve(lineCurve);

            // The chart sits in row 0, column 0 and spans all three columns of the table.
            tableLayoutPanel1.Controls.Add(chart1, 0, 0);
            tableLayoutPanel1.SetColumnSpan(chart1, 3);

            // Einstellungen für die X – Achse
            Axis xAxis = coordinateSystem.XAxis;
            xAxis.Min = 0;
            xAxis.SetUnits(Properties.Resources.StringSecondShort, 1);
            xAxis.Logarithmic = false;
            xAxis.LabelFormat = "0";
            xAxis.OrderIndex = -1;
            xAxis.AxisPlacement = ZenveNo.IaGraph.Placement.Bottom;
            xAxis.FloatingAxisLocation = 0.0;
            xAxis.TextPlacement = ZenveNo.IaGraph.Placement.Top;
            strHz = Properties.Resources.StringHz;
            strDaPa = Properties.Resources.StringDapa;
            strShow = Properties.Resources.StringShow;
            strSelectedEar = Properties.Resources.StringSelectedEar;
            // Scrollbars stay hidden until AddLabel adds more rows than fit. A small step is one
            // row: 26 pixels for the large table and 13 for the small one.
            vScrollBar1.Visible = false;
            vScrollBar2.Visible = false;
            vScrollBar1.SmallChange = labelHeight + 2;
            vScrollBar2.SmallChange = slabelHeight - 1;

            // Minimum sizes for the three size classes that GetControlSize chooses from.
            minLarge.Width = 350;
            minLarge.Height = 450;			// breite inkl navibar
            minMedium.Width = 210;
            minMedium.Height = 240;
            minSmall.Width = 100;
            minSmall.Height = 100;

            /// set Context menu of the Graph
            contextMenuStrip1 = new ContextMenuStrip();
            ShowLeftMenuItem = new ToolStripMenuItem();
            ShowRightMenuItem = new ToolStripMenuItem();
            ShowSelectedMenuItem = new ToolStripMenuItem();
            // 302 to 304 keep these items after the per-test items, which start at 101.
            ShowLeftMenuItem.MergeIndex = 302;
            ShowRightMenuItem.MergeIndex = 303;
            ShowSelectedMenuItem.MergeIndex = 304;
            ShowLeftMenuItem.CheckOnClick = false;
            ShowLeftMenuItem.Name = "ShowLeftMenuItem";
            ShowLeftMenuItem.Size = new System.Drawing.Size(167, 22);
            ShowLeftMenuItem.Text = strShow + " " + Properties.Resources.StringLeft.ToLower();
            ShowLeftMenuItem.Click += new System.EventHandler(ShowLeftMenuItem_Click);

            ShowRightMenuItem.CheckOnClick = false;
            ShowRightMenuItem.Name = "ShowRightMenuItem";
            ShowRightMenuItem.Size = new System.Drawing.Size(167, 22);
            ShowRightMenuItem.Text = strShow + " " + Properties.Resources.StringRight.ToLower();
            ShowRightMenuItem.Click += new System.EventHandler(ShowRightMenuItem_Click);

            ShowSelectedMenuItem.CheckOnClick = false;
            ShowSelectedMenuItem.Name = "ShowSelectedMenuItem";
            ShowSelectedMenuItem.Size = new System.Drawing.Size(167, 22);
            ShowSelectedMenuItem.Text = strShow + " " + strSelectedEar;
            ShowSelectedMenuItem.Click += new System.EventHandler(ShowSelectedMenuItem_Click);

            contextMenuStrip1.Items.Add(ShowLeftMenuItem);
            contextMenuStrip1.Items.Add(ShowRightMenuItem);
            contextMenuStrip1.Items.Add(ShowSelectedMenuItem);
           
            frameCurve = chart1.NewCurve<LineCurve>();		// hintergrund ganz am schluss rückseitig zeichnen
            frameCurve.Color = ZenveNo.UI.Colors.BackgroundColorDark;
            frameCurve.CoordinateSystem = coordinateSystem;
            // Added with order 20, while the background below gets -1.
            chart1.AddCurve(20, frameCurve);
          
                
            backgroundCurve = chart1.NewCurve<FilledCurve>();		// hintergrund ganz am schluss rückseitig zeichnen
            backgroundCurve.Color = System.Drawing.Color.Transparent;
            backgroundCurve.Color2 = System.Drawing.Color.Transparent;
            
            backgroundCurve.CoordinateSystem = coordinateSystem;
            chart1.AddCurve(-1, backgroundCurve);

            Size = new System.Drawing.Size(50, 50);			// wird direkt nach der Erzeugung vom TestForm überschrieben ist aber nötig für das funktionieren bei kommender ControlGröße (Anzeige im GlobalForm)
        }

        /// <summary>
        /// prepare graph and internal variables for new testdata
        /// </summary>
        void ResetGraph()
        {
            // ein neuer Test
            lineCurve.DataList.Clear();
            // Red by default, blue when the selected ear is left; this uses the selected ear, not
            // the EarSide property.
            lineCurve.Color = Colors.Red;
            if (selectedEar == EarSide.Left)
            {
                lineCurve.Color = Colors.Blue;
            }
            textCurve.DataList.Clear();
            textCurve.TextLabels.Clear();

            vScrollBar1.Visible = false;
            vScrollBar2.Visible = false;
            // Clears the label rows in both tables. Callers reset labelLines as well, because
            // AddLabel finds earlier labels by index from it.
            panel1.Controls.Clear();
            panel5.Controls.Clear();

            SetGraphArea();
        }

        // suche ersten ETF2, in der Liste der dargestellten Steuerelemente.... wird benutzt um NormalTestSetting-Eigenschaften abzufragen
        private int GetFirstETF2Index()
        {
            // Returns the first associated test that is Etf2, or else the first Etf2 test in the
            // whole test list, or -1 if there is none. SetGraphArea reads its settings from that
            // index.
            TestType th;
            foreach (int index in AssociatedTests)
            {
                th = logicManager.GetTestSettings(index).Testtype;
                if (th == TestType.Etf2)
                {
                    return index;
                }
            }
            // gar nichts gefunden; gibt es in der gesamten Protokoll-Liste einen?
            for (int i = 0; i < TestManager.Instance().TestList.Count; i++)
            {
                if (TestManager.Instance().TestList[i].TestType == TestType.Etf2)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Loads a new dataLine and refreshes all plots
        /// </summary>
        /// <param name="tdl"></param>
        private void ReloadData(ETF2TestDataLine tdl)
        {
            ResetGraph();
            // With no line or no result points, the reset graph is only redrawn.
            if ((tdl == null) || (tdl.ResultData.DataList.Count == 0))
            {
                chart1.UpdateUi();
                return;
            }
            // GetRange gives a new list, so points added live go into that list and not into the
            // stored result.
            lineCurve.DataList = tdl.ResultData.DataList.GetRange(0, tdl.ResultData.DataList.Count);
            labelLines = 0;
            // The loop reads currentDataLine rather than tdl; every caller passes currentDataLine
            // or null, and null has returned above.
            for (int i = 0; i < currentDataLine.TubeOpenList.PointList.Count; i++)
            {
                XYPoint p1 = currentDataLine.TubeOpenList.PointList[i];
                XYPoint p2 = new XYPoint(p1.X, p1.Y);
                // If the closed list is shorter, the open point is copied, so both value columns
                // show the open value.
                if (currentDataLine.TubeClosedList.PointList.Count > i)
                    p2 = currentDataLine.TubeClosedList.PointList[i];
                double p1Level1 = p1.Y;
                double p1Level2 = p2.Y;
                double p1X = p1.X;

                AddLabel(i + 1, p1X, p1Level1, p1Level2);
            }
            chart1.UpdateUi();
            panel1.Update();
            panel5.Update();
        }
        /// <summary>
        /// update the scales of the graph and all datapints
        /// called after a settings change or for initialisation
        /// </summary>
        void SetGraphArea()
        {
            // Defaults used when the settings are not ETF2Settings (including null): 300 daPa and
            // 30 s.
            int p = 300, d = 30;
            TestSettings ts = logicManager.GetTestSettings(GetFirstETF2Index());
            ETF2Settings es = (ts as ETF2Settings);
            if (es != null)
            {
                p = es.StartPressure;
                d = es.TestDuration;
            }
            // The early return also skips the frame, the background and the ear tint below, so
            // those refresh only when the pressure or the duration changes.
            if ((p == startPressure) && (d == testDuration))
            {
                // nothing to do
                return;
            }
            startPressure = p;
            testDuration = d;

            // Integer division; for the defaults xSteps = 30/5 + 1 = 7 and ySteps = 300/50 = 6.
            int xSteps = testDuration / 5 + 1;
            int ySteps = p / 50;
            // graph
            Axis XAxis = lineCurve.CoordinateSystem.XAxis;
            XAxis.ClearLabels();
            // One extra 5-unit step past the duration, e.g. 35 for 30; labels go from 5 to the
            // duration with xSteps - 2 = 5.
            XAxis.Max = testDuration + 5;
            XAxis.AddLabels(5, testDuration, xSteps - 2);			//  default 5.. .maxtime, 5,5 or less labels   
            Axis YAxis = lineCurve.CoordinateSystem.YAxis;
            YAxis.SetUnits("daPa", 1);
            // Positive pressure: the range is -50 to p + 50, e.g. -50 to 350 with 7 labels for p =
            // 300.
            if (p > 0)
            {
                YAxis.Min = -50;
                YAxis.Max = p + 50;
                YAxis.AddLabels(-50, p, ySteps + 1);						// daPa
                YAxis.SetAutoGrid(-50, p, ySteps + 1, LineStyle.Dotted);
            }
            else
            {
                // Negative pressure: ySteps is negative, so -ySteps + 1 is positive. For p = -200:
                // ySteps = -4, the range is -250 to 50, and labels run from -200 to 50 with 5.
                YAxis.Min = p - 50;
                YAxis.Max = 50;
                YAxis.AddLabels(p, 50, -ySteps + 1);						// daPa
                YAxis.SetAutoGrid(p, 50, -ySteps + 1, LineStyle.Dotted);
            }
            XAxis.ClearGridLines();
            // Grid from 0 to the axis maximum with xSteps, e.g. 0 to 35 with 7.
            XAxis.SetAutoGrid(0, testDuration + 5, xSteps, LineStyle.Dotted);	 // 5s
            // frame
            frameCurve.DataList.Clear();
            // The fifth point repeats the first to close the rectangle.
            frameCurve.DataList.Add(new XYPoint(XAxis.Min, YAxis.Max));
            frameCurve.DataList.Add(new XYPoint(XAxis.Min, YAxis.Min));
            frameCurve.DataList.Add(new XYPoint(XAxis.Max, YAxis.Min));
            frameCurve.DataList.Add(new XYPoint(XAxis.Max, YAxis.Max));
            frameCurve.DataList.Add(new XYPoint(XAxis.Min, YAxis.Max)); 
            // background
            backgroundCurve.DataList.Clear();
            // DataList is the top edge and DataList2 the bottom edge of the filled band.
            backgroundCurve.DataList.Add(new XYPoint(XAxis.Min, YAxis.Max));
            backgroundCurve.DataList.Add(new XYPoint(XAxis.Max, YAxis.Max));
            backgroundCurve.DataList2.Clear();
            backgroundCurve.DataList2.Add(new XYPoint(XAxis.Min, YAxis.Min));
            backgroundCurve.DataList2.Add(new XYPoint(XAxis.Max, YAxis.Min));
            // && binds tighter than ||: blue for Left, or for Both with the left ear selected; red
            // for every other case.
            if (EarSide == EarSide.Left || EarSide == EarSide.Both && selectedEar == EarSide.Left)
            {
                backgroundCurve.Color2 = System.Drawing.Color.FromArgb(30, System.Drawing.Color.Blue);
                panel.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left;
            }
            else
            {
                backgroundCurve.Color2 = System.Drawing.Color.FromArgb(30, System.Drawing.Color.Red);
                panel.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;
            }


        }

        /// <summary>
        /// create a Table of xPoints
        /// </summary>
        private void AddLabel(int position, double x, double value1, double value2)
        {
            // Adds one table row (#, value1, value2) to both the large and the small table and,
            // unless isDeferoMode is set, a "#n" marker in the graph.
            XYPoint p;
            if (!isDeferoMode)      // do not show labels in graph area
            {
                textCurve.TextLabels.Add("#" + position);
                if (startPressure > 0)
                {
                    p = new XYPoint(1, 30);
                    // The marker sits at 1 + x/1000 and 30 above value1, capped 10 below the top.
                    // Example: x 5000, value1 200, Max 350 gives (6, 230); value1 330 is capped at
                    // 340.
                    textCurve.DataList.Add(new XYPoint(p.X + x / 1000.0, Math.Min(p.Y + value1, coordinateSystem.YAxis.Max - 10)));


                }
                else
                {
                    p = new XYPoint(1, -30);
                    // For negative pressure the marker sits 30 below value1, kept at least 15
                    // above the bottom of the axis.
                    textCurve.DataList.Add(new XYPoint(p.X + x / 1000.0, Math.Max(p.Y + value1, coordinateSystem.YAxis.Min + 15)));

                }
            }

            // Row offset in the large table, e.g. the third row (labelLines 2) starts at 48
            // pixels.
            int labelY = labelLines * labelHeight;
            Corners leftCorners, rightCorners;
            // A single row gets all four corners rounded.
            if (labelLines == 0)
            {
                leftCorners = Corners.TopLeft | Corners.BottomLeft;
                rightCorners = Corners.TopRight | Corners.BottomRight;		// erste Messung  -> bunte Ecken
            }
			else
			{
                // Each row adds three labels per table in the order #, value1, value2, so j is the
                // previous row's # label and j + 2 its value2 label. Example: labelLines 2 gives j
                // = 3.
                int j = 3*labelLines - 3;
                ZenveNo.UI.Label l1 = (ZenveNo.UI.Label)panel1.Controls[j];
                ZenveNo.UI.Label l2 = (ZenveNo.UI.Label)panel5.Controls[j];
                // When the second row arrives, the first row keeps only its top corners rounded.
                // From the third row on, the previous row becomes square, and the newest row
                // always carries the bottom corners.
                if (labelLines == 1)
                {						// zweite Messung ->
                    l1.RoundCorners = l2.RoundCorners = Corners.TopLeft;		// obere ecken der ersten -> bunt
                    l1 = (ZenveNo.UI.Label)panel1.Controls[j + 2];
                    l2 = (ZenveNo.UI.Label)panel5.Controls[j + 2];						// oben rechts -->weiß
                    l1.RoundCorners = l2.RoundCorners = Corners.TopRight;
                }
                else
                {							// dritte Messung -> recht, rechteckig
                    l1.RoundCorners = l2.RoundCorners = Corners.None;			// oben rechts der letzten -> rechteck
                    l1 = (ZenveNo.UI.Label)panel1.Controls[j + 2];
                    l2 = (ZenveNo.UI.Label)panel5.Controls[j + 2];
                    l1.RoundCorners = l2.RoundCorners = Corners.None;		// alle Ecken weiß
                }
                leftCorners = Corners.BottomLeft;		// dadurch alle gerundet weiß
                rightCorners = Corners.BottomRight;			// alle weiß
			}
            // The same three texts are built twice, once for the large table and once for the
            // small one.
            ZenveNo.UI.Label lb0 = CreateLabel("# " + position.ToString(), System.Drawing.ContentAlignment.MiddleRight, leftCorners);
            ZenveNo.UI.Label lb1, lb2;
            lb1 = CreateLabel(value1.ToString() + " " + strDaPa, System.Drawing.ContentAlignment.MiddleRight, Corners.None);
            lb2 = CreateLabel(value2.ToString() + " " + strDaPa, System.Drawing.ContentAlignment.MiddleRight, rightCorners);

            ZenveNo.UI.Label lb3 = CreateLabel("# " + position.ToString(), System.Drawing.ContentAlignment.MiddleRight, leftCorners);
            ZenveNo.UI.Label lb4, lb5;
            lb4 = CreateLabel(value1.ToString() + " " + strDaPa, System.Drawing.ContentAlignment.MiddleRight, Corners.None);
            lb5 = CreateLabel(value2.ToString() + " " + strDaPa, System.Drawing.ContentAlignment.MiddleRight, rightCorners);

            int labelY2 = labelLines * slabelHeight;
            // Large columns start at 8, 78 and 148 pixels; small ones at 8, 68 and 128.
            lb0.Bounds = new Rectangle(sideMargin, labelY, labelWidth, labelHeight);
            lb1.Bounds = new Rectangle(labelWidth + sideMargin, labelY, labelWidth, labelHeight);
            lb2.Bounds = new Rectangle(2 * labelWidth + sideMargin, labelY, labelWidth, labelHeight);

            lb3.Bounds = new Rectangle(sideMargin, labelY2, slabelWidth, slabelHeight);
            lb4.Bounds = new Rectangle(slabelWidth + sideMargin, labelY2, slabelWidth, slabelHeight);
            lb5.Bounds = new Rectangle(2 * slabelWidth + sideMargin, labelY2, slabelWidth, slabelHeight);
           
            panel1.Controls.Add(lb0);
            panel1.Controls.Add(lb1);
            panel1.Controls.Add(lb2);

            panel5.Controls.Add(lb3);
            panel5.Controls.Add(lb4);
            panel5.Controls.Add(lb5);

            // Checked before labelLines is incremented: the large scrollbar appears with the
            // fourth row (three 24-pixel rows fit in 72), the small one with the third row.
            if (labelLines > 2)				//  breiter 3 labels
            {
                vScrollBar1.Visible = true;
                vScrollBar1.Minimum = panel1.VerticalScroll.Minimum;
                vScrollBar1.Maximum = panel1.VerticalScroll.Maximum;
            }
            if (labelLines > 1)				//  breiter 3 labels
            {
                vScrollBar2.Visible = true;
                vScrollBar2.Minimum = panel5.VerticalScroll.Minimum;
                vScrollBar2.Maximum = panel5.VerticalScroll.Maximum;
            }

            labelLines++;
        }
        private static ZenveNo.UI.Label CreateLabel(string txt, System.Drawing.ContentAlignment align, Corners corners)
        {
            ZenveNo.UI.Label l = new ZenveNo.UI.Label();
            // A trailing space is appended to every label text.
            l.Text = txt + " ";
            l.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            l.TextAlign = align;
            l.RoundCorners = corners;
            l.PaintType = ZenveNo.UI.Label.PaintTypes.TEXT;
            return l;
        }

        void ShowLeftMenuItem_Click(object sender, EventArgs e)
        {
            // The EarSide setter recolours the background and updates the menu checks.
            EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left;
        }
        void ShowRightMenuItem_Click(object sender, EventArgs e)
        {
            EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;
        }
        void ShowSelectedMenuItem_Click(object sender, EventArgs e)
        {
            EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Both;
        }
        void UpdateTitleHeader()
        {
            panel.Heading = Properties.Resources.ETFPerforated;
        }

        void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            // The Scroll event's new value moves the large table directly.
            panel1.VerticalScroll.Value = e.NewValue;
        }

        void vScrollBar2_ValueChanged(object sender, EventArgs e)
        {
            ScrollBar sb = (ScrollBar)sender;
            // The small table follows the scrollbar through its ValueChanged event.
            panel5.VerticalScroll.Value = sb.Value;
        }
		
            
        private void ToynbeeControl_Resize(object sender, EventArgs e)
        {
            ResizeControl(false);				// forcerefresh=false
            // Places the scrollbar panel over the last 20 pixels of the large table, the extra
            // width that ResizeControl adds.
            panel2.Location = new System.Drawing.Point(panel1.Location.X + panel1.Width - 20, 0);
            panel2.Height = panel1.Height;
        }
        private void ResizeControl(bool forcerefresh)
        {
            // Layout changes only when the size class changes or a refresh is forced; the Small
            // class changes nothing.
            TitanControlSize cs = GetControlSize();
            if ((controlSize != cs) || forcerefresh)
            {
                controlSize = cs;
                this.SuspendLayout();
                if (cs == TitanControlSize.Large)
                {
                    // Large shows the three-row large table in row 1 and hides row 2; the width is
                    // 3*70 + 2*8 + 20 = 246 pixels.
                    tableLayoutPanel1.RowStyles[1].Height = 3 * labelHeight;
                    tableLayoutPanel1.RowStyles[2].Height = 0;
                    panel1.Height = panel2.Height = 3 * labelHeight;
                    panel1.Top = panel2.Top = 0;
                    panel1.Visible = panel2.Visible = true;
                    panel1.Width = 3 * labelWidth + 2 * sideMargin + 20;
                }
                if (cs == TitanControlSize.Medium)
                {
                    // Medium hides the large table and gives row 2 two small rows, 28 pixels.
                    tableLayoutPanel1.RowStyles[1].Height = 0;
                    tableLayoutPanel1.RowStyles[2].Height = 2 * slabelHeight;
                    panel5.Height = 30;
                    panel5.Top = 0;
                }
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Load or reset all control settings based on the given values
        /// </summary>
        /// <param name="settings">control settings to apply</param>
        public void SetControlSettings(ControlSettings settings)
        {
            try
            {
                // showLeft is checked before showRight, and if neither is set Both is used;
                // showSelected is not read. Settings of another type are ignored and leave the
                // control unchanged.
                ETF2ControlSettings ets = (ETF2ControlSettings)settings;
                if (ets.showLeft)
                {
                    this.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left;
                }
                else if (ets.showRight)
                {
                    this.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;
                }
                else 
                {
                    this.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Both;
                }
                AssociatedTests = ets.AssociatedTests;
            }
            catch (InvalidCastException)
            {
            }
        }

        /// <summary>
        /// Create the control settings to be exported
        /// </summary>
        /// <returns>Control settings</returns>
        public ControlSettings GetControlSettings()
        {
            // Exactly one of the three flags is true, matching the current ear side.
            ETF2ControlSettings settings = new ETF2ControlSettings();
            settings.showLeft = this.EarSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left;
            settings.showRight = this.EarSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;
            settings.showSelected = this.EarSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Both;
            settings.AssociatedTests = this.AssociatedTests;
            return settings;
        }
        public override void InvalidateAll()
        {
            chart1.InvalidateAll();
        }


        ZenveNo.GeneralSuiteAndModuleInterface.EarSide earSide;
        public ZenveNo.GeneralSuiteAndModuleInterface.EarSide EarSide
        {
            get
            {
                return earSide;
            }
            set
            {
                // Does nothing when the value is unchanged, so the tint and menu checks are only
                // updated on a real change.
                if (this.earSide != value)
                {
                    this.earSide = value;
                    this.panel.EarSide = value;
                    if (!isLoadedByDisplayWizard)
                    {
                        // Outside the DisplayWizard, Both takes blue or red from the selected ear,
                        // the same rule as in SetGraphArea.
                        if (value == EarSide.Left || value == EarSide.Both && selectedEar == EarSide.Left)
                        {
                            this.backgroundCurve.Color2 = System.Drawing.Color.FromArgb(30, System.Drawing.Color.Blue);
                        }
                        else
                        {
                            this.backgroundCurve.Color2 = System.Drawing.Color.FromArgb(30, System.Drawing.Color.Red);
                        }
                    }
                    else
                    {
                        switch (value)
                        {
                            case ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left:
                                this.backgroundCurve.Color2 = System.Drawing.Color.FromArgb(30, System.Drawing.Color.Blue);
                                break;
                            case ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right:
                                this.backgroundCurve.Color2 = System.Drawing.Color.FromArgb(30, System.Drawing.Color.Red);
                                break;
                            case ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Both:
                                this.backgroundCurve.Color2 = System.Drawing.Color.FromArgb(30, System.Drawing.Color.Gray);
                                break;
                        }
                    }
                    chart1.UpdateUi();
                    this.ShowSelectedMenuItem.Checked = (value == EarSide.Both);
                    this.ShowLeftMenuItem.Checked = (value == EarSide.Left);
                    this.ShowRightMenuItem.Checked = (value == EarSide.Right);
                }
            }
        }

        /// <summary>
        /// Executed after a pressure measurement is ready
        /// we do not display these values here
        /// </summary>
        /// <param name="testIndex">index of test in TestData</param>
        /// <param name="subIndex">index of the subtest in TestDataLine</param>
        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
        }

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The curves are freed after base disposal; the chart and coordinate system are only
            // set to null.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            // The curves are disposed after the base disposal and then released by setting them to
            // null. A finalizer leaves them to their own.
            if (disposing)
                DisposeAll();
            this.textCurve = null;
            this.lineCurve = null;
            this.frameCurve = null;
            this.backgroundCurve = null;
            this.chart1 = null;
            this.coordinateSystem = null;
        }
        /// <summary>
        /// Also called from Init before new curves are made; on the first call every curve is null
        /// and nothing is disposed.
        /// </summary>
        private void DisposeAll()
        {
            if (lineCurve != null)
            {
                lineCurve.Dispose();
            }
            if (this.frameCurve != null)
            {
                this.frameCurve.Dispose();
            }
            if (this.backgroundCurve != null)
            {
                this.backgroundCurve.Dispose();
            }
            if (this.textCurve != null)
            {
                this.textCurve.Dispose();
            }
        }
        #endregion

        #region Component Designer generated code
		private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
		private ZenveNo.UI.Panel panel2;
		private ZenveNo.UI.Panel panel1;
		private ZenveNo.UI.VScrollBar vScrollBar1;
		private ZenveNo.UI.Panel panel3;
		private ZenveNo.UI.Panel panel4;
		private ZenveNo.UI.Panel panel5;
		private ZenveNo.UI.Panel panel6;
		private ZenveNo.UI.VScrollBar vScrollBar2;
		private System.ComponentModel.IContainer components;
        private ContextMenuStrip contextMenuStrip1;
        private PanelWithHeadline panel; 
        /// <summary>
        /// Builds the table: row 0 receives the chart in Init, row 1 holds panel3 with the large
        /// table (panel1) and its scrollbar panel (panel2), and row 2 holds panel4 with the small
        /// table (panel5) and its scrollbar panel (panel6). The associated test list is read from
        /// the resources, and Resize is wired to the layout handler.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ETF2Control));
			this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
			this.panel4 = new ZenveNo.UI.Panel();
			this.panel6 = new ZenveNo.UI.Panel();
			this.vScrollBar2 = new ZenveNo.UI.VScrollBar();
			this.panel5 = new ZenveNo.UI.Panel();
			this.panel3 = new ZenveNo.UI.Panel();
			this.panel2 = new ZenveNo.UI.Panel();
			this.vScrollBar1 = new ZenveNo.UI.VScrollBar();
			this.panel1 = new ZenveNo.UI.Panel();
			this.tableLayoutPanel1.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel6.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			// Row and column styles stand here: the code sizes them by index.
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 72F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
			this.tableLayoutPanel1.Controls.Add(this.panel4, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.panel3, 1, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.panel6);
			this.panel4.Controls.Add(this.panel5);
			resources.ApplyResources(this.panel4, "panel4");
			this.panel4.Name = "panel4";
			// 
			// panel6
			// 
			resources.ApplyResources(this.panel6, "panel6");
			this.panel6.Controls.Add(this.vScrollBar2);
			this.panel6.Name = "panel6";
			// 
			// vScrollBar2
			// 
			this.vScrollBar2.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.vScrollBar2, "vScrollBar2");
			this.vScrollBar2.ForeColor = System.Drawing.Color.White;
			this.vScrollBar2.LargeChange = 30;
			this.vScrollBar2.Name = "vScrollBar2";
			this.vScrollBar2.PaintType = ZenveNo.UI.VScrollBar.PaintTypes.Transparent;
			this.vScrollBar2.SmallChange = 30;
			this.vScrollBar2.TabStop = true;
			this.vScrollBar2.ValueChanged += new System.EventHandler(this.vScrollBar2_ValueChanged);
			// 
			// panel5
			// 
			resources.ApplyResources(this.panel5, "panel5");
			this.panel5.Name = "panel5";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.panel2);
			this.panel3.Controls.Add(this.panel1);
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Name = "panel3";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.vScrollBar1);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// vScrollBar1
			// 
			this.vScrollBar1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.vScrollBar1, "vScrollBar1");
			this.vScrollBar1.ForeColor = System.Drawing.Color.White;
			this.vScrollBar1.LargeChange = 30;
			this.vScrollBar1.Name = "vScrollBar1";
			this.vScrollBar1.PaintType = ZenveNo.UI.VScrollBar.PaintTypes.Transparent;
			this.vScrollBar1.SmallChange = 30;
			this.vScrollBar1.TabStop = true;
			this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// ETF2Control
			// 
			this.AssociatedTests = ((System.Collections.Generic.List<int>)(resources.GetObject("$this.AssociatedTests")));
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.tableLayoutPanel1);
			resources.ApplyResources(this, "$this");
			this.Name = "ETF2Control";
			this.Resize += new System.EventHandler(this.ToynbeeControl_Resize);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
        #endregion

    }
}
