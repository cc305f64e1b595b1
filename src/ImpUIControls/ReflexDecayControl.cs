/*
 * Shows reflex decay measurements as a stack of graphs, with one DecayTemplateControl for each
 * sub-reflex setting of a ReflexDecay test that this control is associated with. Activate reads
 * the test settings, rebuilds decayTemplateControlList, and lays the graphs out in panel1 through
 * ReSizeControl, which picks either DrawPercent or DrawAbsolut. While a test runs, the session
 * callbacks (OnStartTest, OnSubTestStart, ClearControl, OnDataReady, SendMessageToControls) clear
 * or fill single graphs by sub-test index, and they use currnetTestIndex to tell whether a run is
 * being followed. Which ear is shown comes from the context menu flags or from the ear selected in
 * LogicManager. Activate must fill the graph list first; until then the index checks drop every
 * data callback.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using DisplayWizard;
using ZenveNo.UI;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ControlMessage;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ImpCommon = ZALNERO.Titan.Suite.Impedance.ImpCommon;

namespace ImpUIControls
{
    public partial class ReflexDecayControl : TitanUserControl, IDockingControl, ISessionObserver, ISettingObserver, ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting.ControlTransferInterface
    {
        /// <summary>
        /// Three parallel lists filled by Activate, with one entry per sub-reflex setting; entry i
        /// goes to the graph at index i.
        /// </summary>
        private List<String> StimulusTextList = new List<String>();
        private List<String> StimulusValueList = new List<String>();
        private List<String> StimulusTextListSmallFormat = new List<String>();

        /// <summary>
        /// Index in this list equals the sub-test index and the matrix row used by the data
        /// callbacks. The graphs are built in code and released by DisposeAllDecays.
        /// </summary>
        private List<DecayTemplateControl> decayTemplateControlList = new List<DecayTemplateControl>();
        /// <summary>
        /// Used only for a single graph in ReSizeControl: client height below 80 or client width
        /// below 130 selects the scrolling DrawAbsolut layout.
        /// </summary>
        private int miniHightSize = 80;
        private int miniWidthSize = 130;
        
        /// <summary>
        /// Settings of the test last built by Activate; the same object is cast to
        /// ReflexDecaySettings to read the decay-specific values.
        /// </summary>
        private ReflexSettings rs;

        /// <summary>
        /// Default value only; Activate overwrites it with the test's TestDuration before any graph
        /// is created.
        /// </summary>
        private int testDuration = 30;
        /// <summary>
        /// Stays 0 until Activate runs; ReSizeControl returns early on 0, which also keeps the
        /// layout methods from dividing by zero.
        /// </summary>
        private int numberOfGraph = 0;
        /// <summary>
        /// Ear whose data is read from the matrix and drawn; it is set by the menu handlers,
        /// SetControlSettings, Load and OnChangeSelectedEar.
        /// </summary>
        private EarSide earSide = EarSide.Left;
        /// <summary>
        /// Result of the most recent CheckRunThisTest call; SendMessageToControls reads it later,
        /// so it reflects whichever test index was checked last.
        /// </summary>
        private bool runThisTest = false;
        
        /// <summary>
        /// Test whose graphs are currently built, or -1 for none; Activate compares against it to
        /// decide whether to only refresh or to rebuild.
        /// </summary>
        private int intTestID = -1;
        /// <summary>
        /// Test index of the run being followed, or -1 when no associated ReflexDecay run is
        /// active; OnDataReady, ClearControl and OnSubTestStart do nothing while it is -1.
        /// </summary>
        private int currnetTestIndex = -1;
        /// <summary>
        /// Sub-test currently measured; stimulus level messages are routed to the graph at this
        /// index.
        /// </summary>
        private int currentSubTestIndex = -1;
        
        /// <summary>
        /// Ear display mode. The menu handlers set exactly one of these three flags;
        /// showSelectedEar means the shown ear follows the globally selected ear.
        /// </summary>
        private bool showLeft = false;
        private bool showRight = false;
        private bool showSelectedEar = true;
        /// <summary>
        /// Set once the fallback branch of Activate has built graphs for an associated test, so
        /// that branch runs only once per instance.
        /// </summary>
        private bool IsCreatedFirstTime = false;
        /// <summary>
        /// Passed to the data copies so curves are drawn with positive or negative orientation;
        /// DeferoReflexDirection overrides the test setting when it is non-zero.
        /// </summary>
        private bool displayPositive = true;
        /// <summary>
        /// Only changes the headline: when following the selected ear inside the display wizard,
        /// the headline shows both ears.
        /// </summary>
        private bool loadedByDisplayWizard = false;

        /// <summary>
        /// Plain accessor; setting it neither reloads curves nor updates the headline, unlike
        /// OnChangeSelectedEar.
        /// </summary>
        public EarSide EarSide
        {
            get { return earSide; }
            set { earSide = value; }
        }

        private HeadlineControl HLControl;

        /// <summary>
        /// testType is assigned before InitializeComponent. The minimum sizes set here are read
        /// later by the layout code.
        /// </summary>
        public ReflexDecayControl()
        {
            testType = TestType.ReflexDecay;
            InitializeComponent();

            // Double-buffered user painting and transparent background support, which together
            // with the transparent BackColor set in the designer let the parent show through
            // without flicker.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            this.Name = ImpCommon.ImpConstants.ReflexDecayControlName;

            // minLarge is not read in this class. minMedium limits multi-graph layouts and
            // minSmall limits single-graph layouts in ReSizeControl and DrawAbsolut.
            this.minLarge.Width = 280;
            this.minLarge.Height = 400;

            this.minMedium.Width = 210;
            this.minMedium.Height = 240;

            this.minSmall.Width = 180;
            this.minSmall.Height = 150;

            // The 35-pixel headline is placed in groupBox1 next to panel1; UpdateGraphTitle sets
            // its heading and ear.
            this.HLControl = new HeadlineControl();
            this.HLControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.HLControl.Location = new System.Drawing.Point(0, 0);
            this.HLControl.Size = new System.Drawing.Size(Size.Width, 35);
            this.groupBox1.Controls.Add(this.HLControl);

            // Sets the initial headline, with loadedByDisplayWizard still false, so it shows the
            // current earSide.
            UpdateGraphTitle();
        }

        /// <summary>
        /// Accepts -1, 0 or 1. A value of 0 means Activate takes the orientation from the test
        /// settings; otherwise the sign fixes displayPositive.
        /// </summary>
        private int deferoReflexDirection = 0;
        public int DeferoReflexDirection
        {
            get { return deferoReflexDirection; }
            set
            {
                // Any value outside -1..1 throws and leaves both fields unchanged.
                if (value < -1 || value > 1)
                {
                    throw new Exception("Invalid parameter");
                }

                deferoReflexDirection = value;
                // A value of 0 leaves displayPositive as it was, so an earlier forced orientation
                // persists until the next Activate reads the settings.
                if( value > 0)
                {
                    displayPositive = true;
                }
                if (value < 0)
                {
                    displayPositive = false;
                }
            }
        }


        #region Public members
        /// <summary>
        /// Returns a fresh control with default state, unlike Clone, which carries over the ear
        /// mode and test association.
        /// </summary>
        public System.Windows.Forms.UserControl Create()
        {
            return new ReflexDecayControl();
        }

        public Size GetDefaultSize()
        {
            return new Size(50, 100);
        }

        public DockStyle GetDockStyle()
        {
            return this.Dock;
        }
        #endregion

        #region IDockingControl Members

        /// <summary>
        /// Attaches the context menu and appends a separator plus one checkable "show from" item
        /// for each entry in testes whose type matches this control. If the control has no
        /// associations yet, it associates itself with every matching test. Each item's Tag holds
        /// the entry's position in the full testes list, and DWAssociateTest_Click receives that
        /// position.
        /// </summary>
        public void LoadedByDisplayWizard(List<TestEntry> testes)
        {
            UpdateContextMenu();
            ContextMenuStrip = contextMenuStrip1;

            this.ContextMenuStrip.Items.Add(new ToolStripSeparator());

            bool initTests = false;

            // Decided once before the loop, so associating the first matching test does not stop
            // the rest from being associated.
            if (AssociatedTests.Count == 0)
            {
                initTests = true;
            }

            // j counts every entry, including non-matching ones; for testes [other, ReflexDecay,
            // ReflexDecay], the two items are tagged 1 and 2 with MergeIndex 102 and 103.
            int j = 0;
            foreach (TestEntry test in testes)
            {
                if ((int)test.testType == (int)this.testType)
                {
                    if (initTests == true)
                    {
                        AssociateWithTest(j);
                    }

                    string text = ImpUIControls.Properties.Resources.StringShowFrom + " " + test.testName;
                    ToolStripMenuItem testEntryItem = new ToolStripMenuItem(text);
                    testEntryItem.CheckOnClick = true;
                    testEntryItem.Checked = false;
                    // Checked after any AssociateWithTest call above, so a test just associated
                    // appears checked.
                    if (AssociatedTestsContains(j))
                    {
                        testEntryItem.Checked = true;
                    }
                    testEntryItem.MergeIndex = 101 + j;
                    testEntryItem.Tag = j;
                    this.ContextMenuStrip.Items.Add(testEntryItem);
                    testEntryItem.Click += new EventHandler(this.DWAssociateTest_Click);
                }
                j++;
            }

            loadedByDisplayWizard = true;
            UpdateGraphTitle();
        }

        /// <summary>
        /// Removes the menu and clears the wizard flag; the headline keeps its current text until
        /// the next UpdateGraphTitle call.
        /// </summary>
        public void UnloadedByDisplayWizard()
        {
            this.ContextMenuStrip = null;
            loadedByDisplayWizard = false;
        }

        /// <summary>
        /// Copies the ear mode, the ear and the test associations, but not the graphs or the
        /// orientation override. Resetting the indices to -1 and IsCreatedFirstTime to false makes
        /// the clone build its own graphs on its first Activate.
        /// </summary>
        public IDockingControl Clone()
        {
            ReflexDecayControl theClone = new ReflexDecayControl();

            theClone.showLeft = showLeft;
            theClone.showRight = showRight;
            theClone.showSelectedEar = showSelectedEar;

            theClone.IsCreatedFirstTime = false;
            theClone.EarSide = EarSide;
            theClone.intTestID = -1;
            theClone.currnetTestIndex = -1;
            theClone.AssociatedTests = AssociatedTests;
            return theClone;
        }
        #endregion

        #region ISessionObserver Members
        /// <summary>
        /// CheckRunThisTest fills runThisTest first. A test that is not associated, or not a
        /// ReflexDecay test, resets currnetTestIndex to -1 so later data callbacks are ignored.
        /// testIsRunning is set before the type and ear checks.
        /// </summary>
        public void OnStartTest(int testIndex, int subIndex)
        {
            CheckRunThisTest(testIndex);
            if (!runThisTest)
            { 
                currnetTestIndex = -1;
                return;
            }

            currentSubTestIndex = subIndex;

            testIsRunning = true;

            if (LogicManager.Instance().GetTestSettings(testIndex).Testtype != TestType.ReflexDecay)
            {
                currnetTestIndex = -1;
                return;
            }
            // A run on the other ear returns before any graph is cleared and before
            // currnetTestIndex is assigned.
            if (earSide != LogicManager.Instance().Earside)
            { 
                return;
            }

            //Clear all previous graphs
            if (0 <= subIndex && subIndex < decayTemplateControlList.Count)
            {
                decayTemplateControlList[subIndex].Clear();
                decayTemplateControlList[subIndex].UpdateUi();
            }
            currnetTestIndex = testIndex;
        }

        public delegate void ClearOneGraphDelegate(int testIndex, int subIndex);
        /// <summary>
        /// When called from a non-UI thread, it queues itself on the UI thread with BeginInvoke and
        /// returns at once. The guard checks currnetTestIndex rather than the testIndex argument,
        /// so a clear only applies while an associated run is being followed.
        /// </summary>
        public void ClearControl(int testIndex, int subIndex)
        {
            if (this.InvokeRequired)
            {
                ClearOneGraphDelegate d = new ClearOneGraphDelegate(ClearControl);
                this.BeginInvoke(d, testIndex, subIndex);
            }
            else
            {
                if ( currnetTestIndex != -1
                  && LogicManager.Instance().GetTestSettings(currnetTestIndex).Testtype == TestType.ReflexDecay
                  && earSide == LogicManager.Instance().Earside
                  && 0 <= subIndex
                  && subIndex < decayTemplateControlList.Count
                  )
                {
                    decayTemplateControlList[subIndex].Clear();
                    decayTemplateControlList[subIndex].UpdateUi();
                }
            }
        }

        /// <summary>
        /// p is the sub-test index. The method reads the last data line of column 0 in row p of the
        /// current ear's matrix, then writes the decay, pressure and level labels and the curves of
        /// graph p.
        /// </summary>
        public void OnDataReady(int p)
        {
            if (currnetTestIndex == -1)
                return;
            if (LogicManager.Instance().GetTestSettings(currnetTestIndex).Testtype != TestType.ReflexDecay)
                return;
            TestData testData = TestDataManager.Instance().GetTestData(currnetTestIndex);
            if (testData == null)
                return;
            ReflexTestData reflexTestData = (ReflexTestData)testData;
            if (reflexTestData == null)
                return;

            // Data is read for this control's earSide, not for the ear currently being tested.
            ReflexMatrixData reflexMatrix = reflexTestData.GetReflexMatrixData(earSide);
            if (reflexMatrix == null)
                return;

            ReflexDecayTestDataLine lastLine = (ReflexDecayTestDataLine)reflexMatrix.GetTestData(p, 0).GetLastDataLine();

            if (lastLine != null)
            {
                if (0 <= p && p < decayTemplateControlList.Count)
                {
                    // Labels are set before the curves, and InitGraphToolTip runs after the curves
                    // are updated; UpdateUi repaints once at the end.
                    decayTemplateControlList[p].SetDecayValue(lastLine.DecayValue.ToString());
                    decayTemplateControlList[p].SetPressureValue(lastLine.TestPressure.ToString());
                    decayTemplateControlList[p].SetLevelValue(lastLine.Level.ToString());
                        decayTemplateControlList[p].UpdateCurves(lastLine.ResultData.GetCopyOfDataList(displayPositive),
                                                                 lastLine.GetCopyOfStimulusCurve(),
                                                                 earSide);
                        decayTemplateControlList[p].InitGraphToolTip();
                        decayTemplateControlList[p].UpdateUi();
                }
            }
            // Runs even when no line was found or p was out of range.
            UpdateGraphTitle();
        }

        /// <summary>
        /// Clearing the flag stops SendMessageToControls from writing stimulus levels into a graph
        /// once the run ends.
        /// </summary>
        public void OnTestDone(int testIndex, int subIndex)
        {
            testIsRunning = false;
        }

        public void OnSubTestDone(int testIndex)
        {
        }

        /// <summary>
        /// Despite its name, testIndex is used here as the sub-test index. It is stored for level
        /// messages, and the matching graph is cleared when the followed run is ReflexDecay on this
        /// ear.
        /// </summary>
        public void OnSubTestStart(int testIndex)
        {
            if (currnetTestIndex == -1)
                return;
            currentSubTestIndex = testIndex;
            if (   LogicManager.Instance().GetTestSettings(currnetTestIndex).Testtype != TestType.ReflexDecay
                || earSide != LogicManager.Instance().Earside
                || testIndex < 0
                || testIndex >= decayTemplateControlList.Count)
                return;
            decayTemplateControlList[testIndex].Clear();
            decayTemplateControlList[testIndex].UpdateUi();
        }

        public void OnTestChange(int testIndex)
        {
        }
        #endregion

        #region ISettingObserver Members

        /// <summary>
        /// Pushes the new TestDuration of an associated ReflexDecay test to every graph. The cast
        /// to ReflexDecaySettings only happens after the type check.
        /// </summary>
        public void OnSettingsChanged(int testIndex, int subIndex)
        {
            if (testIndex == -1)
                return;

            CheckRunThisTest(testIndex);
            if (!runThisTest)
                return;
                
            if (LogicManager.Instance().GetTestSettings(testIndex).Testtype != TestType.ReflexDecay)
                return;

            int duration = ((ReflexDecaySettings)LogicManager.Instance().GetTestSettings(testIndex)).TestDuration;
            foreach (DecayTemplateControl control in decayTemplateControlList)
            {
                control.OnSettingsChanged(duration);
            }
       }
        #endregion

        /// <summary>
        /// Forgets the built test so the next Activate rebuilds, and clears the curves of the
        /// existing graphs without disposing them.
        /// </summary>
        public void InitializeUsercontrol()
        {
            this.intTestID = -1;

            ClearAllCurve();
        }

        #region  Clear CurvesClick
        private void ClearAllCurve()
        {
            for (int i = 0; i < decayTemplateControlList.Count; i++)
            {
                decayTemplateControlList[i].Clear();
                decayTemplateControlList[i].UpdateUi();
            }
       }
        #endregion

        public void OnClose()
        {
            return;
        }

        /// <summary>
        /// The ear only changes while following the selected ear, but curves and headline are
        /// refreshed in every case, so a fixed-ear control simply redraws its own ear.
        /// </summary>
        public void OnChangeSelectedEar(EarSide side)
        {
            if (showSelectedEar == true)
            {
                earSide = side;
                
                foreach (DecayTemplateControl control in decayTemplateControlList)
                {
                    control.OnChangeSelectedEar(side);
                }
            }

            UpdateCurves();
            UpdateGraphTitle();
        }

        private delegate void UpdateGraphTitleDelegate();
        /// <summary>
        /// Marshals to the UI thread with BeginInvoke when needed. The heading is always Decay; the
        /// ear shown is Both when following the selected ear inside the display wizard, and earSide
        /// otherwise.
        /// </summary>
        private void UpdateGraphTitle()
        {
            if (this.InvokeRequired)
            {
                UpdateGraphTitleDelegate d = new UpdateGraphTitleDelegate(UpdateGraphTitle);
                this.BeginInvoke(d);
            }
            else
            {
                string str = ImpUIControls.Properties.Resources.StringSelectedEar;
                if (showSelectedEar == true && loadedByDisplayWizard == true)
                {
                    str = ImpUIControls.Properties.Resources.StringSelectedEar;
                    HLControl.EarSide = EarSide.Both;
                    HLControl.Heading = ImpUIControls.Properties.Resources.Decay;
                }

                else
                {
                    if (earSide == EarSide.Left)
                    {
                        str = ImpUIControls.Properties.Resources.StringLeft;
                    }
                    else if (earSide == EarSide.Right)
                    {
                        str = ImpUIControls.Properties.Resources.StringRight;
                    }
                    HLControl.EarSide = earSide;
                    HLControl.Heading = ImpUIControls.Properties.Resources.Decay;
                }
            }
        }

        /// <summary>
        /// Reloads every graph from the stored data of intTestID for earSide. Row index maps to
        /// graph index. Within a row, every column whose data and stimulus lists are both present
        /// updates the same graph, so the last such column wins: with columns 1 and 2 filled, the
        /// graph ends up showing column 2.
        /// </summary>
        private void UpdateCurves()
        {
            TestData testData = TestDataManager.Instance().GetTestData(intTestID);
            if (testData == null)
                return;
            if (testData.TestType != TestType.ReflexDecay)
                return;

            ReflexTestData reflexTestData = (ReflexTestData)testData; 

            ReflexMatrixData matrixData = reflexTestData.GetReflexMatrixData(earSide);
            List<List<XYPointList>> matrixList = matrixData.GetMatrixDataList(earSide, displayPositive);
            List<List<XYPointList>> stimulusMatrixList = matrixData.GetMatrixStimulusDataList(earSide);
            if (matrixList != null)
            {
                for (int rowIndex = 0; rowIndex < matrixList.Count; rowIndex++)
                {
                    // Each row is walked with the column count of row 0.
                    for (int rowIndexAtt = 0; rowIndexAtt < matrixList[0].Count; rowIndexAtt++)
                    {
                        if (matrixList[rowIndex][rowIndexAtt] != null && stimulusMatrixList[rowIndex][rowIndexAtt] != null)
                        {
                            if (stimulusMatrixList[rowIndex][rowIndexAtt] != null && matrixList[rowIndex][rowIndexAtt] != null)
                            {
                                decayTemplateControlList[rowIndex].UpdateCurves(matrixList[rowIndex][rowIndexAtt].PointList,
                                                                                stimulusMatrixList[rowIndex][rowIndexAtt].PointList,
                                                                                earSide);
                            }
                            else
                            {
                                decayTemplateControlList[rowIndex].UpdateCurves(matrixList[rowIndex][rowIndexAtt].PointList,
                                                                                  null,
                                                                                  earSide);
                            }
                            // Labels come from that cell's last data line and are blanked when the
                            // cell has none, so stale values from another ear or test do not
                            // remain.
                            ReflexDecayTestDataLine lastLine = (ReflexDecayTestDataLine)matrixData.GetTestData(rowIndex, rowIndexAtt).GetLastDataLine();
                            if (lastLine != null)
                            {
                                decayTemplateControlList[rowIndex].SetDecayValue(lastLine.DecayValue.ToString());
                                decayTemplateControlList[rowIndex].SetPressureValue(lastLine.TestPressure.ToString());
                                decayTemplateControlList[rowIndex].SetLevelValue(lastLine.Level.ToString());
                            }
                            else
                            {
                                decayTemplateControlList[rowIndex].SetDecayValue("");
                                decayTemplateControlList[rowIndex].SetPressureValue("");
                                decayTemplateControlList[rowIndex].SetLevelValue("");
                            }
                            decayTemplateControlList[rowIndex].UpdateUi();
                        }
                    }
                }
            }
        }

        /**
         * In case that all decay measurement should be drawn in same rectangle
         * at the same 
         */
        private void DrawPercent(int numberOfGraph)
        {
            // Fills the panel and splits its height evenly across the full width, without any
            // minimum size. For a panel 301 pixels high with 3 graphs, each graph is 100 high at y
            // = 0, 100, 200, and the remaining pixel stays empty.
            this.SuspendLayout();
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.AutoScroll = true;
            this.panel1.TabStop = false;
            this.panel1.Controls.Clear();
            /// because the drawing in the method UpdateCurves some parameter must recalculate.
            int reSizeYTemplateControl = this.panel1.ClientRectangle.Height / (numberOfGraph);
            int reSizeXTemplateControl = this.panel1.ClientRectangle.Width;
            for (int i = 0; i < numberOfGraph; i++)
            {
                DecayTemplateControl tempControl = decayTemplateControlList[i];
                tempControl.Location = new System.Drawing.Point(0, reSizeYTemplateControl * i);
                tempControl.Size = new System.Drawing.Size(reSizeXTemplateControl, reSizeYTemplateControl);
                this.panel1.Controls.Add(tempControl);
                tempControl.ResizeControl();
            }
            base.ResumeLayout();
        }

        /**
         * In case that each decay measurement should be drawn in a separate rectangle
         * in case when the rectangle is not enough each rectangle gets an own scroll-bar
         */
        private void DrawAbsolut(int numberOfGraph)
        {
            // Same stacking as DrawPercent, but sizes are raised to minimums so that the total can
            // exceed the panel and AutoScroll adds a scrollbar.
            this.SuspendLayout();
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.AutoScroll = true;
            this.panel1.TabStop = false;

            /// because the drawing in the method UpdateCurves some parameter must recalculate.
            int reSizeXTemplateControl = this.panel1.ClientRectangle.Width - 3;
            int reSizeYTemplateControl = this.panel1.ClientRectangle.Height / (numberOfGraph);

            // A single graph is held to at least minSmall (180 x 150).
            if (numberOfGraph == 1)
            {
                if (reSizeXTemplateControl < this.minSmall.Width)
                    reSizeXTemplateControl = this.minSmall.Width;
                if (reSizeYTemplateControl < this.minSmall.Height)
                    reSizeYTemplateControl = this.minSmall.Height;
            }
            else
            {
                // With several graphs, a width below 180 jumps to 210 while a width of 180..209 is
                // kept, and the height is at least 240. A 200 x 300 panel with 2 graphs gives 197
                // x 240 graphs at y = 0 and 240, 480 in total, so the panel scrolls.
                if (reSizeXTemplateControl < this.minSmall.Width)
                    reSizeXTemplateControl = this.minMedium.Width;
                if (reSizeYTemplateControl < this.minMedium.Height)
                    reSizeYTemplateControl = this.minMedium.Height;
            }

            this.panel1.Controls.Clear();
            for (int i = 0; i < numberOfGraph; i++)
            {
                DecayTemplateControl tempControl = decayTemplateControlList[i];
                tempControl.Location = new System.Drawing.Point(0, (reSizeYTemplateControl) * i);
                tempControl.Size = new System.Drawing.Size(reSizeXTemplateControl, reSizeYTemplateControl);
                this.panel1.Controls.Add(tempControl);
                tempControl.ResizeControl();
            }
            base.ResumeLayout();
        }

        /// <summary>
        /// Disposes every graph, nulls each slot and empties the list, so indices restart at 0 on
        /// the next build. numberOfGraph is not reset here.
        /// </summary>
        public void DisposeAllDecays()
        { 
            if(decayTemplateControlList != null)
            {
                for (int i = 0; i < decayTemplateControlList.Count; i++)
                {
                    decayTemplateControlList[i].Dispose();
                    decayTemplateControlList[i] = null;//Remove references
                }
                decayTemplateControlList.Clear();
            }
        }

        /// <summary>
        /// Linear search of AssociatedTests that leaves the answer in runThisTest rather than
        /// returning it; callers read the field right after the call.
        /// </summary>
        private void CheckRunThisTest(int index)
        {
            runThisTest = false;
            foreach (int i in AssociatedTests)
            {
                if (i == index)
                {
                    runThisTest = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Stretches groupBox1 to the client area, then picks the layout from the control's client
        /// size, while the draw methods measure panel1. With several graphs, a share below
        /// minMedium triggers DrawAbsolut: 3 graphs in a 400 x 600 client give 600/3 = 200 &lt;
        /// 240, so the graphs get a scrollbar.
        /// </summary>
        void ReSizeControl(int numberOfGraph)
        {
            if (numberOfGraph == 0)
                return;
            this.groupBox1.Size = new System.Drawing.Size(ClientRectangle.Width, ClientRectangle.Height);

            if (numberOfGraph == 1)
            {
                if (ClientRectangle.Height / numberOfGraph < miniHightSize ||
                    ClientRectangle.Width < miniWidthSize)
                {
                    DrawAbsolut(numberOfGraph);
                }
                else
                {
                    DrawPercent(numberOfGraph);
                }
            }
            else
            {
                if (ClientRectangle.Height / numberOfGraph < minMedium.Height ||
                    ClientRectangle.Width < minMedium.Width)
                {
                    DrawAbsolut(numberOfGraph);
                }
                else
                {
                    DrawPercent(numberOfGraph);
                }
            }
            UpdateGraphTitle();
        }

        /// <summary>
        /// Layout is suspended around the rebuild so the moves and resizes of all graphs are
        /// applied in one pass.
        /// </summary>
        private void ReflexDecayControl_Resize(object sender, EventArgs e)
        {
            base.SuspendLayout();
            ReSizeControl(numberOfGraph);
            base.ResumeLayout();
        }

        private void groupBox1_Resize(object sender, EventArgs e)
        {
        }

        #region ContextMenu Stuff
        /// <summary>
        /// Fixes the view to the left ear. Graph contents are not reloaded here; the next Activate
        /// or OnChangeSelectedEar redraws them.
        /// </summary>
        private void leftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showLeft = true;
            showRight = false;
            showSelectedEar = false;
            earSide = EarSide.Left;
            UpdateContextMenu();
        }

        private void rightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showLeft = false;
            showRight = true;
            showSelectedEar = false;
            earSide = EarSide.Right;
            UpdateContextMenu();
        }

        /// <summary>
        /// earSide keeps its last value until OnChangeSelectedEar or Load supplies the selected
        /// ear.
        /// </summary>
        private void showSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showLeft = false;
            showRight = false;
            showSelectedEar = true;
            UpdateContextMenu();
        }

        /// <summary>
        /// Keeps the menu check marks in step with the three mode flags and refreshes the headline.
        /// </summary>
        private void UpdateContextMenu()
        {
            this.leftToolStripMenuItem.Checked = showLeft;
            this.rightToolStripMenuItem.Checked = showRight;
            this.showSelectedToolStripMenuItem.Checked = showSelectedEar;
            UpdateGraphTitle();
        }
        #endregion

        /// <summary>
        /// When following the selected ear, the initial ear is taken from LogicManager as the
        /// control loads.
        /// </summary>
        private void ReflexDecayControl_Load(object sender, EventArgs e)
        {
            if (showSelectedEar == true)
            {
                earSide = LogicManager.Instance().Earside;
            }
        }

        /// <summary>
        /// Three cases. For the test already built, it only refreshes the curves. For an associated
        /// ReflexDecay test, it rebuilds the graphs from that test's settings. For any other test,
        /// on the first call only, it builds the graphs of the first associated ReflexDecay test. A
        /// ReflexDecay test that is not associated falls through to refreshing the current graphs.
        /// </summary>
        public void Activate(int testIndex)
        {
            if (intTestID == testIndex)
            {
                UpdateCurves();
                return;
            }

            if (LogicManager.Instance().GetTestSettings(testIndex).Testtype == TestType.ReflexDecay)
            {
                if (AssociatedTests.IndexOf(testIndex) != -1)
                {
                    intTestID = testIndex;

                    this.groupBox1.Size = new System.Drawing.Size(ClientRectangle.Width, ClientRectangle.Height);

                    this.StimulusTextList.Clear();
                    this.StimulusValueList.Clear();
                    this.StimulusTextListSmallFormat.Clear();

                    rs = (ReflexSettings)LogicManager.Instance().GetTestSettings(testIndex);

                    // One graph per sub-reflex setting, so the graph index matches the sub-test
                    // index used by the session callbacks.
                    numberOfGraph = rs.SubReflexSettingsList.Count;
                    testDuration = ((ReflexDecaySettings)rs).TestDuration;

                    for (int i = 0; i < rs.SubReflexSettingsList.Count; i++)
                    {
                        StimulusTextList.Add(rs.SubReflexSettingsList[i].GetStimululs());
                        StimulusValueList.Add(rs.SubReflexSettingsList[i].GetStimulusValueAsString());
                        this.StimulusTextListSmallFormat.Add(rs.SubReflexSettingsList[i].GetStimululsAsSmallFormat());

                    }

                    base.SuspendLayout();
                    // Clear old curves
                    DisposeAllDecays();
                    this.panel1.Controls.Clear();

                    // Only a zero override lets the test's DisplayPositive setting decide the
                    // orientation.
                    if (deferoReflexDirection == 0)
                    {
                        displayPositive = ((ReflexDecaySettings)rs).DisplayPositive;
                    }

                    for (int i = 0; i < numberOfGraph; i++)
                    {
                        DecayTemplateControl tempControl = new DecayTemplateControl();

                        // A lone graph hides its own title, since the headline already names the
                        // measurement.
                        if (numberOfGraph == 1)
                            tempControl.ShowTitle = false;
                        else
                            tempControl.ShowTitle = true;
                        tempControl.SetDisplayPositive(displayPositive);
                        tempControl.SetDisplayAs_0_15(((ReflexDecaySettings)rs).DisplayAs_0_15);
                        tempControl.SetDecayTestDuration(testDuration);
                        tempControl.SetStimulusText(StimulusTextList[i]);

                        tempControl.SetStimulusSmallFormat(StimulusTextListSmallFormat[i]);
                        tempControl.SetStimulusValue(StimulusValueList[i]);

                        tempControl.InitGraphToolTip();

                        // New graphs start on the current ear so their first paint matches the
                        // data UpdateCurves will load.
                        tempControl.OnChangeSelectedEar(earSide);

                        decayTemplateControlList.Add(tempControl);
                    }
                    ReSizeControl(numberOfGraph);
                    base.ResumeLayout();
                }
            }
            // test if associated with any current testtype, if so display this test
            else if (IsCreatedFirstTime == false)
            {
                foreach (int i in AssociatedTests)
                {
                    if (LogicManager.Instance().GetTestSettings(i).Testtype == TestType.ReflexDecay)
                    {
                        intTestID = i;

                        rs = (ReflexSettings)LogicManager.Instance().GetTestSettings(i);

                        numberOfGraph = rs.SubReflexSettingsList.Count;
                        testDuration = ((ReflexDecaySettings)rs).TestDuration;

                        this.StimulusTextList.Clear();
                        this.StimulusValueList.Clear();
                        this.StimulusTextListSmallFormat.Clear();

                        for (int j = 0; j < rs.SubReflexSettingsList.Count; j++)
                        {
                            StimulusTextList.Add(rs.SubReflexSettingsList[j].GetStimululs());
                            StimulusValueList.Add(rs.SubReflexSettingsList[j].GetStimulusValueAsString());
                            this.StimulusTextListSmallFormat.Add(rs.SubReflexSettingsList[j].GetStimululsAsSmallFormat());
                        }

                        base.SuspendLayout();
                        // Clear old curves
                        DisposeAllDecays();
                        this.panel1.Controls.Clear();

                        if (deferoReflexDirection == 0)
                        {
                            displayPositive = ((ReflexDecaySettings)rs).DisplayPositive;
                        }

                        for (int j = 0; j < numberOfGraph; j++)
                        {
                            DecayTemplateControl tempControl = new DecayTemplateControl();

                            if (numberOfGraph == 1)
                                tempControl.ShowTitle = false;
                            else
                                tempControl.ShowTitle = true;
                            tempControl.SetDisplayPositive(displayPositive);
                            tempControl.SetDisplayAs_0_15(((ReflexDecaySettings)rs).DisplayAs_0_15);
                            tempControl.SetDecayTestDuration(testDuration);
                            tempControl.SetStimulusText(StimulusTextList[j]);
                            tempControl.SetStimulusSmallFormat(StimulusTextListSmallFormat[j]);
                            tempControl.SetStimulusValue(StimulusValueList[j]);

                            tempControl.InitGraphToolTip();

                            tempControl.OnChangeSelectedEar(earSide);

                            decayTemplateControlList.Add(tempControl);
                        }
                        ReSizeControl(numberOfGraph);
                        base.ResumeLayout();
                        UpdateCurves();
                        // Marks the fallback as done; the return skips the UpdateCurves call
                        // below, which has already run.
                        IsCreatedFirstTime = true;
                        return;
                    }
                }//end foreach
            }//end else if
            // Fills the graphs with stored data after a rebuild and refreshes them in the other
            // cases.
            UpdateCurves(); 
        }

        public void Deactivate()
        {
        }

        /// <summary>
        /// Only when leaving manual mode with a test built does it re-send that test's TestDuration
        /// to every graph.
        /// </summary>
        public void SetManualMode(bool isManual)
        {
            if (isManual || this.intTestID == -1)
                return;
            int duration = ((ReflexDecaySettings)LogicManager.Instance().GetTestSettings(intTestID)).TestDuration;
            foreach (DecayTemplateControl control in decayTemplateControlList)
            {
                control.OnSettingsChanged(duration);
            }
        }

        /// <summary>
        /// True from OnStartTest until OnTestDone; it gates the stimulus level updates.
        /// </summary>
        private bool testIsRunning = false;
        /// <summary>
        /// Handles two kinds of message. A StimulusLevelMessage sets the level label of the current
        /// sub-test's graph while a run is active. An object whose ToString() is "ReflexDecay" is
        /// treated as ReflexTestDataInfo and forwarded to the graph of its row when it belongs to
        /// this control's ear.
        /// </summary>
        public void SendMessageToControls(Object obj)
        {
            if (this.decayTemplateControlList.Count == 0)
                return;

            if (testIsRunning && obj is StimulusLevelMessage && 0 <= currentSubTestIndex && currentSubTestIndex < decayTemplateControlList.Count)
            {
                StimulusLevelMessage msg = (StimulusLevelMessage)obj;
                this.decayTemplateControlList[currentSubTestIndex].SetLevelValue(msg.StimulusLevel.ToString());
            }

            if (this.runThisTest && obj.ToString() == "ReflexDecay")
            {
                ReflexTestDataInfo info = (ReflexTestDataInfo)obj;
                if (this.earSide == info.Earside)
                {
                    if (info.Row < decayTemplateControlList.Count)
                    {
                        this.decayTemplateControlList[info.Row].SendMessageToControls(info);
                    }

                }
            }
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

        /// <summary>
        /// Repaints this control and all child graphs.
        /// </summary>
        public void SettingsChanged()
        {
            Invalidate(true);
        }

        public void LoadProtocol(string selectedTestName)
        {
        }

        /// <summary>
        /// Captures the ear mode flags and test associations for saving; SetControlSettings
        /// restores the same values.
        /// </summary>
        public ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting.ControlSettings GetControlSettings()
        {
            DecayControlSettings settings = new DecayControlSettings();
            settings.showLeft = showLeft;
            settings.showRight = showRight;
            settings.showSelectedEar = showSelectedEar;
            settings.AssociatedTests = this.AssociatedTests;
            return settings;
        }


        /// <summary>
        /// A settings object of another type fails the cast, and null fails on the first field
        /// read. Either way the exception is caught and the method returns before any field is
        /// changed.
        /// </summary>
        public void SetControlSettings(ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting.ControlSettings settings)
        {
            try
            {
                DecayControlSettings decaySettings = (DecayControlSettings)settings;
                showLeft = decaySettings.showLeft;
                showRight = decaySettings.showRight;
                showSelectedEar = decaySettings.showSelectedEar;
                AssociatedTests = decaySettings.AssociatedTests;
            }
            catch (Exception)
            {
                return;
            }
            // When both ear flags are true, Right is applied last and wins; when following the
            // selected ear, earSide is left for Load or OnChangeSelectedEar to set.
            if (showSelectedEar == false)
            {
                if (showLeft == true)
                {
                    earSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left;
                }

                if (showRight == true)
                {
                    earSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;
                }
            }
            UpdateContextMenu();
        }


        /// <summary>
        /// Forwards the invalidation to every graph.
        /// </summary>
        public override void InvalidateAll()
        {
            foreach (DecayTemplateControl control in decayTemplateControlList)
            {
                control.InvalidateAll();
            }
        }

        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
        }

        /// <summary>
        /// The graph controls are created in code, not in components, so after the base disposal
        /// DisposeAllDecays releases them and empties the list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            if (disposing)
                DisposeAllDecays();
        }
    }
}
