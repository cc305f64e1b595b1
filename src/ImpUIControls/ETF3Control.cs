/*
 * Plots one measured curve, seconds on the x axis and millilitres on the y axis, in a chart inside
 * a headed panel, for the tests listed in AssociatedTests. During a session, OnStartTest decides
 * whether to follow a test and picks its data line, OnDataReady appends that line's latest point
 * on the UI thread, and OnTestDone stops following. Outside a run, Activate and
 * OnChangeSelectedEar choose a stored data line by ear side, and ReloadData redraws it. The
 * EarSide property drives the colours and the context-menu check marks, and Get/SetControlSettings
 * save and restore it. The panel must exist before Init runs, because the chart goes into
 * panel.Content.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DisplayWizard;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZenveNo.IaGraph;
using ZenveNo.UI;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ImpUIControls.Properties;
using Resources = ImpUIControls.Properties.Resources;

namespace ImpUIControls
{
	/// <summary>
	/// EarSide Left or Right pins the control to one ear; Undefined makes it follow selectedEar,
	/// the ear currently chosen in the session.
	/// </summary>
	public class ETF3Control :
		TitanUserControl,
		IDockingControl,
		ZALNERO.Titan.Suite.Impedance.ISessionObserver,
		ControlTransferInterface,
		ZALNERO.Titan.Suite.Impedance.ISettingObserver
	{
		/* ------------------- Privat Members -------------------*/
		private delegate void DataReadyDelegate(int p);

		/// <summary>
		/// Closed rectangle around the plot area, rebuilt by SetGraphArea whenever the axis range
		/// changes.
		/// </summary>
		private ZenveNo.IaGraph.LineCurve frameCurve;
		/// <summary>
		/// Translucent fill over the whole plot area, with Color2 set to the ear colour.
		/// </summary>
		private ZenveNo.IaGraph.FilledCurve backgroundCurve;
		// el. graph
		private ZenveNo.IaGraph.LineCurve lineCurve;
		/// <summary>
		/// Shared by all three curves, so the frame and the fill scale with the measured curve.
		/// </summary>
		private ZenveNo.IaGraph.CoordinateSystem coordinateSystem;
		private ZenveNo.IaGraph.Chart chart1;

		private TestDataManager testDataManager = TestDataManager.Instance();
		private LogicManager logicManager= LogicManager.Instance();

		// state variables
		private int currentTestIndex = -1;
		/// <summary>
		/// Index of the running data line passed to GetTestDataLine in OnStartTest.
		/// </summary>
		private int currentSubIndex = -1;

		/// <summary>
		/// Set by OnStartTest when this control follows the started test and cleared by OnTestDone.
		/// While it is false, OnDataReady drops every point.
		/// </summary>
		private bool runThisTest = false;
		
		/// <summary>
		/// Line being drawn; null when no line matches the ear, and ReloadData then shows an empty
		/// graph.
		/// </summary>
		private TestDataLine currentDataLine = null;

		// longest duration of tubapress test
		private int testDuration = 0;

	#region "Context Menu Fields"
		/// <summary>
		/// Fixed y range in ml, used for the axis limits and the grid in Init.
		/// </summary>
		private double chartMin=-0.25;
		private double chartMax=0.25;

		private System.Windows.Forms.ToolStripMenuItem ShowLeftMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ShowRightMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ShowSelectedMenuItem;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
	#endregion	

		private PanelWithHeadline panel;
		/// <summary>
		/// Backing field for EarSide; assigning it directly skips the colour and menu updates done
		/// by the property setter.
		/// </summary>
		private EarSide earSide;
		
		private string strLeft;
		private string strRight;
		private string strShow;
		private string strSelectedEar;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Constructor
		/// </summary>
		public ETF3Control()
		{
			// Set before InitializeComponent and LoadedByDisplayWizard, which compare test entries
			// against it.
			testType = TestType.Etf3;
			InitializeComponent();
			panel = new PanelWithHeadline();
			panel.Dock = DockStyle.Fill;
			Controls.Add(panel);

			// Init builds the chart and the context menu, so it must run after the panel exists
			// and before ReloadData touches the curves.
			Init();
			earSide = EarSide.Undefined;
			this.Dock = DockStyle.Top;
			// With null, ReloadData only resets the graph, which lays out the axis range and frame
			// from the current test duration.
			ReloadData(null);
		}
		
		/// <summary>
		/// Necessary to be able to reinitialize this UserControl
		/// </summary>
		/// <returns></returns>
		public UserControl Create()
		{
			return new ETF3Control();
		}

		/*******************************************
		*	Implements IDockingControl
		********************************************/
		public DockStyle GetDockStyle()
		{
			return this.Dock;
		}

		public Size GetDefaultSize()
		{
			return new Size(50,100);
		}

		public void LoadedByDisplayWizard(List<TestEntry> testes)
		{
			UpdateTitleHeader();
			// Any side other than Left or Right, including Undefined, gets the grey background.
			switch(earSide)
			{
				case EarSide.Left:
					backgroundCurve.Color2 = Color.FromArgb(30, Color.Blue);
					break;
				case EarSide.Right:
					backgroundCurve.Color2 =Color.FromArgb(30, Color.Red);
					break;
				default:
					backgroundCurve.Color2 = Color.FromArgb(30, Color.Gray);
					break;
			}

			panel.EarSide = earSide;
			
			this.ContextMenuStrip = contextMenuStrip1;

			ShowLeftMenuItem.Checked = (EarSide == EarSide.Left);
			ShowRightMenuItem.Checked = (EarSide == EarSide.Right);
			ShowSelectedMenuItem.Checked = (EarSide == EarSide.Undefined);

			// Add test menuitems to context menu
			this.ContextMenuStrip.Items.Add(new ToolStripSeparator());

			// When no tests are associated yet, every entry of this control's test type is
			// associated, because setDefault stays true for the whole loop.
			bool setDefault=false;
			if(AssociatedTests.Count == 0)
				setDefault = true;

			int i=0;
			foreach( TestEntry te in testes)
			{
				if((int)te.testType == (int)testType)
				{
					if(setDefault)
						AssociateWithTest(i);
					ToolStripMenuItem miTest = new ToolStripMenuItem(Resources.StringShowFrom + " " + te.testName);
					miTest.CheckOnClick = true;
					miTest.Checked = false;
					if(AssociatedTestsContains(i))
						miTest.Checked = true;

					// i is the entry's position in testes and is stored in Tag, so the click
					// handler knows which test to associate; MergeIndex 101+i orders these items
					// before the ear items at 302–304.
					miTest.MergeIndex = 101+i;

					// The index of the test the menu item stands for
					miTest.Tag = i;
					this.ContextMenuStrip.Items.Add(miTest);

					miTest.Click += new EventHandler(DWAssociateTest_Click);
				}
				i++;
			}

		}

        
		public void UnloadedByDisplayWizard()
		{
			this.ContextMenuStrip = null;
		}

		// Creates a new window when user drags te control to move it
		public IDockingControl Clone()
		{
			// The new control starts from scratch and gets this control's ear side and associated
			// tests.
			ETF3Control dc = new ETF3Control();
			dc.EarSide = EarSide;
			dc.AssociatedTests = AssociatedTests;
			return dc;
		}
		/*******************************************
		*	Implements ISessionObserver
		********************************************/

		public void OnStartTest(int testIndex, int subIndex)
		{
			// Just wanted to reset the graph
			if(runThisTest == true)
			{
				// A start while a followed test is still running only clears the curve, whatever
				// the index.
				lineCurve.DataList.Clear();
				return;
			}

			// test if we should run this test
			if(!AssociatedTests.Contains(testIndex))
				return;

			// test if the selected ear is being tested
			selectedEar = logicManager.Earside;
			// A control pinned to one ear ignores runs on the other ear; Undefined accepts either.
			if (EarSide != selectedEar && EarSide != EarSide.Undefined)
				return;

			runThisTest = true;
			currentTestIndex = testIndex;
			currentSubIndex = subIndex;
			currentDataLine = testDataManager.GetTestData(currentTestIndex).GetTestDataLine(currentSubIndex);
			
			// Marks the line with the tested ear, so Activate and OnChangeSelectedEar can find it
			// later by ear.
			currentDataLine.earSide = selectedEar;	// tell this testdataline that it's ear is being tested

			ResetGraph();
			lineCurve.DataList.Clear();

		}

		public void OnDataReady(int p)
		{
			// Here we don't know if this test is running or some other test that we
			// haven't anything subscribed to.
			if(runThisTest == false)
				return;

			// When called from a worker thread, the call is re-queued to the UI thread and
			// runThisTest is checked again there.
			if(this.InvokeRequired)
			{
				DataReadyDelegate d = new DataReadyDelegate(OnDataReady);
				this.BeginInvoke(d, new object[]{p});
			}else
			{
				// Only the newest point of ResultData is added per call, so the curve grows by one
				// point per notification.
				lineCurve.DataList.Add(new XYPoint(currentDataLine.ResultData.GetLastX(), currentDataLine.ResultData.GetLastY()) );
				chart1.UpdateUi();
			}

		}

		public void OnTestDone(int testIndex, int subIndex)
		{
			runThisTest = false;
		}

		public void OnSubTestDone(int testIndex)
		{
		}

        public void ClearControl(int testIndex, int subIndex)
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
			// ResetGraph clears the curve; SetGraphArea rebuilds the axes only when the test
			// duration has changed.
			ResetGraph();
		}

		public void InitializeUsercontrol()
		{
			currentTestIndex = -1;
			// currentTestIndex is cleared first so Activate does not return early; unless -1 is
			// associated, Activate then falls back to AssociatedTests[0].
			Activate(-1);
		}

		public void OnClose()
		{
		}
		/*******************************************
		*	Implements ISettings
		********************************************/
		public void OnChangeSelectedEar(EarSide side)
		{
			selectedEar = side;
			// A control pinned to one ear ignores the selection change; for Undefined, any side
			// other than Left is drawn in red.
			if(EarSide == EarSide.Undefined)
			{
				if(side == EarSide.Left)
				{
					lineCurve.Color = Colors.Blue;
					backgroundCurve.Color2 = Color.FromArgb(30, Color.Blue);
					panel.EarSide = EarSide.Left;
				}
				else
				{
					lineCurve.Color = Colors.Red;
					backgroundCurve.Color2 = Color.FromArgb(30, Color.Red);
					panel.EarSide = EarSide.Right;
				}
            
				currentDataLine = null;

				TestData td = testDataManager.GetTestData(currentTestIndex);
				if(td==null)
				{
					chart1.UpdateUi();
					return;
				}
				// If several lines match the ear, the last one wins; if none matches,
				// currentDataLine stays null and the graph is emptied.
				foreach( TestDataLine tdl in td.GetTestDataLineList() )
				{
					if(side == tdl.earSide)
						currentDataLine = tdl;
				}
				ReloadData(currentDataLine);
			}
		}

		public void Activate(int testIndex)
		{
			// Re-activating the test already shown does nothing, but -1 always passes through.
			if(currentTestIndex == testIndex && currentTestIndex != -1)
				return;

			if(!AssociatedTests.Contains(testIndex))
				currentTestIndex = AssociatedTests[0];
			else
				currentTestIndex = testIndex;

			// fetch test data
			selectedEar = logicManager.Earside;

			// The pinned ear takes priority; Undefined uses the ear selected in the session.
			EarSide lineEar;
			if(earSide == EarSide.Undefined)
				lineEar = selectedEar;
			else
				lineEar = earSide;
			
			currentDataLine = null;
			TestData td = testDataManager.GetTestData(currentTestIndex);
			List<TestDataLine> tdls = td.GetTestDataLineList();
			for(int i=0; i < tdls.Count; i++)
			{
				if(lineEar == tdls[i].earSide)
					currentDataLine = tdls[i];
			}

			ReloadData(currentDataLine);
		}
		
		public void Deactivate()
		{
		}

		public void SetManualMode(bool isManual)
		{
		}

	#region ISessionObserver Members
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
			TestData td = testDataManager.GetTestData(testIndex);
			// Only switches the index for associated tests of this type and does not redraw; the
			// data is loaded by Activate.
			if(td.TestType == TestType.Etf3 && AssociatedTestsContains(testIndex) == true)
			{
				currentTestIndex = testIndex;
			}
		}
        #endregion
		
		private void SetGraphArea()
		{
			// Find the max value of the display area
			int duration = 30;	// duration of tubapressure test
			// Settings come from the first associated test of this type, and null settings keep
			// the default of 30 seconds.
			TestSettings ts = logicManager.GetTestSettings(GetFirstTubaIndex());
			ETF3Settings etf3Set = (ETF3Settings) ts;
			if(etf3Set != null)
				duration = etf3Set.TestDuration;

			// testDuration starts at 0, so the first call with a positive duration always builds
			// the axes.
			if(duration == testDuration)	// duration has not changed
				return;

			testDuration = duration;
		
			// set the size of the graphical area
			int minorGridStep = testDuration/5 + 1;
			int maxValue = testDuration + 5;

			if(testDuration > 60)
			{
				minorGridStep = testDuration/30 + 1;
				maxValue = testDuration+30;
			}

			// label text area
			Axis xAxis = coordinateSystem.XAxis;
			xAxis.ClearLabels();
			xAxis.Max = maxValue;
			xAxis.Min = 0;
			xAxis.SetAutoGrid(0, maxValue, minorGridStep, ZenveNo.IaGraph.LineStyle.Dotted);

			xAxis.AddLabels(5, testDuration, minorGridStep-2);


			Axis yAxis = coordinateSystem.YAxis;

			// Five points, the last repeating the first, draw the closed rectangle from
			// xAxis.Min/Max and yAxis.Min/Max.
			frameCurve.DataList.Clear();
			frameCurve.DataList.Add(new XYPoint(xAxis.Min, yAxis.Max));
			frameCurve.DataList.Add(new XYPoint(xAxis.Min, yAxis.Min));
			frameCurve.DataList.Add(new XYPoint(xAxis.Max, yAxis.Min));
			frameCurve.DataList.Add(new XYPoint(xAxis.Max, yAxis.Max));
			frameCurve.DataList.Add(new XYPoint(xAxis.Min, yAxis.Max));	// close the frame


			// color the background area in the color of the ear
			backgroundCurve.DataList.Clear();
			backgroundCurve.DataList2.Clear();
			// DataList holds the top edge and DataList2 the bottom edge, so together they span the
			// whole plot area.
			backgroundCurve.DataList.Add(new XYPoint( xAxis.Min, yAxis.Max ) ) ;
			backgroundCurve.DataList.Add(new XYPoint( xAxis.Max, yAxis.Max ));
			backgroundCurve.DataList2.Add(new XYPoint( xAxis.Min, yAxis.Min ) ) ;
			backgroundCurve.DataList2.Add(new XYPoint( xAxis.Max, yAxis.Min ));

			// Blue for a left pinned control or for Undefined following the left ear; every other
			// case is red.
			if(EarSide == EarSide.Left || (EarSide == EarSide.Undefined && selectedEar == EarSide.Left) )
				backgroundCurve.Color2 = Color.FromArgb(30, Color.Blue);
			else
				backgroundCurve.Color2 = Color.FromArgb(30, Color.Red);
		}
		
		/// <summary>
		/// Creates Graph UI and other items
		/// </summary>
		private void Init()
		{
			// On first construction the curve fields are still null, so nothing is disposed here.
			DisposeAll();

			this.Name = ImpConstants.ETF3ControlName;
			
			chart1 = new Chart();
			panel.Content.Controls.Add(chart1);
			chart1.Dock = DockStyle.Fill;
			
			// lineCurve is the measured data; the frame and the background are added later with
			// explicit order values 20 and -1.
			this.lineCurve = chart1.NewCurve<LineCurve>();
			
			coordinateSystem = chart1.NewCoordinateSystem();

			lineCurve.CoordinateSystem = coordinateSystem;
			chart1.AddCurve(lineCurve);

			// setting x-axis units
			Axis xAxis = coordinateSystem.XAxis;
			xAxis.Min = 0;
			xAxis.Max = 35;

			xAxis.SetUnits(Resources.StringSecondShort, 1);
			xAxis.Logarithmic = false;
			xAxis.LabelFormat = "0";
			
			// visa x-axisen, som idag när bilden starar.
			xAxis.OrderIndex = -1;
			xAxis.AxisPlacement = Placement.Bottom;
			xAxis.FloatingAxisLocation = 0;
			xAxis.TextPlacement = Placement.Top;

			// setting y-axis units
			Axis yAxis = coordinateSystem.YAxis;
			yAxis.TextPlacement = Placement.Left;
			yAxis.TextPlacementSide = Placement.Left;
			yAxis.LabelFormat = "0.0";
			yAxis.SetUnits("ml", 1);
			yAxis.AxisPlacement = Placement.Bottom;
			yAxis.FloatingAxisLocation = 0;
			yAxis.Min = chartMin;
			yAxis.Max = chartMax;
			// The labels run from -0.2 to 0.2 inside the ±0.25 axis range.
			yAxis.AddLabels(-0.2,0.2,4);

			yAxis.SetAutoGrid(chartMin, chartMax, 2, ZenveNo.IaGraph.LineStyle.Dotted);

            // minLarge, minMedium and minSmall are size thresholds held by the base control.
            minLarge.Width = 350;
            minLarge.Height = 450;

            minMedium.Width = 210;
            minMedium.Height = 240;

			minSmall.Width = 100;
			minSmall.Height = 100;
			
			this.Size = new Size(50, 50);
			
			chart1.TitleText = "";

			
			frameCurve = chart1.NewCurve<LineCurve>();
            frameCurve.Color = Colors.BackgroundColorDark;
			frameCurve.CoordinateSystem = coordinateSystem;
			chart1.AddCurve(20, frameCurve);

			backgroundCurve = chart1.NewCurve<FilledCurve>();
			backgroundCurve.Color = Color.Transparent;
			backgroundCurve.Color2 = Color.Transparent;
			backgroundCurve.CoordinateSystem = coordinateSystem;
			chart1.AddCurve(-1, backgroundCurve);

			UpdateTitleHeader();

		    strLeft = Resources.StringLeft;
		    strRight = Resources.StringRight;
		    strShow = Resources.StringShow;
		    strSelectedEar = Resources.StringSelectedEar;
			
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip();
		    this.ShowLeftMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.ShowRightMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.ShowSelectedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    // These indices place the ear items after the per-test items added by
		    // LoadedByDisplayWizard.
		    ShowLeftMenuItem.MergeIndex = 302;
		    ShowRightMenuItem.MergeIndex = 303;
		    ShowSelectedMenuItem.MergeIndex = 304;
		    // CheckOnClick is off because the EarSide setter sets all three check marks itself, so
		    // exactly one stays checked.
		    this.ShowLeftMenuItem.CheckOnClick = false;
		    this.ShowLeftMenuItem.Checked = EarSide == EarSide.Left;
		    this.ShowLeftMenuItem.Name = "ShowLeftMenuItem";
		    this.ShowLeftMenuItem.Size = new System.Drawing.Size(167, 22);
		    this.ShowLeftMenuItem.Text = strShow+" "+Resources.StringLeft.ToLower();
		    this.ShowLeftMenuItem.Click += new System.EventHandler(this.ShowLeftMenuItem_Click);

		    this.ShowRightMenuItem.CheckOnClick = false;
		    this.ShowRightMenuItem.Checked = EarSide == EarSide.Right;
		    this.ShowRightMenuItem.Name = "ShowRightMenuItem";
		    this.ShowRightMenuItem.Size = new System.Drawing.Size(167, 22);
		    this.ShowRightMenuItem.Text = strShow+" "+Resources.StringRight.ToLower();
		    this.ShowRightMenuItem.Click += new System.EventHandler(this.ShowRightMenuItem_Click);

		    this.ShowSelectedMenuItem.CheckOnClick = false;
		    this.ShowSelectedMenuItem.Checked = EarSide == EarSide.Undefined;
		    this.ShowSelectedMenuItem.Name = "ShowSelectedMenuItem";
		    this.ShowSelectedMenuItem.Size = new System.Drawing.Size(167, 22);
		    this.ShowSelectedMenuItem.Text = strShow+" "+strSelectedEar;
		    this.ShowSelectedMenuItem.Click += new System.EventHandler(this.ShowSelectedMenuItem_Click);
		    // 
		    // contextMenuStrip1
		    // 
		    this.contextMenuStrip1.Items.Add(this.ShowLeftMenuItem);
		    this.contextMenuStrip1.Items.Add(this.ShowRightMenuItem);
		    this.contextMenuStrip1.Items.Add(this.ShowSelectedMenuItem);
		}
		
		private void ShowLeftMenuItem_Click(object sender, EventArgs e)
		{
			// Goes through the property, which updates the panel, the background colour and the
			// menu checks.
			EarSide = EarSide.Left;
		}

		private void ShowRightMenuItem_Click(object sender, EventArgs e)
		{
			EarSide = EarSide.Right;
		}
		
		private void ShowSelectedMenuItem_Click(object sender, EventArgs e)
		{
			EarSide = EarSide.Undefined;
		}

		private void UpdateTitleHeader()
		{
   			panel.Heading = Resources.ETFTube;
		}

		private void ResetGraph()
		{
			// Red unless the selected ear is Left; a pinned ear is applied afterwards by
			// ReloadData when it draws data.
			lineCurve.DataList.Clear();
			lineCurve.Color = Colors.Red;
            if (selectedEar == EarSide.Left)
                lineCurve.Color = Colors.Blue; 

			SetGraphArea();
			chart1.UpdateUi();
		}

		// utility methods
		private int GetFirstTubaIndex()
		{
			// Returns the first associated index whose settings are of this test type, or -1 when
			// there is none.
			foreach( int i in  AssociatedTests) 
			{
				TestType tt = logicManager.GetTestSettings(i).Testtype;
				if(tt == TestType.Etf3)
					return i;
			}
			
			// Shall never happen!
			return -1;
		}

	#region IContexMenu support

		private void ReloadData(TestDataLine tdl)
		{
			ResetGraph();
			// The graph is always reset first, so a null line or an empty result leaves an empty,
			// laid-out chart.
			if(tdl == null || tdl.ResultData.DataList.Count < 1)
				return;
			// The curve gets the DataList of ResultData.Copy() and not the test's own list.
			lineCurve.DataList = tdl.ResultData.Copy().DataList;

			lineCurve.Color = Colors.Red;
            // Blue when pinned Left, or when Undefined while the selected ear is Left.
            if ((selectedEar == EarSide.Left && earSide == EarSide.Undefined) ||
                earSide == EarSide.Left)
                lineCurve.Color = Colors.Blue; 
			chart1.UpdateUi();
		}

		private int GetFirstIndex()
		{

			foreach( int i in  AssociatedTests) 
			{
				// Same search as GetFirstTubaIndex, but reads the test type from
				// CurrentSettings.TestsList instead of GetTestSettings.
				TestType tt = logicManager.CurrentSettings.TestsList[i].Testtype;
				if(tt == TestType.Etf3)
					return i;
			}
			
			// Shall never happen!
			return -1;
		}


        public void SettingsChanged()
        {
        }

    #region IControlTransfer Members

        public void LoadProtocol(string selectedTestName)
        {
        }

		public void SetControlSettings(ControlSettings settings)
		{
            try
            {
                // Settings of any other type throw on this cast and are ignored, leaving the
                // control unchanged.
                ETF3ControlSettings ucs = (ETF3ControlSettings)settings;
                // selectedEar is refreshed before EarSide is set, so the setter colours an
                // Undefined control by the current ear.
                selectedEar = LogicManager.Instance().Earside;
                // showLeft takes priority over showRight; if both are false the control follows
                // the selected ear, and showSelected is not read.
                if (ucs.showLeft)
                    EarSide = EarSide.Left;
                else if (ucs.showRight)
                    EarSide = EarSide.Right;
                else
                    EarSide = EarSide.Undefined;

                this.AssociatedTests = ((ControlSettings)ucs).AssociatedTests;
            }
            catch (InvalidCastException)
            {
            }
		}

		public ControlSettings GetControlSettings()
		{
			ETF3ControlSettings ucs = new ETF3ControlSettings();
			// Exactly one of the three flags ends up true, since EarSide has one value.
			ucs.showLeft = (EarSide == EarSide.Left);
			ucs.showRight = (EarSide == EarSide.Right);
			ucs.showSelected = (EarSide == EarSide.Undefined);
			
			((ControlSettings)ucs).AssociatedTests = AssociatedTests;

			return ucs;
		}

		// Some properties
		public EarSide EarSide
		{
			get { return earSide; }
			set 
			{
				// Setting the current value again does nothing, so colours are not refreshed if
				// selectedEar has changed since.
				if(earSide != value)
				{
					earSide = value;
					panel.EarSide = value;
					if(EarSide == EarSide.Left || (EarSide == EarSide.Undefined && selectedEar == EarSide.Left))
						backgroundCurve.Color2 = Color.FromArgb(30, Color.Blue);
					else
						backgroundCurve.Color2 = Color.FromArgb(30, Color.Red);

					ShowSelectedMenuItem.Checked = (EarSide == EarSide.Undefined);
					ShowLeftMenuItem.Checked = (EarSide == EarSide.Left);
					ShowRightMenuItem.Checked = (EarSide == EarSide.Right);
				}
			}
		}

    #endregion

    #endregion

		public override void InvalidateAll()
		{
			chart1.InvalidateAll();
		}
		public void OnPressureMeasurementReady(int testIndex, int subIndex)
		{}


	#region IDisposable Members

		protected override void Dispose(bool disposing)
		{
			// The curves are released after the base dispose, and the fields are cleared so later
			// calls find no released objects. A finalizer leaves them to their own.
			if( disposing && components != null)
				components.Dispose();
			base.Dispose( disposing );
			if( disposing )
				DisposeAll();

			lineCurve = null;
			frameCurve = null;
			backgroundCurve = null;
			chart1 = null;
			coordinateSystem = null;
		}

		#endregion

		/// <summary>
		/// Releases only the three curves; the chart and the coordinate system are just cleared in
		/// Dispose.
		/// </summary>
		private void DisposeAll()
		{
			// Clean up existing resouces 
			if(lineCurve != null)
				lineCurve.Dispose();

			if(frameCurve != null)
				frameCurve.Dispose();

			if(backgroundCurve!= null)
				backgroundCurve.Dispose();
		}

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ETF3Control));
			this.SuspendLayout();
			// 
			// AssociatedTests
			// 
			this.AssociatedTests = ((System.Collections.Generic.List<int>)(resources.GetObject("$this.AssociatedTests")));
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this, "$this");
			this.Name = "ETF3Control";
			this.ResumeLayout(false);
		}
		#endregion

	}
}
