/*
 * Plots the phase result of a swept probe tone test as one red (left) or blue (right) line over a
 * shaded normative band, in a chart docked inside groupBox1. The constructor runs
 * InitializeComponent and then Init, which builds the chart, the line curve, two fill curves and a
 * replacement context menu. During a run, OnStartTest records the test index and ear,
 * OnSubTestStart picks the data line and clears the curve, OnDataReady appends one point at a
 * time, and OnSubTestDone stops the appending. Activate and OnChangeSelectedEar instead rebuild
 * the whole curve from stored test data, and ScaleGraph sets the axes from the settings of the
 * first associated swept probe test.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DisplayWizard;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZenveNo.UI;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ImpUIControls.Properties;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;

namespace ImpUIControls
{
	/// <summary>
	/// Graph control showing the phase results of a swept probe tone test.
	/// </summary>
    public partial class SweptProbeControl : TitanUserControl, IDockingControl, ISessionObserver, ISettingObserver, ControlTransferInterface
	{
		#region RandomStuff

        /// <summary>
        /// Fill curves for the normative band: Init adds fCurve1 to the chart, while DrawNormArea
        /// adds fCurve2 only when it draws the two areas outside the interval.
        /// </summary>
        private FilledCurve fCurve1, fCurve2;
		private LogicManager logicManager = LogicManager.Instance();
		private IContainer components;
		/// <summary>
		/// Gate for OnDataReady; OnSubTestStart sets it for subtest 1 of a running associated test,
		/// and OnSubTestDone clears it for subtest 1.
		/// </summary>
		private bool runThisTest;
        private bool isLoadedByDisplayWizard;
		private bool isInManualMode;
		private TestDataManager testDataManager = TestDataManager.Instance();
		#endregion
		#region Own Variables

		/// <summary>
		/// Stays -1 until Activate or an associated OnStartTest sets it; OnChangeSelectedEar
		/// returns early while it is negative.
		/// </summary>
		private int currentTestIndex = -1;
        /// <summary>
        /// Source of every plotted point, read through ResultData.DataList for X and GetPhase for
        /// Y.
        /// </summary>
        private TympanometryTestDataLine currentDataLine;
		private LineCurve lineCurve;
		private CoordinateSystem coordinateSystem;
		private Chart chart1 = new Chart();
		private bool showLeft, showRight;
		/// <summary>
		/// Bounds of the normative interval in x-axis units; DrawNormArea reads them when it runs.
		/// </summary>
		private double normXMin = 0.2, normXMax = 0.6;
		/// <summary>
		/// Alpha 50 of 255 keeps the normative fill translucent over the grid and curve.
		/// </summary>
		private Color normColor = Color.FromArgb(50,200,200,200);
		private string strShow, strHz, strDaPa, strLeft, strRight;
        private string strSelectedEar;
		/// <summary>
		/// True from an associated OnStartTest until OnTestDone; OnSubTestStart does nothing while
		/// it is false.
		/// </summary>
		private bool currentTestIsRunning;
		// Use these to construct a menu strip
		private ToolStripMenuItem ShowLeftMenuItem, ShowRightMenuItem, ShowSelectedMenuItem;
		private ContextMenuStrip contextMenuStrip1;
		/// <summary>
		/// The menu handlers keep exactly one of showSelected, showLeft and showRight true; with
		/// showSelected false, OnChangeSelectedEar ignores ear changes.
		/// </summary>
		private bool showSelected = true;

        public double NormMinimum
        {
            set
            {
                normXMin = value;
            }
        }
        public double NormMaximum
        {
            set
            {
                normXMax = value;
            }
        }

		#endregion
		#region Constructor
		/// <summary>
		/// Default constructor 
		/// </summary>
		public SweptProbeControl()
		{
			//
			// The InitializeComponent() call is required for Windows.Forms designer support.
			//
			testType = TestType.SweptProbeTone;
			currentTestIsRunning = false;
			// InitializeComponent must come first, because it creates groupBox1, and Init adds the
			// chart to groupBox1.
			InitializeComponent();
			Init();
			Name = ImpConstants.SweptProbeToneControlName;
		}
		#endregion
		#region IDockingControl
		/// <summary>
		/// Ok
		/// </summary>
		/// <returns></returns>
		public UserControl Create()
		{
			// override with your dialog class
            return new SweptProbeControl();
		}
		/// <summary>
		/// Ok
		/// </summary>
		/// <returns></returns>
		public System.Drawing.Size GetDefaultSize()
		{
            return new System.Drawing.Size(50, 100);
		}

        public DockStyle GetDockStyle()
        {
            return this.Dock;
        }
		/// <summary>
		/// Ok
		/// </summary>
		/// <param name="testes"></param>
        public void LoadedByDisplayWizard(List<TestEntry> testes)
        {
            // The title is worked out before isLoadedByDisplayWizard is set, so on this call the
            // showSelected case still names the current ear.
            UpdateTitleHeader();
            isLoadedByDisplayWizard = true;
            // Switches the control to the strip that Init built; UnloadedByDisplayWizard sets it
            // back to null.
            ContextMenuStrip = contextMenuStrip1;
            ShowLeftMenuItem.Checked = showLeft;
            ShowRightMenuItem.Checked = showRight;
            ShowSelectedMenuItem.Checked = showSelected;

            // Each call appends a separator and one item per matching test to the same strip, and
            // nothing here removes items from earlier calls.
            ContextMenuStrip.Items.Add(new ToolStripSeparator());
            bool firsttime = false;
            // An empty association list is read as all tests, so every matching entry below is
            // associated and its item starts checked.
            if (AssociatedTests.Count == 0)
            {
                // Means all tests
                firsttime = true;
            }

			// tasnum counts every entry, matching or not, so Tag and MergeIndex follow the
			// position in the full list; with entries of another type, then swept probe, then
			// swept probe, the two items get Tags 1 and 2 and MergeIndex 102 and 103.
			int tasnum = 0;
			foreach (TestEntry te in testes)
			{
				if ((int)te.testType == (int)testType)
				{
				 	if (firsttime)
						AssociateWithTest(tasnum);
                    string mess = ImpUIControls.Properties.Resources.StringShowFrom + " " + te.testName;
					ToolStripMenuItem PTMenuItem =
						new ToolStripMenuItem(mess);
                    PTMenuItem.CheckOnClick = true;
                    PTMenuItem.Checked = false;
					if (AssociatedTestsContains(tasnum))
						PTMenuItem.Checked = true;
					PTMenuItem.MergeIndex = 101+tasnum;
					PTMenuItem.Tag = tasnum;
                    ContextMenuStrip.Items.Add(PTMenuItem);
					PTMenuItem.Click += new System.EventHandler(this.DWAssociateTest_Click);
				}
				tasnum++;
			}
        }
		/// <summary>
		/// Ok
		/// </summary>
		public void UnloadedByDisplayWizard()
		{
            isLoadedByDisplayWizard = false;
            ContextMenuStrip = null;
		}
		/// <summary>
		/// Ok
		/// </summary>
		/// <returns></returns>
		public IDockingControl Clone()
		{
			// unlikely we ever want to clone this one. 
			return new SweptProbeControl()
			{
				showSelected = this.showSelected,
				showLeft = this.showLeft,
				showRight = this.showRight,
                AssociatedTests = this.AssociatedTests
			};
		}
		#endregion
		#region ISessionObserver
		/// <summary>
		/// Ok
		/// </summary>
        public void OnStartTest(int testIndex, int subIndex)
        {
            // Tests not associated leave currentTestIsRunning unchanged, so a following
            // OnSubTestStart is ignored unless a run was already marked.
            if (!AssociatedTestsContains(testIndex))
                return;

			currentTestIsRunning = true;
			currentTestIndex = testIndex;

            // switch graph corr to correct ear
            selectedEar = logicManager.Earside;
            // Red is the default and blue is for the right ear; ReloadData, ResetGraph and
            // OnChangeSelectedEar use the same rule.
            lineCurve.Color = Color.Red;
            if (selectedEar == EarSide.Right)
                lineCurve.Color = Color.Blue;
        }

        public void OnDataReady(int p)
        {
			if (!runThisTest)
				return;

            // Returns on an empty list; otherwise p is a one-based count, so p = 3 plots
            // DataList[2]. X is divided by 1000 to match the x axis, which is labelled in kHz.
            if (currentDataLine.ResultData.DataList.Count - 1 < 0)
                return;
            XYPoint point = new XYPoint(currentDataLine.ResultData.DataList[p-1].X/1000,
                currentDataLine.ResultData.GetPhase(p-1));
            
            lineCurve.DataList.Add(point);
            chart1.UpdateUi();
            // After each point and redraw, the calling thread pauses for 100 ms.
            Thread.Sleep(100);
        }
        /// <summary>
		/// Ok
		/// </summary>
		public void OnTestDone(int testIndex, int subIndex)
		{
			currentTestIsRunning = false;
		}
		/// <summary>
		/// Ok
		/// </summary>
		public void OnTestChange(int testIndex)
		{
		}
		/// <summary>
		/// Ok
		/// </summary>
		public void ClearControl(int testIndex, int subIndex)
		{
		}

        public void OnSettingsChanged(int testIndex, int subIndex)
        {
            ScaleGraph();
        }


		/// <summary>
		/// Ok
		/// </summary>
		public void OnSubTestDone(int subIndex)
		{
			// Only subtest 1 closes the gate; ends of other subtests leave runThisTest as it is.
			if (subIndex == 1)
				runThisTest = false;
		}
		/// <summary>
		/// Ok
		/// </summary>
        public void OnSubTestStart(int subIndex)
        {
            // Both conditions are needed: an associated test must be running, and only subtest 1
            // is plotted.
            if (!currentTestIsRunning) return;
            if (subIndex != 1 ) return;
            runThisTest = true;
            // The data line is picked with currentTestIndex, which is set by Activate and
            // OnStartTest, and with the ear read in OnStartTest.
            currentDataLine = (((SweptProbeToneTestData)testDataManager.GetTestData(currentTestIndex)).
            GetTestDataLine(subIndex, selectedEar));
            // Clears earlier points so the curve holds only data from this subtest.
            lineCurve.DataList.Clear();
		}
		#endregion
		#region Standard stuff
		/// <summary>
		/// Ok
		/// </summary>
		public void InitializeUsercontrol()
		{
		}
		/// <summary>
		/// Ok
		/// </summary>
		public void OnClose()
		{
		}
        #endregion

		#region IUserControl stuff
        public void OnChangeSelectedEar(EarSide side)
        {
            // When showSelected is false the ear is not stored and the curve is left as it is.
            if (!showSelected)
                return;
            // The ear is stored even when no test is active, so later colour and title choices
            // already use it.
            selectedEar = side;
            if (currentTestIndex < 0)
                return;

            lineCurve.Color = Color.Red;
            if (side == EarSide.Right)
                lineCurve.Color = Color.Blue;
            // Only a six-line list changes the data line, index 2 for the right ear and 3 for the
            // left; with any other count, currentDataLine keeps its previous value.
            List<TestDataLine> list = testDataManager.GetTestData(currentTestIndex).GetTestDataLineList();
            // correct early phase avg line needs to be selected.
            if (side == EarSide.Right && list.Count == 6)
                currentDataLine = (TympanometryTestDataLine)list[2];
            if (side == EarSide.Left && list.Count == 6)
                currentDataLine = (TympanometryTestDataLine)list[3];
             
            // Rebuilds the whole curve from the chosen line rather than appending.
            ReloadData(currentDataLine);
        }

        /// <summary>
		/// Ok
		/// </summary>
        /// <param name="testIndex"></param>
        public void Activate(int testIndex)
        {
            // We need to get the ear here whenever we activate this control
            selectedEar = logicManager.Earside;
            // Stored before use so that later OnStartTest, OnSubTestStart and OnChangeSelectedEar
            // calls work on this test.
            currentTestIndex = testIndex;
            List<TestDataLine> list = testDataManager.GetTestData(testIndex).GetTestDataLineList();
            // correct early phase avg line needs to be selected.
            if (selectedEar == EarSide.Right && list.Count == 6)
                currentDataLine = (TympanometryTestDataLine)list[2];
            if (selectedEar == EarSide.Left && list.Count == 6)
                currentDataLine = (TympanometryTestDataLine)list[3];
			// Axes are set before the data is reloaded and the title is changed to match the ear
			// read above.
			ScaleGraph();
			ReloadData(currentDataLine);
			UpdateTitleHeader();
        }

		/// <summary>
		/// Ok
		/// </summary>
		public void Deactivate()
		{
		}

        /// <summary>
        /// Ok
        /// </summary>
        /// <param name="isManual"></param>
        public void SetManualMode(bool isManual)
		{
			isInManualMode = isManual;
		}

		public void SendMessageToControls(object obj)
		{
		}

		public void DoPause(int testIndex, int subtest, int value)
		{
		}

		public void ShowWarning(int subIndex, string text, int level)
		{
		}

		public void SetTestIndex(int testIndex)
		{
		}

		public void SettingsChanged()
		{
            ScaleGraph();
		}

		public void LoadProtocol(string selectedTestName)
		{
		}
		#endregion
		#region Graph
		/// <summary>
		/// A null line only clears the graph. Both callers pass currentDataLine, which the loop
		/// reads directly.
		/// </summary>
		private void ReloadData(TympanometryTestDataLine tdl)
		{
			ResetGraph();
            if (tdl == null)
				return;
            // Rebuilds every point from index 0, with X divided by 1000 and Y from GetPhase(i),
            // the same mapping as OnDataReady.
            for (int i = 0; i < currentDataLine.ResultData.DataList.Count; i++)
            {
                XYPoint point = new XYPoint(currentDataLine.ResultData.DataList[i].X/1000,
                    currentDataLine.ResultData.GetPhase(i));
                lineCurve.DataList.Add(point);
            }
            lineCurve.Color = Color.Red;
            if (selectedEar == EarSide.Right)
                lineCurve.Color = Color.Blue;
            chart1.UpdateUi();
		}

		/// <summary>
		/// Empties the curve and sets its colour from selectedEar, then redraws.
		/// </summary>
		private void ResetGraph()
		{
			lineCurve.DataList.Clear();
			// also reset color of line
			lineCurve.Color = Color.Red;
			if (selectedEar == EarSide.Right)
				lineCurve.Color = Color.Blue;
			chart1.UpdateUi();
		}
        /// <summary>
        /// Walks AssociatedTests in order and returns the first index whose logic manager settings
        /// are swept probe tone, or -1 if none are.
        /// </summary>
        private int GetFirstTestIndex()
        {
            foreach (int testIndex in AssociatedTests)
            {
                if (logicManager.GetTestSettings(testIndex).Testtype == TestType.SweptProbeTone)
                    return testIndex;
            }
            return -1;
        }

		private void ScaleGraph()
		{
            // With no associated tests the axes keep the layout that Init set.
            if (AssociatedTests.Count == 0)
				return;
            SweptProbeToneSettings sptSettings = 
                (SweptProbeToneSettings)GetSettings(GetFirstTestIndex());
            // Null when neither settings source has the test or its type is not swept probe tone;
            // the axes are then left unchanged.
            if (sptSettings == null)
                return;

			Axis xAxis = coordinateSystem.XAxis;
			xAxis.ClearLabels();
			xAxis.SetUnits("kHz", 1);
			xAxis.LabelFormat = "0";
            // Octave tones get a logarithmic 0.2 to 10 axis; any other interval gets a linear 0 to
            // 2.5 axis with custom labels at 0.2, 0.5 and 1.5.
            if (sptSettings.SweptProbeToneFreqInterval == SweptProbeToneFreqInterval.OctaveTones)
			{
				xAxis.Logarithmic = true;
				xAxis.Min = 0.2;
				xAxis.Max = 10;
				xAxis.SetAutoGrid(0.2,10,9,(LineStyle)0x11111111);
				xAxis.AddLabels(1,10,3);
			}
			else
			{
				xAxis.Logarithmic = false;
				xAxis.Min = 0;
				xAxis.Max = 2.5;
				xAxis.SetAutoGrid(0.1,0.4,3,(LineStyle)0x11111111);
                xAxis.AddCustomLabel(0.2, "0.2");
                xAxis.AddCustomLabel(0.5, "0.5");
                xAxis.AddCustomLabel(1.5, "1.5");
                xAxis.AddLabels(1, 2, 1);
			}
			xAxis.OrderIndex = -1;
			xAxis.AxisPlacement = Placement.Bottom;
			xAxis.FloatingAxisLocation = 0;

			Axis yAxis = coordinateSystem.YAxis;

			yAxis.TextPlacement = Placement.Right;
			yAxis.TextPlacementSide = Placement.Right;
			yAxis.LabelFormat = "0";
			yAxis.SetUnits("mmho", 1);
			yAxis.AxisPlacement = Placement.Left;
			yAxis.FloatingAxisLocation = 0;
			// The range runs 0.5 past the outermost labels at -3 and 3, whereas Init uses exactly
			// -3 to 3.
			yAxis.Min = -3.5;
			yAxis.Max = 3.5;
            yAxis.AddLabels(-3, 3, 6);
			yAxis.SetAutoGrid(-3,3,6,(LineStyle)0x11111111);
		} // ScaleGraph		
		/// <summary>
		/// Prepare graph. Add a normative area. 
		/// </summary>
		private void Init()
		{
			groupBox1.Controls.Add(chart1);
			chart1.Dock = DockStyle.Fill;
			// The curve starts with a single point at (0, 0), which stays until the first
			// ResetGraph or OnSubTestStart clears it.
			lineCurve = chart1.NewCurve<LineCurve>();
			lineCurve.DataList.Add(new XYPoint(0.0,0.0));
			coordinateSystem = chart1.NewCoordinateSystem();
			lineCurve.CoordinateSystem = coordinateSystem;
			chart1.AddCurve(lineCurve);
			{
				Axis xAxis = coordinateSystem.XAxis;
				xAxis.Logarithmic = false;
				xAxis.Min = 0;
				xAxis.Max = 2.5;
				xAxis.LabelFormat = "0";
				xAxis.SetAutoGrid(0, 2, 4, (LineStyle)0x11111111);
				xAxis.AddLabels(0, 2, 0);
				xAxis.OrderIndex = -1;
				xAxis.AxisPlacement = Placement.Bottom;
				xAxis.FloatingAxisLocation = 0;
			}
			{
				Axis yAxis = coordinateSystem.YAxis;

				yAxis.TextPlacement = Placement.Right;
				yAxis.TextPlacementSide = Placement.Right;
				yAxis.LabelFormat = "0";
				yAxis.SetUnits("mmho", 1);
				yAxis.AxisPlacement = Placement.Left;
				yAxis.FloatingAxisLocation = 0;
				yAxis.Min = -3;
				yAxis.Max = 3;
				yAxis.AddLabels(-3, 3, 6);
				yAxis.SetAutoGrid(-3, 3, 6, (LineStyle)0x11111111);
			
			}
			// Created after the axes are set, so DrawNormArea below reads x 0 to 2.5 and y -3 to
			// 3; with default bounds it shades 0 to 0.2 and 0.6 to 2.5. Later changes to the axes
			// by ScaleGraph do not reshape these fills.
			fCurve1 = chart1.NewCurve<FilledCurve>();
			fCurve2 = chart1.NewCurve<FilledCurve>();
			fCurve1.CoordinateSystem = coordinateSystem;
			fCurve2.CoordinateSystem = coordinateSystem;
			chart1.AddCurve(fCurve1);
			Name = ImpConstants.SweptProbeToneControlName;
            chart1.TitleText = "";
			DrawNormArea(false);
			strLeft = ImpUIControls.Properties.Resources.StringLeft;
            strRight = ImpUIControls.Properties.Resources.StringRight;
            strHz = ImpUIControls.Properties.Resources.StringHz;
            strDaPa = ImpUIControls.Properties.Resources.StringDapa;
            strShow = ImpUIControls.Properties.Resources.StringShow;
            strSelectedEar = ImpUIControls.Properties.Resources.StringSelectedEar;
			// Prepare contextMenuStrip1
			contextMenuStrip1 = new ContextMenuStrip();
			ShowLeftMenuItem = new ToolStripMenuItem();
			ShowRightMenuItem = new ToolStripMenuItem();
			ShowSelectedMenuItem = new ToolStripMenuItem();
			// Kept apart from the per-test items, whose MergeIndex starts at 101.
			ShowLeftMenuItem.MergeIndex = 302;
			ShowRightMenuItem.MergeIndex = 303;
			ShowSelectedMenuItem.MergeIndex = 304;
			ShowLeftMenuItem.CheckOnClick = true;
			ShowLeftMenuItem.Checked = showLeft;
			ShowLeftMenuItem.Name = "ShowLeftMenuItem";
			ShowLeftMenuItem.Size = new Size(167, 22);
			ShowLeftMenuItem.Text = strShow+" "+strLeft;
			ShowLeftMenuItem.Click += new EventHandler(ShowLeftMenuItem_Click);
			ShowRightMenuItem.CheckOnClick = true;
			ShowRightMenuItem.Checked = showRight;
			ShowRightMenuItem.Name = "ShowRightMenuItem";
			ShowRightMenuItem.Size = new Size(167, 22);
			ShowRightMenuItem.Text = strShow+" "+strRight;
			ShowRightMenuItem.Click += new EventHandler(ShowRightMenuItem_Click);
			ShowSelectedMenuItem.CheckOnClick = true;
			ShowSelectedMenuItem.Checked = showSelected;
			ShowSelectedMenuItem.Name = "ShowSelectedMenuItem";
			ShowSelectedMenuItem.Size = new Size(167, 22);
			ShowSelectedMenuItem.Text = strShow + " " + strSelectedEar;
			ShowSelectedMenuItem.Click += new EventHandler(ShowSelectedMenuItem_Click);

			contextMenuStrip1.Items.Add(ShowLeftMenuItem);
			contextMenuStrip1.Items.Add(ShowRightMenuItem);
			contextMenuStrip1.Items.Add(ShowSelectedMenuItem);
		}

		/// <summary>
		/// Each handler sets one flag, syncs all three check marks and updates the title; the curve
		/// itself is not reloaded.
		/// </summary>
		private void ShowSelectedMenuItem_Click(object sender, EventArgs e)
		{
			showSelected = true;
			showLeft = false;
			showRight = false;
			ShowSelectedMenuItem.Checked = showSelected;
			ShowLeftMenuItem.Checked = showLeft;
			ShowRightMenuItem.Checked = showRight;
			UpdateTitleHeader();
		}

		private void ShowRightMenuItem_Click(object sender, EventArgs e)
		{
			showSelected = false;
			showLeft = false;
			showRight = true;
			ShowSelectedMenuItem.Checked = showSelected;
			ShowLeftMenuItem.Checked = showLeft;
			ShowRightMenuItem.Checked = showRight;
			UpdateTitleHeader();
		}

		private void ShowLeftMenuItem_Click(object sender, EventArgs e)
		{
			showSelected = false;
			showLeft = true;
			showRight = false;
			ShowSelectedMenuItem.Checked = showSelected;
			ShowLeftMenuItem.Checked = showLeft;
			ShowRightMenuItem.Checked = showRight;
			UpdateTitleHeader();
		}

		/// <summary>
		/// Later checks override earlier ones, and &amp;&amp; binds tighter than ||; with
		/// showSelected true under the display wizard the title always shows strSelectedEar.
		/// </summary>
		private void UpdateTitleHeader()
		{
			string whichEar = strSelectedEar;
			if (showLeft || showSelected && selectedEar == EarSide.Left)
				whichEar = strLeft;
            if (showRight || showSelected && selectedEar == EarSide.Right)
				whichEar = strRight;
			if (showSelected && isLoadedByDisplayWizard)
				whichEar = strSelectedEar;

			groupBox1.Text = "Swept probe tone" + "  " + whichEar;
		}
		
		/// <summary>
		/// Draws the normative area between normXMin and normXMax over the full
		/// vertical range, either as the area inside the interval or as the two
		/// areas outside it.
		/// </summary>
		/// <param name="inside">true to fill the area inside the interval</param>
		private void DrawNormArea(bool inside)
		{
            // Both fill curves share the translucent norm colour.
            fCurve1.Color = fCurve2.Color = normColor;

            Axis xAxis = coordinateSystem.XAxis;
            Axis yAxis = coordinateSystem.YAxis;

			// Removing fCurve2 first means inside mode leaves only fCurve1, and outside mode does
			// not add fCurve2 twice.
			chart1.RemoveCurve(fCurve2);
			if(inside)
			{
				fCurve1.DataList.Clear();
				fCurve1.DataList2.Clear();
				// DataList is the top edge at yAxis.Max and DataList2 the bottom edge at
				// yAxis.Min; the fill lies between them.
				fCurve1.DataList.Add(new XYPoint(normXMin, yAxis.Max));
				fCurve1.DataList.Add(new XYPoint(normXMax, yAxis.Max));
				fCurve1.DataList2.Add(new XYPoint(normXMin, yAxis.Min));
				fCurve1.DataList2.Add(new XYPoint(normXMax, yAxis.Min));
			}

			else
			{
                // fCurve1 covers from the x minimum to normXMin and fCurve2 from normXMax to the x
                // maximum, each over the full y range.
                fCurve1.DataList.Clear();
                fCurve2.DataList.Clear();
                fCurve1.DataList2.Clear();
                fCurve2.DataList2.Clear();
                fCurve1.DataList.Add(new XYPoint(xAxis.Min,yAxis.Max));
                fCurve1.DataList.Add(new XYPoint(normXMin,yAxis.Max));
                fCurve1.DataList2.Add(new XYPoint(xAxis.Min, yAxis.Min));
                fCurve1.DataList2.Add(new XYPoint(normXMin, yAxis.Min));
                fCurve2.DataList.Add(new XYPoint(normXMax, yAxis.Max));
                fCurve2.DataList.Add(new XYPoint(xAxis.Max,yAxis.Max));
                fCurve2.DataList2.Add(new XYPoint(normXMax, yAxis.Min));
                fCurve2.DataList2.Add(new XYPoint(xAxis.Max, yAxis.Min));
                chart1.AddCurve(fCurve2);
			}
		} // DrawNormArea
		#endregion
		#region Settings

		/// <summary>
		/// Logic manager settings take priority, and protocol settings are used only when those are
		/// null; a found setting of any other test type returns null without trying the other
		/// source.
		/// </summary>
		private TestSettings GetSettings(int testindex)
		{
            TestSettings settings = logicManager.GetTestSettings(testindex);

            if (settings != null)
            {
                if (settings.Testtype != TestType.SweptProbeTone)
                    return null;
                return settings;
            }
			// No settings from the logic manager; fall back to the current protocol settings
			ProtocolSettingsHolder settingsHolder =
				ProtocolSettingsHolder.Instance();
            settings = settingsHolder.CurrentProtocolSettings.GetTest(testindex);
            if (settings != null)
            {
                if (settings.Testtype != TestType.SweptProbeTone)
                    return null;
                return settings;
            }
            return null;
		}
		#endregion
		#region ControlTransferInterface Members

		public void SetControlSettings(ControlSettings settings)
		{
			try
			{
				// A settings object of another type fails this cast before any field is assigned,
				// and the catch leaves the control unchanged; menu check marks pick up these flags
				// in LoadedByDisplayWizard.
				SweptProbeControlSettings sptcs = (SweptProbeControlSettings)settings;
				this.showLeft = sptcs.showLeft;
				this.showRight = sptcs.showRight;
				this.showSelected = sptcs.showSelected;
				base.AssociatedTests = sptcs.AssociatedTests;
			}
			catch (System.Exception)
			{
			}
		}

		public ControlSettings GetControlSettings()
		{
			// Builds a new settings object from the three show flags and the association list, the
			// same fields that SetControlSettings reads back.
			SweptProbeControlSettings sptcs = new SweptProbeControlSettings();
			sptcs.showLeft = this.showLeft;
			sptcs.showRight = this.showRight;
			sptcs.showSelected = this.showSelected;
			sptcs.AssociatedTests = base.AssociatedTests;
			return sptcs;
		}

		#endregion

		#region TitanUserControl Members

		public override void InvalidateAll()
		{
			// Forwards the invalidation to the chart, which does all the drawing.
			chart1.InvalidateAll();
		}

		#endregion

        #region ISessionObserver Members


        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
        }

        #endregion
	}
}
