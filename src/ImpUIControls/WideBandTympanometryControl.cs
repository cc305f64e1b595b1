using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZenveNo.UI;

using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;

using ZALNERO.Titan.Suite.Impedance.ImpCommon;

using DisplayWizard;

using Enums = ZALNERO.Titan.Suite.Impedance.Enums;

namespace ImpUIControls
{
    /// <summary>
    ///  Is a class used to construct the wide band tympanometry control in Titan.
    /// </summary>
    public partial class WideBandTympanometryControl : TitanUserControl, IDockingControl, ISessionObserver, ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting.ControlTransferInterface, ISettingObserver
    {
        private WideBandTymp3DGraphControl tymp3DGraphControl;
        private WideBandTympTripleTympControl tripleTympControl;
        private WideBandTympDualAbsorbanceControl absorbanceControl;
        private Enums.WBTDefaultView defaultView;
        private bool userChangedDefaultView;
        private bool showLeft;
        private bool showRight;
        private bool runThisTest;
        private Chart chart = new Chart();
        /// <summary>
        /// Selected-ear mode is the default until the menu or restored settings change it.
        /// </summary>
        private bool showSelectedEar = true;
        /// <summary>
        /// -1 means there is no current test. SetCurrentTestIndex reads settings only for a
        /// non-negative index.
        /// </summary>
        private int currentTestIndex = -1;
        /// <summary>
        /// Set from the device logic in the constructor, then changed by the menu, restored
        /// settings and ear-change notices.
        /// </summary>
        private EarSide earSide = EarSide.Left;

        public WideBandTympanometryControl()
        {
            this.testType = Enums.TestType.WideBandTympanometry;
            this.Name = ImpConstants.WideBandTympanometryControlName;

            // Read before InitializeComponent, so a new control starts on the ear the device logic
            // has selected.
            this.earSide = LogicManager.Instance().Earside;

            // This creates panel3DTymp and the tab pages, so it must run before the sub-views are
            // added to them.
            InitializeComponent();

            // The 3D graph is a WPF view. Where WPF cannot load, the 3D tab stays empty and the
            // tympanogram and absorbance tabs work without it.
            try
            {
                this.tymp3DGraphControl = new WideBandTymp3DGraphControl();
                this.tymp3DGraphControl.ParentControl = this;
                this.tymp3DGraphControl.Dock = System.Windows.Forms.DockStyle.Fill;
                this.panel3DTymp.Controls.Add(this.tymp3DGraphControl);
            }
            catch (TypeLoadException)
            {
                this.tymp3DGraphControl = null;
            }

            this.absorbanceControl = new WideBandTympDualAbsorbanceControl();
            this.absorbanceControl.ParentControl = this;
            this.absorbanceControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageAbsorbances.Controls.Add(this.absorbanceControl);

            this.tripleTympControl = new WideBandTympTripleTympControl();
            this.tripleTympControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageTympanograms.Controls.Add(tripleTympControl);
        }

        #region IDockingControl
        /// <summary>
        /// Create a new instance of the WideBandTympanogramControl class and returns it.
        /// </summary>
        /// <returns></returns>
        public UserControl Create()
        {
            return new WideBandTympanometryControl();
        }

        /// <summary>
        /// Returns the DockStyle when this control was first initialized. 
        /// Should always try to dock FILL when used in the DisplayWizard.
        /// </summary>
        /// <returns> The dock style used when this class was created 
        /// (hopefully DockStyle.FILL)</returns>
        public DockStyle GetDockStyle()
        {
            return this.Dock;
        }

        /// <summary>
        /// Returns the default size of this control. It is used for allocating height and width of 
        /// the controls when loaded by the DisplayWizard.
        /// </summary>
        /// <returns>A default size of this control.</returns>
        public Size GetDefaultSize()
        {
            // This is only a starting allocation. The docked sub-views fill whatever space is
            // given.
            return new Size(50, 50);
        }

        /// <summary>
        /// Load this control. This controls assumes that the test array and the TestDataManager 
        /// is initialized and fully implemented with data.
        /// </summary>
        /// <param name="testes">A list of tests that will be available for this usercontrol to 
        /// load</param>
        public void LoadedByDisplayWizard(List<TestEntry> testes)
        {
            // The fixed ear items keep their Checked state when they are re-added below, so
            // setting it here from the flags is enough.
            UpdateContextMenu();

            this.tymp3DGraphControl?.LoadedByDisplayWizard(testes);
            this.tripleTympControl.LoadedByDisplayWizard(testes);
            this.absorbanceControl.LoadedByDisplayWizard(testes);

            // This must be set before the loop below, which adds items through
            // this.ContextMenuStrip.
            this.ContextMenuStrip = this.contextMenuStrip1;
            if (this.tymp3DGraphControl != null)
                this.tymp3DGraphControl.ContextMenuStrip = this.contextMenuStrip1;
            this.tripleTympControl.ContextMenuStrip = this.contextMenuStrip1;
            this.absorbanceControl.ContextMenuStrip = this.contextMenuStrip1;

            // Removes whatever the designer or an earlier load put in the menu, so repeated loads
            // do not duplicate items. The three ear items are re-added first, then a separator,
            // then one item per wideband test.
            this.contextMenuStrip1.Items.Clear();

            this.leftToolStripMenuItem.Text = Properties.Resources.StringShow + " " + Properties.Resources.StringLeft.ToLower();
            this.rightToolStripMenuItem.Text = Properties.Resources.StringShow + " " + Properties.Resources.StringRight.ToLower();
            this.showSelectedToolStripMenuItem.Text = Properties.Resources.StringShow + " " + Properties.Resources.StringSelectedEar.ToLower();

            this.contextMenuStrip1.Items.Add(this.leftToolStripMenuItem);
            this.contextMenuStrip1.Items.Add(this.rightToolStripMenuItem);
            this.contextMenuStrip1.Items.Add(this.showSelectedToolStripMenuItem);
            this.contextMenuStrip1.Items.Add(new ToolStripSeparator());

            // When no tests are associated yet, every wideband test in the list is associated, so
            // its menu item below comes up checked.
            bool associateAll = false;
            if (this.AssociatedTests.Count == 0)
            {
                associateAll = true;
            }

            // i counts every entry in testes, not only the wideband ones. The index stored in Tag
            // and used for association is therefore the test's position in the whole list.
            int i = 0;
            foreach (TestEntry entry in testes)
            {
                if (entry.testType == DWTestType.WideBandTympanometry)
                {
                    if (associateAll)
                    {
                        this.AssociateWithTest(i);
                    }
                    string text = Properties.Resources.StringShowFrom + " " + entry.testName;
                    ToolStripMenuItem toolstrip = new ToolStripMenuItem(text);
                    toolstrip.CheckOnClick = true;
                    toolstrip.Checked = false;
                    if (this.AssociatedTestsContains(i))
                    {
                        toolstrip.Checked = true;
                    }
                    // This keeps these items after the fixed ones when menus merge. For example,
                    // the entry at position 3 gets MergeIndex 0x65 + 3 = 104.
                    toolstrip.MergeIndex = 0x65 + i;
                    toolstrip.Tag = i;
                    this.ContextMenuStrip.Items.Add(toolstrip);
                    toolstrip.Click += new EventHandler(DWAssociateTest_Click);
                }
                i++;
            }
        }

        /// <summary>
        /// Unload this control. Currently this alghorithm does nothing.
        /// </summary>
        public void UnloadedByDisplayWizard()
        {
        }
        #endregion

        #region methods
        private void UpdateContextMenu()
        {
            this.leftToolStripMenuItem.Checked = this.showLeft;
            this.rightToolStripMenuItem.Checked = this.showRight;
            this.showSelectedToolStripMenuItem.Checked = this.showSelectedEar;
        }

        private void leftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The three show flags are mutually exclusive. Each menu handler sets exactly one of
            // them and refreshes the check marks before passing the click on to the sub-views.
            this.earSide = EarSide.Left;
            this.showLeft = true;
            this.showRight = false;
            this.showSelectedEar = false;
            UpdateContextMenu();
            this.absorbanceControl.leftToolStripMenuItem_Click(sender, e);
            this.tymp3DGraphControl?.leftToolStripMenuItem_Click(sender, e);
            this.tripleTympControl.leftToolStripMenuItem_Click(sender, e);
        }

        private void rightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.earSide = EarSide.Right;
            this.showLeft = false;
            this.showRight = true;
            this.showSelectedEar = false;
            UpdateContextMenu();
            this.absorbanceControl.rightToolStripMenuItem_Click(sender, e);
            this.tymp3DGraphControl?.rightToolStripMenuItem_Click(sender, e);
            this.tripleTympControl.rightToolStripMenuItem_Click(sender, e);
        }

        private void showSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // earSide is not changed here. It is taken from the device logic on the next test
            // start, Activate or load.
            this.showLeft = false;
            this.showRight = false;
            this.showSelectedEar = true;
            UpdateContextMenu();
            this.absorbanceControl.showSelectedToolStripMenuItem_Click(sender, e);
            this.tripleTympControl.showSelectedToolStripMenuItem_Click(sender, e);
            this.tymp3DGraphControl?.showSelectedToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Create a clone of this object and return it.
        /// </summary>
        /// <returns>The clone of this object.</returns>
        public IDockingControl Clone()
        {
            return new WideBandTympanometryControl
            {
                Name = ImpConstants.WideBandTympanometryControlName,
                AssociatedTests = this.AssociatedTests
            };
        }

        /// <summary>
        /// Method for starting a test.
        /// </summary>
        /// <param name="testIndex">Which test in testarray to start this method for.</param>
        /// <param name="subIndex">For this test type has no subtests.</param>
        public void OnStartTest(int testIndex, int subIndex)
        {
            // check if the test is to be shown 
            bool isValidTest = false;
            // Tests this control is not associated with are ignored, so runThisTest and the
            // current index stay as they are.
            foreach (int associatedTest in this.AssociatedTests)
            {
                if (associatedTest == testIndex)
                {
                    isValidTest = true;
                    break;
                }
            }

            // if not, return
            if (!isValidTest)
            {
                return;
            }

            TestDataManager tdm = TestDataManager.Instance();
            TestData tData = tdm.GetTestData(testIndex);
            if (tData.TestType == Enums.TestType.WideBandTympanometry)
            {
                this.currentTestIndex = testIndex;
                this.runThisTest = true;
                // In selected-ear mode the ear follows the one chosen in the device logic at test
                // start. Otherwise the fixed ear from the menu is used. With no flag set, earSide
                // keeps its previous value.
                if (this.showSelectedEar)
                {
                    this.earSide = LogicManager.Instance().Earside;
                }
                else
                {
                    if (this.showLeft)
                    {
                        this.earSide = EarSide.Left;
                    }
                    else if (this.showRight)
                    {
                        this.earSide = EarSide.Right;
                    }
                }

                this.absorbanceControl.OnStartTest(testIndex, subIndex, AssociatedTests);
                this.tripleTympControl.OnStartTest(testIndex, subIndex, AssociatedTests);
                this.tymp3DGraphControl?.OnStartTest(testIndex, subIndex, AssociatedTests);
            }
        }

        private void SetCurrentTestIndex(int index)
        {
            this.currentTestIndex = index;
            this.tymp3DGraphControl?.SetTestIndex(index);
            this.tripleTympControl.SetTestIndex(index);
            this.absorbanceControl.SetTestIndex(index);

            // A negative index still reaches the sub-views, but only a real test index has
            // settings to read. SettingsJustChanged is therefore reset whenever a real test
            // becomes current. The cast assumes wideband settings.
            if (this.currentTestIndex >= 0)
            {
                WideBandTympanometrySettings wts = (WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(this.currentTestIndex);
                wts.SettingsJustChanged = false;
            }
        }

        private delegate void OnDataReadyDelegate(int p);

        /// <summary>
        /// Signalize that the device has new data to add to a specific 
        /// test. The subcontrols are asked to update themselves.
        /// </summary>
        /// <param name="p">Value passed on to the subcontrols.</param>
        public void OnDataReady(int p)
        {
            // Device data may arrive off the UI thread. The call is queued with BeginInvoke and
            // this call returns at once, so the sub-views update later on the UI thread, after the
            // caller has continued.
            if (this.InvokeRequired)
            {
                OnDataReadyDelegate d = new OnDataReadyDelegate(this.OnDataReady);
                this.BeginInvoke(d, new object[] { p });
                return;
            }

            // Data outside a running test is dropped. runThisTest is set only by OnStartTest for
            // an associated wideband test and cleared by OnTestDone. So the OnDataReady(0) calls
            // used to redraw after an ear or data-set change only take effect while a test is
            // running.
            if (!this.runThisTest)
            {
                return;
            }

            // call the subcontrols to update themselves
            this.tymp3DGraphControl?.OnDataReady(p);
            this.tripleTympControl.OnDataReady(p);
            this.absorbanceControl.OnDataReady(p);
        }

        /// <summary>
        /// Method that is called when a test is done.
        /// It is triggered from Workspace when all tests are done.
        /// </summary>
        /// <param name="testIndex">The index of the test that was done.</param>
        /// <param name="subIndex">Can be either 1 or 2. 1 and 2 only for TwinTymp</param>
        public void OnTestDone(int testIndex, int subIndex)
        {
            MethodInvoker method = null;
            if (this.InvokeRequired)
            {
                if (method == null)
                {
                    method = delegate
                    {
                        this.OnTestDone(testIndex, subIndex);
                    };
                }
                this.BeginInvoke(method); 
                return;
            }

            // runThisTest is cleared only after all three sub-views accept the completion. If one
            // of them throws, the exception is swallowed, the remaining sub-views are not told and
            // runThisTest stays true.
            try
            {
                this.tymp3DGraphControl?.OnTestDone(testIndex, subIndex);
                this.tripleTympControl.OnTestDone(testIndex, subIndex);
                this.absorbanceControl.OnTestDone(testIndex, subIndex);
                this.runThisTest = false;
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Called when a subtest is done. But no test was done as a whole.
        /// </summary>
        /// <param name="testIndex">The index of the test that was done.</param>
        public void OnSubTestDone(int testIndex)
        {
        }

        /// <summary>
        /// Called when starting a subtest.
        /// </summary>
        /// <param name="testIndex">Index of test where test starts.</param>
        public void OnSubTestStart(int testIndex)
        {
        }

        /// <summary>
        ///  This is called when the ActiveTest in the testarray in Workspace is changed.
        /// </summary>
        /// <param name="testIndex">The test that is active now.</param>
        public void OnTestChange(int testIndex)
        {
        }

        /// <summary>
        /// Will be called when settings for this test is changed.
        /// </summary>
        /// <param name="testIndex">The test where settings is changed.</param>
        /// <param name="subIndex">The subtest is changed.</param>
        public void OnSettingsChanged(int testIndex, int subIndex)
        {
        }

        /// <summary>
        /// Initialize a UserControl. Same as clear, but does also initialize variables.
        /// </summary>
        public void InitializeUsercontrol()
        {
            this.ClearControl();
            // Marks that no test is current before SetTestIndex is called.
            this.currentTestIndex = -1;
            this.SetTestIndex(-1);
        }

        /// <summary>
        /// Prepare this usercontrol for a new test. It means that all data is
        /// cleared and all other graphical representations are cleared too.
        /// </summary>
        public void ClearControl()
        {
            this.tymp3DGraphControl?.ClearCurrentControl(0, 0);
            this.tripleTympControl.ClearControl();
            this.absorbanceControl.ClearControl();
            // Resetting this flag lets the next SetView take the view from the test settings
            // again.
            this.userChangedDefaultView = false;
        }

        /// <summary>
        /// Called by Workspace when Titan is closing down.
        /// Can be used to change app.config settings(to save them). This is in no way
        /// needed even if this method does nothing.
        /// </summary>
        public void OnClose()
        {
        }

        public void OnChangeSelectedEar(EarSide side)
        {
            MethodInvoker method = null;
            // Ear changes may come from another thread. In that case the call is requeued on the
            // UI thread and this call returns at once.
            if (this.InvokeRequired)
            {
                if (method == null)
                {
                    method = delegate
                    {
                        this.OnChangeSelectedEar(side);
                    };
                }
                this.BeginInvoke(method);
                return;
            }

            this.earSide = side;

            this.tymp3DGraphControl?.OnChangeSelectedEar(side);
            this.tripleTympControl.OnChangeSelectedEar(side);
            this.absorbanceControl.OnChangeSelectedEar(side);

            // The redraw goes through OnDataReady, which does nothing unless a test is running.
            this.OnDataReady(0);
        }

        /// <summary>
        /// This method is called when test changes. This usercontrol may or may not have 
        /// had a reference to the OnStartTest before. If not all tests should be considered loaded.
        /// </summary>
        /// <param name="testIndex"></param>
        public void Activate(int testIndex)
        {
            this.tymp3DGraphControl?.Activate(testIndex);
            this.tripleTympControl.Activate(testIndex);
            this.absorbanceControl.Activate(testIndex);

            // The sub-views are always activated. The test index and ear are only resolved while a
            // test is running.
            if (!this.runThisTest)
            {
                return;
            }

            // if there is data for this test
            if (this.AssociatedTestsContains(testIndex))
            {
                this.SetCurrentTestIndex(testIndex);
            }
            else if (this.currentTestIndex == -1)
            {
                // With no current test, this falls back to the first associated test. It indexes
                // the list, so AssociatedTests must hold at least one entry while a test is
                // running.
                this.SetCurrentTestIndex(this.AssociatedTests[0]);
            }

            // If both showLeft and showRight are set, right is applied last and wins. If neither
            // is set, the ear is left unchanged.
            if (!this.showSelectedEar)
            {
                if (this.showLeft)
                {
                    this.OnChangeSelectedEar(EarSide.Left);
                }

                if (this.showRight)
                {
                    this.OnChangeSelectedEar(EarSide.Right);
                } 
            }
            else
            {
                this.OnChangeSelectedEar(LogicManager.Instance().Earside);
            }
        }

        /// <summary>
        /// This method is called when the testcontrol is used in the test specific stuff.
        /// (pause and continue is suppose to be implemented here).
        /// </summary>
        /// <param name="testIndex">The index of the intrested test in the array.</param>
        /// <param name="subtest">this testcontrol (WBT) has no subtests.</param>
        /// <param name="value">More specific specification of the function 
        /// than the subtest-agument.</param>
        public void DoPause(int testIndex, int subtest, int value)
        {
        }

        /// <summary>
        /// Deactivate - this means the UserControl is inactive and should not 
        /// try to be initialized with data from testarray.
        /// </summary>
        public void Deactivate()
        {
            this.tymp3DGraphControl?.Deactivate();
            this.tripleTympControl.Deactivate();
            this.absorbanceControl.Deactivate();
        }

        /// <summary>
        /// Update the control when the device is set in auto or manual mode.
        /// </summary>
        /// <param name="isManual">is the device in manual mode?</param>
        public void SetManualMode(bool isManual)
        {
        }

        /// <summary>
        /// Sets the test index.
        /// </summary>
        /// <param name="testIndex">The test index.</param>
        public void SetTestIndex(int testIndex)
        {
            // Only wideband tests are taken on. A negative index or another test type leaves the
            // current index and view untouched.
            if (testIndex >= 0 && LogicManager.Instance().GetTestSettings(testIndex).Testtype == Enums.TestType.WideBandTympanometry)
            {
                // This must run before SetView, which reads currentTestIndex.
                SetCurrentTestIndex(testIndex);
                SetView();

                if (this.earSide ==
                    LogicManager.Instance().Earside
                    && LogicManager.Instance().GetTestSettings(this.currentTestIndex).Testtype == Enums.TestType.WideBandTympanometry)
                {
                    TestDataManager tdm = TestDataManager.Instance();
                    TestData tData = tdm.GetTestData(this.currentTestIndex);
                    if (tData == null)
                    {
                        return;
                    }

                    WideBandTympanometryTestData wbttData = (WideBandTympanometryTestData)tData;
                }
            }
        }

        /// <summary>
        /// This is a method for sending direct messages to this or inherited 
        /// objects without these explicitly knowing about the sender. What 
        /// arguments and fields that follows the message/command are 
        /// implied both in sender module and reciever module without being 
        /// explicitly provided. 
        /// Thus any UserControl or other object may send messages to its 
        /// subcontrols or superobjects without actually knowing anything 
        /// about these recievers. This will however only work if the obj-
        /// parameter is understandable to the reciever - which may be 
        /// unknown to the sender.
        /// 
        /// DN_SENDCOMMAND (DISPLAYWIZARD_USERSTRING,      (char*)(const char*) messagestring, int testindex, type of control [dv.PSYCHOACOUSTIC])
        /// </summary>
        /// <param name="obj">The data objects/array of objects that is 
        /// explicitly set.</param>
        public void SendMessageToControls(object obj)
        {
            this.tymp3DGraphControl?.SendMessageToControls(obj);
            this.tripleTympControl.SendMessageToControls(obj);
            this.absorbanceControl.SendMessageToControls(obj);
        }

        /// <summary>
        /// Shows the warning.
        /// </summary>
        public void ShowWarning(int subIndex, string text, int level)
        {
        }

        /// <summary>
        /// Clears the control.
        /// </summary>
        /// <param name="testIndex">Index of the test.</param>
        /// <param name="subIndex">Index of the sub.</param>
        public void ClearControl(int testIndex, int subIndex)
        {
        }

        /// <summary>
        /// Change the settings in the control.
        /// </summary>
        public void SettingsChanged()
        {
        }

        public void LoadProtocol(string selectedTestName)
        {
        }

        private void dataSet_Click(object sender, EventArgs e)
        {
            TestDataManager tdm = TestDataManager.Instance();
            TestData tData = tdm.GetTestData(this.currentTestIndex);
            if (tData == null)
            {
                return;
            }

            WideBandTympanometryTestData wtData = (WideBandTympanometryTestData)tData;

            // Only the data lines of the ear currently shown are affected.
            List<WideBandTympTestDataMatrix> wbttds = wtData.GetWideBandTestDataLine(this.earSide);

            // first deselect all data
            foreach (WideBandTympTestDataMatrix wbttd in wbttds)
            {
                // Every line is deselected first, so the clicked one ends up as the only selected
                // line.
                wbttd.Deselect();
            }

            // then select this data
            ((WideBandTympTestDataMatrix)((ToolStripMenuItem)sender).Tag).Select();

            // and refesh the UI
            this.OnDataReady(0);
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int pageNumber = ((System.Windows.Forms.TabControl)(ZenveNo.UI.TabControl)sender).SelectedIndex;
            this.tabControl1.TabColor = Color.White;

            // Setting SelectedIndex from SetView also raises this event whenever the index
            // actually changes. After the first such change the flag is set, and SetView stops
            // taking the view from the test settings until ClearControl resets it.
            this.userChangedDefaultView = true;

            // Page numbers follow the designer's tab order: 0 is the 3D graph, 1 the tympanograms
            // and 2 the absorbances. SetView maps the other way, so the two must be kept in step.
            // An unknown index falls back to the 3D graph.
            switch (pageNumber)
            {
                case 0:
                    this.defaultView = Enums.WBTDefaultView.Graph3D;
                    break;
                case 1:
                    this.defaultView = Enums.WBTDefaultView.Tympanograms;
                    break;
                case 2:
                    this.defaultView = Enums.WBTDefaultView.Absorbances;
                    break;
                default:
                    this.defaultView = Enums.WBTDefaultView.Graph3D;
                    break;
            }
        }

        /// <summary>
        /// Changes default view. But only if user hasn't changed it by himself before.
        /// </summary>
        private void SetView()
        {
            // The view comes from WideBandTympanometrySettings only when the user has not picked a
            // tab and a test is current. The cast assumes the current test's settings are wideband
            // settings, which SetTestIndex checks before calling in.
            if (!this.userChangedDefaultView && this.currentTestIndex >= 0)
            {
                WideBandTympanometrySettings wts = (WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(this.currentTestIndex);
                this.defaultView = wts.WbtDefaultView;
                this.tymp3DGraphControl?.SetDefaultView();
            }

            // This is the reverse of the mapping in tabControl1_SelectedIndexChanged. A value
            // outside the three known views selects the 3D tab.
            switch (this.defaultView)
            {
                case Enums.WBTDefaultView.Graph3D:
                    this.tabControl1.SelectedIndex = 0;
                    break;
                case Enums.WBTDefaultView.Tympanograms:
                    this.tabControl1.SelectedIndex = 1;
                    break;
                case Enums.WBTDefaultView.Absorbances:
                    this.tabControl1.SelectedIndex = 2;
                    break;
                default:
                    this.tabControl1.SelectedIndex = 0;
                    break;
            }
        }

        internal void UpdateGraphs()
        {
            this.absorbanceControl.UpdateAbsorbanceGraphs();
            this.tripleTympControl.UpdateTympGraphs();
            this.tymp3DGraphControl?.Update3DGraph();
        }

        internal void UpdateDataSet()
        {
            this.UpdateGraphs();
        }

        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
        }

        #region ControlTransferInterface Members
        ///<Summary>
        /// Sets all the setting that are transfers by the field
        /// ControlSettings. 
        ///</Summary>
        void ControlTransferInterface.SetControlSettings(ControlSettings settings)
        {
            // A settings object of another type, or null, throws before any field is assigned. The
            // control then keeps its current flags and passes nothing to the sub-views.
            try
            {
                WideBandTympanometryControlSettings wbtSett = (WideBandTympanometryControlSettings)settings;
                this.showLeft = wbtSett.showLeft;
                this.showRight = wbtSett.showRight;
                this.showSelectedEar = wbtSett.showSelectedEar;
            }
            catch (Exception)
            {
                return;
            }

            // If both restored flags are set, right wins. If neither is set, earSide keeps its
            // current value.
            if (!this.showSelectedEar)
            {
                if (this.showLeft)
                {
                    this.earSide = EarSide.Left;
                }

                if (this.showRight)
                {
                    this.earSide = EarSide.Right;
                }
            }
            else
            {
                this.showSelectedEar = true;
            }

            this.absorbanceControl.SetControlSettings(settings);
            this.tripleTympControl.SetControlSettings(settings);
            this.tymp3DGraphControl?.SetControlSettings(settings);

            // The associated tests are replaced only after the sub-views have taken the settings.
            this.AssociatedTests = settings.AssociatedTests;
        }

        /// <summary>
        /// Requests a ControlSettings object that may be unboxed into a 
        /// ControlSetting sub class object.
        /// </summary>
        /// <returns></returns>
        ControlSettings ControlTransferInterface.GetControlSettings()
        {
            WideBandTympanometryControlSettings settings = new WideBandTympanometryControlSettings();

            // earSide itself is not saved. SetControlSettings rebuilds it from the three flags.
            settings.AssociatedTests = this.AssociatedTests;

            settings.showLeft = this.showLeft;
            settings.showRight = this.showRight;
            settings.showSelectedEar = this.showSelectedEar;

            return settings;
        }
        #endregion
        private void WideBandTympanometryControl_Load(object sender, EventArgs e)
        {
            if (this.showSelectedEar)
            {
                this.OnChangeSelectedEar(LogicManager.Instance().Earside);
            }
            else
            {
                if (this.showLeft)
                {
                    this.OnChangeSelectedEar(EarSide.Left);
                }
                else
                {
                    // Unlike Activate and OnStartTest, right is the fallback here when neither the
                    // selected ear nor left is shown. This way the sub-views always get an ear on
                    // load.
                    this.OnChangeSelectedEar(EarSide.Right);
                }
            }
        }

        /// <summary>
        /// Dispose the control, and all graphs.
        /// </summary>
        /// <param name="disposing">dispose</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void DisposeAll()
        {
            if (this.contextMenuStrip1 != null)
            {
                this.contextMenuStrip1.Items.Clear();
            }

            if (this.tymp3DGraphControl != null)
            {
                this.tymp3DGraphControl.Dispose();
                this.tymp3DGraphControl = null;
            }

            if (this.tripleTympControl != null)
            {
                this.tripleTympControl.Dispose();
                this.tripleTympControl = null;
            }

            if (this.absorbanceControl != null)
            {
                this.absorbanceControl.Dispose();
                this.absorbanceControl = null;
            }
        }
        #endregion
    }
}
