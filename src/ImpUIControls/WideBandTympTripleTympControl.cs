/*
 * Lays out three wideband tympanometry graphs side by side in one panel and acts as a single
 * observer for them. Most session, setting and control-transfer calls are passed on to each of the
 * three graphs in turn, but OnDataReady and OnTestDone skip graphs that are hidden. The
 * constructor gives the graphs fixed defaults. SetTestIndex then reads the selected test's
 * settings, which decide each graph's frequency, curves and visibility. ResizeGraphs splits the
 * width among the graphs that remain visible. One context menu, shared by the panel and the
 * graphs, offers the ear choices and one entry per wideband test; three flags hold the ear choice.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DisplayWizard;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;

namespace ImpUIControls
{
	/// <summary>
	/// The panel has no data of its own: each graph keeps its own curves and settings, and this
	/// class mainly routes calls to the graphs and arranges their layout.
	/// </summary>
	public class WideBandTympTripleTympControl : TitanUserControl, IDockingControl, ISessionObserver, ControlTransferInterface, ISettingObserver
	{
		#region Instance variables
		/// <summary>
		/// Each graph is built with this panel and its slot number, 1 to 3. DisposeAll sets these
		/// fields to null after disposing them.
		/// </summary>
		private WideBandGenerelTympControl tympControl1 = null;
		private WideBandGenerelTympControl tympControl2 = null;
		private WideBandGenerelTympControl tympControl3 = null;

		/// <summary>
		/// Set by the EarSide setter and by the left and right menu handlers. The show-selected
		/// handler leaves it unchanged. Clone copies it.
		/// </summary>
		private EarSide earSide = EarSide.Undefined;

		/// <summary>
		/// The three click handlers keep exactly one of these flags true; a new panel starts on the
		/// selected ear. The Load handler reads them to pick the ear to show, and UpdateContextMenu
		/// mirrors them as check marks.
		/// </summary>
		private bool showLeft = false;
		private bool showRight = false;
        private bool showSelectedEar = true;

        /// <summary>
        /// All three graphs are visible until SetTestIndex overwrites these flags from the test
        /// settings. ResizeGraphs adds or removes each graph from Controls to match its flag.
        /// </summary>
        private bool showTymp1 = true;
        private bool showTymp2 = true;
        private bool showTymp3 = true;

		#endregion
		#region Designer objects
		private System.ComponentModel.IContainer components;
		private ToolStripMenuItem leftToolStripMenuItem;
		private ToolStripMenuItem rightToolStripMenuItem;
		private ToolStripMenuItem showSelectedToolStripMenuItem;
		private ContextMenuStrip contextMenuStrip1;

		#endregion

		#region Constructor/init-related

		public WideBandTympTripleTympControl()
        {
            // The slot number passed to each graph matches its position from left to right when
            // all three are visible.
            tympControl1 = new WideBandGenerelTympControl(this, 1);
            tympControl2 = new WideBandGenerelTympControl(this, 2);
            tympControl3 = new WideBandGenerelTympControl(this, 3);

            
            InitializeComponent();


			// Double buffering together with painting only in WM_PAINT reduces flicker when the
			// three graphs are redrawn.
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			SetStyle(ControlStyles.UserPaint, true);

			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		
			// Defaults used until a wideband test is selected: Y at 226 Hz, Y at 1000 Hz, and
			// absorbance. SetTestIndex may replace the frequencies.
			this.tympControl1.ViewingOption = WbtViewingOption.ShowY;
			this.tympControl2.ViewingOption = WbtViewingOption.ShowY;
			this.tympControl3.ViewingOption = WbtViewingOption.Absorbance;

			this.tympControl1.WideBandTympFrequency = WBTSingleTympFrequency.WBTF226;
			this.tympControl2.WideBandTympFrequency = WBTSingleTympFrequency.WBTF1000;
            this.tympControl3.WideBandTympFrequency = WBTSingleTympFrequency.WBTAbsorbance;

			// With these flags false, the first SetTestIndex applies the frequencies and curves
			// from the settings instead of keeping a user's choice.
			this.tympControl1.UserChangedTympFrequency = false;
			this.tympControl2.UserChangedTympFrequency = false;
			this.tympControl3.UserChangedTympFrequency = false;

			this.tympControl1.UserChangedVisibleCurves = false;
			this.tympControl2.UserChangedVisibleCurves = false;
			this.tympControl3.UserChangedVisibleCurves = false;

            this.tympControl1.SetZoomVisible(true);
            this.tympControl2.SetZoomVisible(true);
            this.tympControl3.SetZoomVisible(true);

			
			// ResizeGraphs also adds any missing visible graph, so when every flag is true this
			// call only positions the graphs.
			this.Controls.Add(tympControl1);
			this.Controls.Add(tympControl2);
			this.Controls.Add(tympControl3);
			
			// The first layout uses the size set by InitializeComponent, 643 by 460.
			ResizeGraphs();
	
		}


		/// <summary>
		/// Brings the child controls in line with the show flags, then gives each visible graph an
		/// equal-width column across the full height, keeping the visible graphs in slot order.
		/// </summary>
		private void ResizeGraphs()
		{
			int numberofGraphs = 0; ;

            if (showTymp1)
            {
                numberofGraphs++;
                if (!this.Controls.Contains(tympControl1))
                    this.Controls.Add(tympControl1);
            }
            else if (this.Controls.Contains(tympControl1))
                this.Controls.Remove(tympControl1);

            if (showTymp2)
            {
                numberofGraphs++;
                if (!this.Controls.Contains(tympControl2))
                    this.Controls.Add(tympControl2);
            }
            else if (this.Controls.Contains(tympControl2))
                this.Controls.Remove(tympControl2);

            if (showTymp3)
            {
                numberofGraphs++;
                if (!this.Controls.Contains(tympControl3))
                    this.Controls.Add(tympControl3);
            }
            else if (this.Controls.Contains(tympControl3))
                this.Controls.Remove(tympControl3);

			// With no graph visible, returning here avoids a division by zero below. The removed
			// graphs keep their old bounds.
			if (numberofGraphs == 0)
				return;

			// Example: width 643 with three graphs gives 214 per column, so each graph is 208 by
			// 454. Integer division leaves the 1 remaining pixel unused.
			int graphWidth = this.Width / numberofGraphs;
			int graphHeight = this.Height;

			Int32 border = 3;

			// If setting a location or size throws, the layout pass stops and the exception does
			// not reach the resize or settings caller.
			try
			{
                if (showTymp1)
                {
                    tympControl1.Location = new System.Drawing.Point(border, border);
                    tympControl1.Size = new System.Drawing.Size(graphWidth - (2 * border), graphHeight - (2 * border));
                }
                if (showTymp2)
                {
                    // The second graph sits in the second slot when the first graph is shown and
                    // in the first slot otherwise. The first graph is inset by the
                    // border on its left edge but the others start right at their slot edge.
                    tympControl2.Location = new System.Drawing.Point(showTymp1 ? graphWidth : 0, border);
				    tympControl2.Size = new System.Drawing.Size(graphWidth - (2 * border), graphHeight - (2 * border));
                }
                if (showTymp3)
                {
                    // Example: with the first graph hidden, numberofGraphs is 2, so the second
                    // graph goes to x = 0 and the third to x = graphWidth.
                    tympControl3.Size = new System.Drawing.Size(graphWidth - (2 * border), graphHeight - (2 * border));
                    // The third graph always takes the last visible slot.
                    if (numberofGraphs == 1)
                        tympControl3.Location = new System.Drawing.Point(0, border);
                    else if (numberofGraphs == 2)
                        tympControl3.Location = new System.Drawing.Point(graphWidth, border);
                    else tympControl3.Location = new System.Drawing.Point(2 * graphWidth, border);
                }
			}
			catch
			{
			}

		}


		#endregion

		#region Properties


		/// <summary>
		/// Gets or sets the ear side.
		/// </summary>
		/// <value>The ear side.</value>
		public EarSide EarSide
		{
			get
			{
				return earSide;
			}
			set
			{
				// The field and all three graphs get the same side here. The menu handlers instead
				// change the field directly and let each graph's own handler set its side.
				earSide = value;
				tympControl1.EarSide = value;
				tympControl2.EarSide = value;
				tympControl3.EarSide = value;
			}
		}

		#endregion

		#region Base Class Overrides

		/// <summary>
		/// Builds a new panel with its own three default graphs. No state is carried over from this
		/// instance.
		/// </summary>
		public UserControl Create()
		{
			return new WideBandTympTripleTympControl();
		}

		public DockStyle GetDockStyle()
		{
			return this.Dock;
		}

		public Size GetDefaultSize()
		{
            // This default is independent of the 643 by 460 size set in InitializeComponent.
            return new Size(100, 100);
		}

		/// <summary>
		/// Sets the check marks, loads each graph, then rebuilds one context menu and attaches it
		/// to the panel and all three graphs. The menu holds the three ear items with localized
		/// text, a separator, and one checkable entry for each wideband test in the list.
		/// </summary>
		public void LoadedByDisplayWizard(List<TestEntry> testes)
		{
			UpdateContextMenu();
			
            tympControl1.LoadedByDisplayWizard(testes);
			tympControl2.LoadedByDisplayWizard(testes);
			tympControl3.LoadedByDisplayWizard(testes);

			this.ContextMenuStrip = contextMenuStrip1;

			tympControl1.ContextMenuStrip = contextMenuStrip1;
			tympControl2.ContextMenuStrip = contextMenuStrip1;
			tympControl3.ContextMenuStrip = contextMenuStrip1;

			contextMenuStrip1.Items.Clear();

			leftToolStripMenuItem.Text = ImpUIControls.Properties.Resources.StringShow + " " + ImpUIControls.Properties.Resources.StringLeft.ToLower();
			rightToolStripMenuItem.Text = ImpUIControls.Properties.Resources.StringShow + " " + ImpUIControls.Properties.Resources.StringRight.ToLower();
			showSelectedToolStripMenuItem.Text = ImpUIControls.Properties.Resources.StringShow + " " + ImpUIControls.Properties.Resources.StringSelectedEar.ToLower();

			contextMenuStrip1.Items.Add(leftToolStripMenuItem);
			contextMenuStrip1.Items.Add(rightToolStripMenuItem);
			contextMenuStrip1.Items.Add(showSelectedToolStripMenuItem);
			contextMenuStrip1.Items.Add(new ToolStripSeparator());

			// Only when no test is associated yet is every wideband test in the list associated
			// with this panel. After that, the existing associations only set the initial check
			// marks.
			bool associate = false;
			if (this.AssociatedTests.Count == 0)
				associate = true;

			// The index counts every entry in the list, not only wideband tests, so it is the
			// test's position in testes. Example: for [other, wideband, wideband] the entries get
			// indices 1 and 2 and MergeIndex values 102 and 103.
			int index = 0;
			foreach (TestEntry te in testes)
			{
				if (te.testType == DWTestType.WideBandTympanometry)
				{
					ToolStripMenuItem menuItemActiveAll;


					if (associate == true)
						AssociateWithTest(index);

					String menuEntery = ImpUIControls.Properties.Resources.StringShowFrom + " " + te.testName;
					menuItemActiveAll = new ToolStripMenuItem(menuEntery);
					menuItemActiveAll.CheckOnClick = true;
					menuItemActiveAll.Checked = false;

					if (AssociatedTestsContains(index))
						menuItemActiveAll.Checked = true;

					menuItemActiveAll.MergeIndex = 101 + index;
					// The Tag carries the test's list position for the click handler.
					menuItemActiveAll.Tag = index;
					contextMenuStrip1.Items.Add(menuItemActiveAll);
					menuItemActiveAll.Click += new EventHandler(this.DWAssociateTest_Click);
				}
				index++;
			}
		}
		private void contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{		

		}

		/// <summary>
		/// Unloads each graph and detaches the menu from the panel. The graphs keep their reference
		/// to the menu.
		/// </summary>
		public void UnloadedByDisplayWizard()
		{
			tympControl1.UnloadedByDisplayWizard();
			tympControl2.UnloadedByDisplayWizard();
			tympControl3.UnloadedByDisplayWizard();

			//Reset context menu.
			this.ContextMenuStrip = null;

		}
		#endregion

		#region Context menu functions

		/// <summary>
		/// Called from LoadedByDisplayWizard and after every ear handler so the check marks follow
		/// the flags.
		/// </summary>
		private void UpdateContextMenu()
		{
			leftToolStripMenuItem.Checked = showLeft;
			rightToolStripMenuItem.Checked = showRight;
			showSelectedToolStripMenuItem.Checked = showSelectedEar;

		}

		/// <summary>
		/// Also hooked to the menu item in InitializeComponent. Sets the flags and field first,
		/// then passes the same sender and arguments to each graph's own handler.
		/// </summary>
		internal void leftToolStripMenuItem_Click(object sender, EventArgs e)
		{
			earSide = EarSide.Left;
			showLeft = true;
			showRight = false;
			showSelectedEar = false;
			tympControl1.leftToolStripMenuItem_Click(sender, e);
			tympControl2.leftToolStripMenuItem_Click(sender, e);
			tympControl3.leftToolStripMenuItem_Click(sender, e);

			UpdateContextMenu();
		}

		internal void rightToolStripMenuItem_Click(object sender, EventArgs e)
		{
			earSide = EarSide.Right;
			showLeft = false;
			showRight = true;
			showSelectedEar = false;
			tympControl1.rightToolStripMenuItem_Click(sender, e);
			tympControl2.rightToolStripMenuItem_Click(sender, e);
			tympControl3.rightToolStripMenuItem_Click(sender, e);

			UpdateContextMenu();
		}

		/// <summary>
		/// The earSide field is kept as it is; each graph's handler decides which ear to follow.
		/// </summary>
		internal void showSelectedToolStripMenuItem_Click(object sender, EventArgs e)
		{
			showLeft = false;
			showRight = false;
			showSelectedEar = true;
			tympControl1.showSelectedToolStripMenuItem_Click(sender, e);
			tympControl2.showSelectedToolStripMenuItem_Click(sender, e);
			tympControl3.showSelectedToolStripMenuItem_Click(sender, e);

			UpdateContextMenu();
		}
		#endregion

		#region IDockingControl Members


		/// <summary>
		/// The clone gets its own three graphs, created by the new panel's constructor, and
		/// takes over this panel's ear side.
		/// </summary>
		public IDockingControl Clone()
		{
			return new WideBandTympTripleTympControl()
			{
				EarSide = this.earSide,

			};
		}

		#endregion
		#region ISessionObserver Members
		/// <summary>
		/// Called on start a new test.
		/// Use this function to clear controls.
		/// </summary>
		/// <param name="testIndex">test index</param>
		/// <param name="subIndex">Sub test.</param>
		public void OnStartTest(int testIndex, int subIndex)
		{
			tympControl1.OnStartTest(testIndex, subIndex);
			tympControl2.OnStartTest(testIndex, subIndex);
			tympControl3.OnStartTest(testIndex, subIndex);
		}
		/// <summary>
		/// Called when data has been received.
		/// </summary>
		/// <param name="p"></param>
		public void OnDataReady(int p)
		{
		// Hidden graphs get no data, so a graph made visible later shows only what it received
		// before it was hidden or what it later reloads.
		if (showTymp1)    tympControl1.OnDataReady(p);
        if (showTymp2)            tympControl2.OnDataReady(p);
        if (showTymp3)          tympControl3.OnDataReady(p);
		}


		/// <summary>
		/// Called when the current test is done.
		/// </summary>
		/// <param name="testIndex">test index</param>
		/// <param name="subIndex">Sub test.</param>
		public void OnTestDone(int testIndex, int subIndex)
		{
			// Unlike the other forwarders, this one moves to the UI thread. BeginInvoke queues the
			// same call and returns at once, and on the UI thread InvokeRequired is false, so the
			// graphs are updated there.
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(() =>
                    {
                        OnTestDone(testIndex, subIndex);
                    }));
				return;
			}
		if (showTymp1)    tympControl1.OnTestDone(testIndex, subIndex);
        if (showTymp2)       tympControl2.OnTestDone(testIndex, subIndex);
        if (showTymp3)       tympControl3.OnTestDone(testIndex, subIndex);
		}
		/// <summary>
		/// Called each time a sub test has finished.
		/// </summary>
		/// <param name="testIndex"></param>
		public void OnSubTestDone(int testIndex)
		{
			tympControl1.OnSubTestDone(testIndex);
			tympControl2.OnSubTestDone(testIndex);
			tympControl3.OnSubTestDone(testIndex);
		}
		/// <summary>
		/// Called each time a subtest has been changed.
		/// </summary>
		/// <param name="testIndex"></param>
		public void OnSubTestStart(int testIndex)
		{
			tympControl1.OnSubTestStart(testIndex);
			tympControl2.OnSubTestStart(testIndex);
			tympControl3.OnSubTestStart(testIndex);
		}
		/// <summary>
		/// Called each time a test has been selected.
		/// </summary>
		/// <param name="testIndex">Index of the test just selected.</param>
		public void OnTestChange(int testIndex)
		{
			tympControl1.OnTestChange(testIndex);
			tympControl2.OnTestChange(testIndex);
			tympControl3.OnTestChange(testIndex);
		}

		public void OnSettingsChanged(int testIndex, int subIndex)
		{
			tympControl1.OnSettingsChanged(testIndex, subIndex);
			tympControl2.OnSettingsChanged(testIndex, subIndex);
			tympControl3.OnSettingsChanged(testIndex, subIndex);
		}

        public void InitializeUsercontrol()
        {
            tympControl1.InitializeUsercontrol();
            tympControl2.InitializeUsercontrol();
            tympControl3.InitializeUsercontrol();
        }

		public void OnClose()
		{
			tympControl1.OnClose();
			tympControl2.OnClose();
			tympControl3.OnClose();
		}

		public void OnChangeSelectedEar(EarSide side)
		{
			tympControl1.OnChangeSelectedEar(side);
			tympControl2.OnChangeSelectedEar(side);
			tympControl3.OnChangeSelectedEar(side);
		}

		#endregion
		#region SettingObserver Members
		/// <summary>
		/// The graphs are activated first; SetTestIndex then reads the settings for this index and
		/// lays the graphs out.
		/// </summary>
		public void Activate(int testIndex)
		{
			tympControl1.Activate(testIndex);
			tympControl2.Activate(testIndex);
			tympControl3.Activate(testIndex);
			SetTestIndex(testIndex);
		}

		public void DoPause(int testIndex, int subtest, int value)
		{
		}

		public void Deactivate()
		{
		}

		public void SetManualMode(bool isManual)
        {

        }
		public void SetTestIndex(int testIndex)
		{
			// Does nothing for a negative index or a test that is not wideband tympanometry, so
			// the graphs keep their previous frequencies, curves and visibility.
			if (testIndex >= 0
				&& LogicManager.Instance().GetTestSettings(testIndex).Testtype == TestType.WideBandTympanometry)
			{
				tympControl1.SetTestIndex(testIndex); 
				tympControl2.SetTestIndex(testIndex);
				tympControl3.SetTestIndex(testIndex);

                // The visibility flags are read here but only take effect when ResizeGraphs runs
                // at the end of this method.
                showTymp1 = ((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).Show_First_Tymp1;
                showTymp2 = ((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).Show_Second_Tymp1;
                showTymp3 = ((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).Show_third_Tymp1;


				// A frequency the user picked on a graph is kept unless SettingsJustChanged is
				// set. Example: the user switched graph 1 to 1000 Hz; with SettingsJustChanged
				// false it stays at 1000 Hz, and with it true it takes Frequency_First_Tymp.
				if (!tympControl1.UserChangedTympFrequency ||
					((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).SettingsJustChanged)
				{
					tympControl1.WideBandTympFrequency = ((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).Frequency_First_Tymp;
				}
				if (!tympControl2.UserChangedTympFrequency ||
					((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).SettingsJustChanged)
				{
					tympControl2.WideBandTympFrequency = ((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).Frequency_Second_Tymp;
				}
				if (!tympControl3.UserChangedTympFrequency ||
					((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).SettingsJustChanged)
				{
					tympControl3.WideBandTympFrequency = ((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).Frequency_third_Tymp;
				}

				// Curve selection follows the same rule: it is reloaded and redrawn unless the
				// user changed it and the settings have not just changed.
				if (!tympControl1.UserChangedVisibleCurves ||
					((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).SettingsJustChanged)
				{
					tympControl1.UpdateSelectedCurves();
                    tympControl1.ShowCurves();
				}
                if (!tympControl2.UserChangedVisibleCurves ||
                    ((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).SettingsJustChanged)
                {
                    tympControl2.UpdateSelectedCurves();
                    tympControl2.ShowCurves();
                }
                if (!tympControl3.UserChangedVisibleCurves ||
					((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).SettingsJustChanged)
				{
					tympControl3.UpdateSelectedCurves();
                    tympControl3.ShowCurves();
				}

				// The normative-area setting is applied to all three graphs every time, whatever
				// the user changed.
				tympControl1.ShowWBTympNormData = ((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).ShowNormativeWBTympArea;
				tympControl2.ShowWBTympNormData = ((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).ShowNormativeWBTympArea;
				tympControl3.ShowWBTympNormData = ((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).ShowNormativeWBTympArea;

				// Adds or removes graphs to match the visibility flags read above, then resizes
				// the visible ones.
				ResizeGraphs();
			}
		}

		#endregion

		#region ControlTransferInterface Members

        /// <summary>
        /// Sends the message to controls.
        /// </summary>
        /// <param name="obj">The obj.</param>
		public void SendMessageToControls(object obj)
		{
			tympControl1.SendMessageToControls(obj);
			tympControl2.SendMessageToControls(obj);
			tympControl3.SendMessageToControls(obj);
		}

		public void ShowWarning(int subIndex, string text, int level)
		{
			tympControl1.ShowWarning(subIndex, text, level);
			tympControl2.ShowWarning(subIndex, text, level);
			tympControl3.ShowWarning(subIndex, text, level);
		}

		public void ClearControl(int testIndex, int subIndex)
		{
		}

		public void ClearControl()
		{
			tympControl1.ClearControl();
			tympControl2.ClearControl();
			tympControl3.ClearControl();

		}

		public void SetControlSettings(ControlSettings settings)
		{
			// Every graph gets the same settings, but GetControlSettings returns only the first
			// graph's, so anything the other two change in their settings is not read back here.
			tympControl1.SetControlSettings(settings);
			tympControl2.SetControlSettings(settings);
			tympControl3.SetControlSettings(settings);
		}

		public ControlSettings GetControlSettings()
		{
			return tympControl1.GetControlSettings();
		}


		#endregion
		#region SettingObserver Members


        public void SettingsChanged()
        {
        }


		#endregion

		public void LoadProtocol(string selectedTestName)
		{
		}

        /// <summary>
        /// Passes the associated test list to each graph before the normal start-of-test handling
        /// runs.
        /// </summary>
        internal void OnStartTest(int testIndex, int subIndex, List<int> AssociatedTests)
        {
            tympControl1.AssociatedTests = AssociatedTests;
            tympControl2.AssociatedTests = AssociatedTests;
            tympControl3.AssociatedTests = AssociatedTests;

            OnStartTest(testIndex, subIndex);
        }

        internal void UpdateTympGraphs()
        {
            tympControl1.UpdateTympGraph();
            tympControl2.UpdateTympGraph();
            tympControl3.UpdateTympGraph();
        }

		internal void UpdateDataSet()
		{
			// The type test is an exact match, so a subclass of WideBandTympanometryControl takes
			// the else branch. When the parent matches, the parent redraws its graphs, which may
			// include this panel.
			if (this.Parent.GetType() == typeof(WideBandTympanometryControl))
			{
				((WideBandTympanometryControl)this.Parent).UpdateGraphs();
			}
			else
			{
				UpdateTympGraphs();			
			}
		}

		/// <summary>
		/// Hooked in InitializeComponent, so every size change redoes the column layout.
		/// </summary>
		private void WideBandTympTripleTympControl_Resize(object sender, EventArgs e)
		{
		ResizeGraphs();
		}

        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {

        }

		private void WideBandTympTripleTympControl_Load(object sender, EventArgs e)
		{
			// Picks the ear to show at load: the ear currently selected in LogicManager when
			// show-selected is on, otherwise left or right from the flags. Right is the fallback
			// when neither show-selected nor left is set.
			if (showSelectedEar)
				OnChangeSelectedEar(LogicManager.Instance().Earside);
			else if (showLeft)
				OnChangeSelectedEar(EarSide.Left);
			else
				OnChangeSelectedEar(EarSide.Right);
		

		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the designer container is released here; the graphs are released in DisposeAll
			// once the base class is done.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
			// The graphs are disposed after the base class. If the base disposal already disposed
			// them as child controls, this is a second Dispose call on each. The fields are nulled
			// so a repeated Dispose skips them. A finalizer leaves the graphs to their own.
			if (disposing)
				DisposeAll();
		}

        /// <summary>
        /// Disposes each graph that is still set and nulls its field, so each graph is disposed
        /// here at most once.
        /// </summary>
        private void DisposeAll()
        {
            if(tympControl1 != null)
            {
                tympControl1.Dispose();
                tympControl1 = null;
            }

            if (tympControl2 != null)
            {
                tympControl2.Dispose();
                tympControl2 = null;
            }

            if (tympControl3 != null)
            {
                tympControl3.Dispose();
                tympControl3 = null;
            }
        }
		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WideBandTympTripleTympControl));
            this.leftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SuspendLayout();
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
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
            // 
            // WideBandTympTripleTympControl
            // 
            this.AssociatedTests = ((System.Collections.Generic.List<int>)(resources.GetObject("$this.AssociatedTests")));
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "WideBandTympTripleTympControl";
            this.Size = new System.Drawing.Size(643, 460);
            this.Load += new System.EventHandler(this.WideBandTympTripleTympControl_Load);
            this.Resize += new System.EventHandler(this.WideBandTympTripleTympControl_Resize);
            this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
