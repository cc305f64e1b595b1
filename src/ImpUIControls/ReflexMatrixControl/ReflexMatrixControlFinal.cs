using System;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using DisplayWizard;
using ZALNERO.Titan.Suite.Impedance;
using ZenveNo;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.UI;
using ImpCommon = ZALNERO.Titan.Suite.Impedance.ImpCommon;

namespace ImpUIControls.ReflexMatrixControl
{
    /// <summary>
    /// Final version of the Reflex Matrix Control
    /// </summary>
    public partial class ReflexMatrixControlFinal : TitanUserControl, IDockingControl,
        ISessionObserver, ISettingObserver, ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting.ControlTransferInterface
    {
        /// <summary>
        /// Used with BeginInvoke so that headline updates coming from other threads run on the UI
        /// thread.
        /// </summary>
        private delegate void UpdatePressureLevelDelegate(int pressure, int probeToneFreq);
        private delegate void UpdateMainGraphTitleDelegate(string pressure, string probeToneFreq);
        
        
        /// <summary>
        /// New parameter since 20180518 for resize (type of reflex: growth or fatique)
        /// </summary>
        private List<SubReflexSettings> subReflexflist;
        /// <summary>
        /// New parameter since 20180518 for resize (level delta between reflex levels)
        /// </summary>
        private int level;
        /// <summary>
        /// Show as graph or als table
        /// </summary>
        private bool drawAsGraph;
        /// <summary>
        /// Indicates if we are in manual mode or not
        /// </summary>
        private bool manualMode;
        /// <summary>
        /// Is the matrix active
        /// </summary>
        private bool runThisTest;
        /// <summary>
        /// Is the matrix active in manual mode
        /// </summary>
        private bool runThisTestManual;
        /// <summary>
        /// Is the Speaker cursor on
        /// </summary>
        private bool isSpeakersCursor;

        /// <summary>
        /// Titel of the control
        /// </summary>
        private string title = ImpUIControls.Properties.Resources.Reflex;

        /// <summary>
        /// -1 means no test is bound yet. The speaker button and the settings-based headline update
        /// do nothing while testID is negative, and Activate uses -1 in manual mode to tell a first
        /// activation from a later one.
        /// </summary>
        private int testID = -1;

        private bool showLeft;
        private bool showRight;
        private EarSide earSide = EarSide.Left;
        /// <summary>
        /// Set whenever settings change, on docking and on cloning. While true, Activate without an
        /// active test rebuilds the matrix from the first associated reflex test that has data.
        /// Activate clears it at the end.
        /// </summary>
        private bool createNewLayOut = true; 
        /// <summary>
        /// Set by SetManualMode around its own call to Activate, so that Activate rebuilds the
        /// matrix even when the test index is unchanged.
        /// </summary>
        private bool forceToDraw;
        private bool showSelectedEar = true;
        /// <summary>
        /// Set to true once a test is started. After that, Activate and SetTestIndex no longer
        /// refresh the check boxes from the settings.
        /// </summary>
        private bool hideAllCheckBoxs;

        private HeadlineControl hlControl;

        /// <summary>
        /// Only -1, 0 and 1 are accepted (the DeferoReflexDirection setter throws otherwise). At 0,
        /// Activate takes DisplayPositive from the test settings. At ±1, the direction set through
        /// the property is kept.
        /// </summary>
        private int deferoReflexDirection = 0; // value 0: no, 1: positive, -1 negative


        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ReflexMatrixControlFinal()
            : base()
        {
            InitializeComponent();
            // Double buffering, user paint and painting only in WM_PAINT reduce flicker when the
            // matrix redraws often during a measurement.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            
            this.Name = ImpCommon.ImpConstants.ReflexControlName;
            // Docked to Top only until Load, which switches to Fill once the control has been
            // placed.
            this.Dock = DockStyle.Top;

            // The headline is added in code rather than in the designer. Its position is kept
            // centred by the Resize handler.
            hlControl = new HeadlineControl();
            hlControl.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom))));
            hlControl.Location = new Point(0, 0);
            hlControl.Size = new System.Drawing.Size(350, 32);
            hlControl.EarIconAlwaysInRightSide = true;


            groupBox1.Controls.Add(hlControl);

            // Update the title of the Reflex Control
            UpdateReflexControlTitleFromDisplayWizard();
           
        }
        #endregion

        public void SettingsChanged()
        {
        }

        public void LoadProtocol(string selectedTestName)
        {
        }

        #region Form overrides

        /// <summary>
        /// called when the form is loaded
        /// </summary>
        /// <param name="sender">Object who caused the event</param>
        /// <param name="e">EventArgs</param>
        private void ReflexMatrixControlFinal_Load(object sender, EventArgs e)
        {
            // Load Text for ToolTip Button
            toolTip1.SetToolTip(this.minusButton, ImpUIControls.Properties.Resources.str_ZoomOut);
            toolTip1.SetToolTip(this.plusButton, ImpUIControls.Properties.Resources.str_ZoomIn);
            toolTip1.SetToolTip(this.SpeakersButton, ImpUIControls.Properties.Resources.str_SpeakerRun);

            reflexMatrixControl1.DrawAsGraph = true;
            reflexMatrixControl1.DisplayMode = DisplayMode.DisplayAll;
            reflexMatrixControl1.ManualMode = false;
            reflexMatrixControl1.startManualTestEvent += StartManualTest;
            reflexMatrixControl1.endOfManualTestEvent += EndOfManualTest;
            reflexMatrixControl1.UpdateMainGraphTitleEvent += UpdateMainGraphTitleFunction;

            // In selected-ear mode, the ear comes from LogicManager at load time. Otherwise the
            // fixed ear chosen in the context menu or in the stored settings is used.
            if (showSelectedEar)
            {
                // show the current earside
                reflexMatrixControl1.ShowSelectedEar = true;
                earSide = LogicManager.Instance().Earside;
                reflexMatrixControl1.ShowSelectedEar = true;
                reflexMatrixControl1.EarSide = earSide;

            }
            else
            {
                reflexMatrixControl1.ShowSelectedEar = false;
                if (showLeft)
                {
                    reflexMatrixControl1.ShowLeft = true;
                    reflexMatrixControl1.EarSide = earSide;
                }
                else
                {
                    reflexMatrixControl1.ShowRight = true;
                    reflexMatrixControl1.EarSide = earSide;
                }
            }

            // attention: sets the control size which leads to sizechanged
            this.Dock = DockStyle.Fill;


            // Rebuilds the matrix from whatever InitControlData stored. If nothing was stored yet,
            // the list is null and InitControl returns at once.
            InitControl(subReflexflist, null, level); //new version
        }

        /// <summary>
        /// event if reflex test is started
        /// </summary>
        public void StartManualTest()
        {
            runThisTestManual = true;
            UpdatePressureLevel();
        }

        /// <summary>
        /// event if subtest will be finished
        /// </summary>
        public void EndOfManualTest()
        {
            runThisTestManual = false;
        }

        #endregion

        /// <summary>
        /// Initialize the control from the display wizard at the beginning
        /// ONLY Display wizard will call this method, since the parameters are from the Display Wizard
        /// </summary>
        /// <param name="subreflist">List of all reflex level</param>
        /// <param name="currentSideSRS">Reflex settings of the current side, used for the check boxes if given</param>
        /// <param name="levelIncrease">level difference between reflex levels</param>
        public void InitControl(List<SubReflexSettings> subreflist, List<SubReflexSettings> currentSideSRS, int levelIncrease)
        {
            // A null list leaves the matrix as it was. An empty list is handled below: it builds a
            // matrix with no rows.
            if (subreflist == null) return;

            // These defaults apply only when the list is empty. With 70 to 100 and a step of 10,
            // that gives four columns and zero rows.
            int min = 70;
            int max = 100;
            int column = 0;

            List<int> levelList = new List<int>();
            List<Output> outputList = new List<Output>();
            List<Stimulus> stimulusList = new List<Stimulus>();

            // Seeding from the first entry makes the range reflect only the given entries, not the
            // defaults.
            if (0 < subreflist.Count)
            {
                min = subreflist[0].StartLevel;
                max = subreflist[0].StopLevel;
            }

            // Level columns span the lowest start level to the highest stop level over all rows.
            // Each row keeps its own stimulus and output in list order.
            foreach (SubReflexSettings srs in subreflist)
            {
                if (min > srs.StartLevel)
                    min = srs.StartLevel;
                if (max < srs.StopLevel)
                    max = srs.StopLevel;
                stimulusList.Add(srs.Stimulus);
                outputList.Add(srs.Output);
            }

            // The bounds are inclusive. With min 70, max 100 and a step of 5, this gives 70, 75 …
            // 100, so seven columns. If the step does not divide the range, the last column falls
            // below max: 70 to 100 with a step of 20 gives 70 and 90.
            for (int currentLevel = min; currentLevel <= max; currentLevel += levelIncrease)
            {
                column++;
                levelList.Add(currentLevel);
            }

            // One row per sub-reflex entry, in the same order as stimulusList and outputList.
            int row = subreflist.Count;


            // Lists are set before InitMatrix so that the matrix is built with these labels.
            reflexMatrixControl1.SetLevelList(levelList);
            reflexMatrixControl1.SetOutputList(outputList);
            reflexMatrixControl1.SetStimulusEnumList(stimulusList);
            reflexMatrixControl1.InitMatrix(row, column);

            // When the current side's settings are given, the check boxes follow them. Otherwise
            // they follow the full list that built the matrix.
            if (currentSideSRS != null)
            {
                reflexMatrixControl1.UpdateCheckBox(currentSideSRS);
            }
            else
            {
                reflexMatrixControl1.UpdateCheckBox(subreflist);
            }
        }

        /// <summary>
        /// Initlialize the control with the given parameters
        /// </summary>
        /// <param name="sList">List of stimuli</param>
        /// <param name="oList">List of outpust</param>
        /// <param name="lList">List of levels</param>
        /// <param name="row">number of rows</param>
        /// <param name="col">nuber of cols</param>
        public void InitControlData(List<Stimulus> sList, List<Output> oList, List<int> lList, int row, int col)
        {
            reflexMatrixControl1.SetLevelList(lList);
            reflexMatrixControl1.SetOutputList(oList);
            reflexMatrixControl1.SetStimulusEnumList(sList);
            reflexMatrixControl1.InitMatrix(row, col);
        }

        /// <summary>
        /// Sets the speakers cursor of the matrix
        /// </summary>
        /// <param name="setSpeakersCursor">true to switch the speakers cursor on</param>
        public void SetCursorToSpeakers(bool setSpeakersCursor)
        {
            reflexMatrixControl1.SetCursorToSpeakers(setSpeakersCursor);
        }

        /// <summary>
        /// Called by ui controlls. Toggles the speakers cursor
        /// </summary>
        public void SetCursorToSpeakers()
        {
            // Each call flips the state. The Popup flat style marks the cursor as on, and Standard
            // marks it as off.
            isSpeakersCursor = !isSpeakersCursor;
            SpeakersButton.FlatStyle = isSpeakersCursor ? FlatStyle.Popup : FlatStyle.Standard;
            reflexMatrixControl1.SetCursorToSpeakers(isSpeakersCursor);
        }

        /// <summary>
        /// Initialize the control from the initialize method of the DW Command handler
        /// </summary>
        public void InitControlData(DataMatrix dm)
        {
            reflexMatrixControl1.SetDataMatrix(dm);
        }

        /// <summary>
        /// Gets the seleted row on which the user clicked within the control
        /// </summary>
        public int GetSelectedGraphRow()
        {
            return reflexMatrixControl1.GetSelectedGraphRow();
        }

        /// <summary>
        /// Gets the seleted column on which the user clicked within the control
        /// </summary>
        public int GetSelectedGraphColumn()
        {
            return reflexMatrixControl1.GetSelectedGraphColumn();
        }

        /// <summary>
        /// Event when user click the minus button
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">eventargs</param>
        private void button1_Click(object sender, EventArgs e)
        {
            // When a button is clicked with the mouse, only the left button zooms. Other EventArgs
            // types, such as a keyboard click, always pass.
            if(e !=null && e.GetType() == typeof(MouseEventArgs))
            {
                if(((MouseEventArgs)e).Button != MouseButtons.Left)
                {
                    return;
                }
            }
            // false zooms out; plusButton passes true to zoom in.
            reflexMatrixControl1.ZoomUp(false);
        }

        /// <summary>
        /// Event when user click the plus button
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">eventargs</param>
        private void plusButton_Click(object sender, EventArgs e)
        {
            if(e!=null && e.GetType() == typeof(MouseEventArgs))
            {
                if(((MouseEventArgs)e).Button != MouseButtons.Left)
                {
                    return;
                }
            }
            reflexMatrixControl1.ZoomUp(true);
        }

        /// <summary>
        /// New Reflex Data Method overwritten from Interface to switch them off
        /// </summary>
        /// <param name="row">row parameter</param>
        /// <param name="col">col parameter</param>
        /// <param name="x">frequency on x-axis</param>
        /// <param name="y">reflex measurement on y-axis</param>
        public void NewReflexData(int row, int col, double x, double y)
        {
            //do nothing
        }

        /// <summary>
        /// Returns the name of the control as it is needed by the DisplayWizard
        /// </summary>
        public string ControlName
        {
            get
            {
                return ImpCommon.Resources.ReflexControl;
            }
        }

        /// <summary>
        /// Initialize control data is called from the display wizard NEW! 20180518
        /// Type of reflex: growth or fatique
        /// Reflex difference between reflex levels
        /// </summary>
        /// <param name="subreflist">the parameters as given from the display wizard</param>
        /// <param name="currentSideSRL">actual reflex settings</param>
        /// <param name="levelIncrease">the parameters as given from the display wizard</param>
        public void InitControlData(List<SubReflexSettings> subreflist, List<SubReflexSettings> currentSideSRL, int levelIncrease)
        {
            // Stored so that Load can rebuild the same matrix if it runs after this call.
            subReflexflist = subreflist;
            level = levelIncrease;

            this.InitControl(subReflexflist, currentSideSRL, level);
        }

        #region International Display Stuff
        /*
         here comes the code for the middle part of the control for left and right 
         selection in either mode or selected size mode
        */

        /// <summary>
        /// Shows the left ear only
        /// </summary>
        private void leftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the context-menu flags change here. The matrix is rebuilt for the new ear on
            // the next activation or settings change.
            earSide = EarSide.Left;
            showLeft = true;
            showRight = false;
            showSelectedEar = false;
            reflexMatrixControl1.ShowLeft = true;
            UpdateContextMenu();
        }

        /// <summary>
        /// Shows the right ear only
        /// </summary>
        private void rightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            earSide = EarSide.Right;
            showLeft = false;
            showRight = true;
            showSelectedEar = false;
            reflexMatrixControl1.ShowRight = true;
            UpdateContextMenu();
        }

        /// <summary>
        /// Shows the currently selected ear
        /// </summary>
        private void showSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showLeft = false;
            showRight = false;
            showSelectedEar = true;
            reflexMatrixControl1.ShowSelectedEar = true;
            UpdateContextMenu();
        }

        /// <summary>
        /// Updates the check marks of the context menu
        /// </summary>
        private void UpdateContextMenu()
        {
            leftToolStripMenuItem.Checked = showLeft;
            rightToolStripMenuItem.Checked = showRight;
            showSelectedToolStripMenuItem.Checked = showSelectedEar;

            // Update the title of the Reflex Control
            UpdateReflexControlTitleFromDisplayWizard();
        }

        /// <summary>
        /// Updates the title of the Reflexcontrol based on the current settings
        /// When Left is selected in the context menu, only Ear Left should be 
        /// an reflex hearder. Independt what LogicManager says.
        /// Applies for Right and Selected
        /// </summary>
        private void UpdateReflexControlTitleFromDisplayWizard()
        {
            // earSide is reset to Left first. In selected-ear mode it therefore stays Left here,
            // while the headline shows both ears.
            earSide = EarSide.Left;

            if (showLeft)
            {
                earSide = EarSide.Left;
                hlControl.EarSide = earSide;
                hlControl.Heading = ImpUIControls.Properties.Resources.Reflex;
            }
            else if (showRight)
            {
                earSide = EarSide.Right;
                hlControl.EarSide = earSide;
                hlControl.Heading = ImpUIControls.Properties.Resources.Reflex;
            }
            else
            {
                // Both branches set the same text.
                if (this.Size.Width < 150)
                {
                    hlControl.Heading = ImpUIControls.Properties.Resources.Reflex;
                }
                else
                {
                    hlControl.Heading = ImpUIControls.Properties.Resources.Reflex;
                }
                hlControl.EarSide = EarSide.Both;
            }
        }

        /// <summary>
        /// Gets the reflex title of the reflex matrix control with the ear sisde
        /// </summary>
        /// <returns>The Title including the Ear side</returns>
        private string GetReflexControlTitle()
        {
            // Any side other than Left or Right gives an empty prefix, so the headline starts with
            // the probe tone part.
            if (earSide == EarSide.Left)
                return ImpUIControls.Properties.Resources.Reflex;
            else if(earSide == EarSide.Right)
                return ImpUIControls.Properties.Resources.Reflex;
            else
                return "";
        }

        #endregion International display Stuff

        #region Event handling

        /// <summary>
        /// Handler wenn der Speaker Button gedrckt wird
        /// </summary>
        private void SpeakersButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs))
            {
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    return;
            }

            // The speaker cursor only works with a bound test whose settings are
            // StandardReflexSettings. The settings type is checked by its ToString text.
            if (this.testID < 0)
                return;

            if(LogicManager.Instance().GetTestSettings(this.testID).ToString() != "StandardReflexSettings")
                return;

            SetCursorToSpeakers();
        }
        
        /// <summary>
        /// Event wenn die gre des Controls verndert wird
        /// </summary>
        private void ReflexMatrixControlFinal_Resize(object sender, EventArgs e)
        {
            // The group box is sized by hand to fill the client area, so children anchored to it
            // follow.
            groupBox1.Size = new System.Drawing.Size(this.ClientRectangle.Width, this.ClientRectangle.Height);
            if (350 < this.ClientRectangle.Width)
            {
                // Centres the headline by assuming a width of 331. For example, a width of 500
                // gives (500 - 331) / 2 = 84. A width of 351 gives 10, which is not above 10, so
                // the headline stays at the left edge.
                int i = (this.ClientRectangle.Width - 331) / 2;
                if(10 < i)
                {
                    hlControl.Location = new System.Drawing.Point(i, 0);
                }
                else
                {
                    hlControl.Location = new System.Drawing.Point(0, 0);
                }
            }
            else
            {
                hlControl.Location = new System.Drawing.Point(0, 0);
            }
        }

        /// <summary>
        /// Shows probe tone frequency and pressure in the headline
        /// </summary>
        /// <param name="pressureLevel">pressure in daPa</param>
        /// <param name="probeToneFreq">probe tone frequency in Hz</param>
        private void UpdatePressureLevel(int pressureLevel, int probeToneFreq)
        {
            // BeginInvoke queues the call on the UI thread and returns at once, so the headline
            // changes after this method has returned.
            if (this.InvokeRequired)
            {
                UpdatePressureLevelDelegate d = UpdatePressureLevel;
                this.BeginInvoke(d, new object[] { pressureLevel, probeToneFreq });
                return;
            }
            else
            {
                hlControl.EarSide = earSide;
                // Shows the pressure as an integer in daPa and the probe tone as an integer in Hz.
                // The ear icon follows the current earSide.
                hlControl.Heading = GetReflexControlTitle() + "  " + ImpUIControls.Properties.Resources.StringProbeToneFreqSmall + ": " + probeToneFreq.ToString() + " " + ImpUIControls.Properties.Resources.StringHz + " " + ImpUIControls.Properties.Resources.StringPressureShort + ": " + pressureLevel.ToString() + " " + ImpUIControls.Properties.Resources.StringDapa;
            }
        }

        /// <summary>
        /// Shows the given probe tone frequency and pressure in the headline
        /// </summary>
        /// <param name="pressure">pressure text</param>
        /// <param name="probeToneFreq">probe tone frequency text</param>
        private void UpdateMainGraphTitleFunction(string pressure, string probeToneFreq)
        {
            if (this.InvokeRequired)
            {
                UpdateMainGraphTitleDelegate d = UpdateMainGraphTitleFunction;
                this.BeginInvoke(d, new object[] {pressure, probeToneFreq});
                return;
            }
            else
            {
                hlControl.EarSide = earSide;
                // The values are used as given. OnChangeSelectedEar passes empty strings to clear
                // them before new values arrive.
                hlControl.Heading = GetReflexControlTitle() + "  " + ImpUIControls.Properties.Resources.StringProbeToneFreqSmall + ":" + probeToneFreq + " " + ImpUIControls.Properties.Resources.StringHz + " " + ImpUIControls.Properties.Resources.StringPressureShort + ":" + pressure + " " + ImpUIControls.Properties.Resources.StringDapa;
            }
        }

        /// <summary>
        /// Updates the headline from the settings of the current test
        /// </summary>
        public void UpdatePressureLevel()
        {
            if (testID >= 0)
            {
                // Nothing happens when there are no settings or the settings are not
                // StandardReflexSettings. The ToString check guards the cast below.
                if (LogicManager.Instance().GetTestSettings(this.testID) == null)
                    return;
                if(LogicManager.Instance().GetTestSettings(this.testID).ToString() != "StandardReflexSettings")
                    return;

                StandardReflexSettings srs = (StandardReflexSettings)LogicManager.Instance().GetTestSettings(this.testID);

                int pressure;
                // Without pressure compensation, the headline shows 0 daPa instead of the test
                // pressure.
                if (srs.ReflexAdvancedSettings.NoPressureCompensation)
                    pressure = 0;
                else
                    pressure = (int)srs.TestPressure;

                int probeToneFrequecy = ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(srs.ReflexAdvancedSettings.ProbeToneFrequency);

                UpdatePressureLevel(pressure, probeToneFrequecy);
            }
        }

        #endregion Event handling

        
        #region ControlTransferInterface

        /// <summary>
        /// Set control settings from the DisplayWizard
        /// </summary>
        /// <param name="settings">New settings that have to be set</param>
        public void SetControlSettings(ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting.ControlSettings settings)
        {
            ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting.ReflexControlSettings s;
            try
            {
                // If the settings are not ReflexControlSettings, the cast throws and the method
                // returns with nothing changed.
                s = (ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting.ReflexControlSettings)settings;
                showLeft = s.showLeft;
                showRight = s.showRight;
                showSelectedEar = s.showSelectedEar;
                this.AssociatedTests = s.AssociatedTests;
            }
            catch (Exception)
            {
                return;
            }

            // If both showLeft and showRight are set, Right is applied last and wins for earSide.
            if (!showSelectedEar)
            {
                if (showLeft)
                {
                    earSide = EarSide.Left;
                    reflexMatrixControl1.ShowLeft = true;
                }
                if (showRight)
                {
                    earSide = EarSide.Right;
                    reflexMatrixControl1.ShowRight = true;
                }
            }
            else
            {
                showSelectedEar = true;
                reflexMatrixControl1.ShowSelectedEar = true;
            }
            // Assigned again from the base settings object. This gives the same list that was read
            // in the try block.
            this.AssociatedTests = settings.AssociatedTests;

            UpdateContextMenu();
        }

        /// <summary>
        /// Returns the control settings
        /// </summary>
        /// <returns>Current setting of the control encapsulted into a ControlSettings object</returns>
        public ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting.ControlSettings GetControlSettings()
        {
            ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting.ReflexControlSettings s = 
                new ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting.ReflexControlSettings();
            s.showLeft = showLeft;
            s.showRight = showRight;
            s.showSelectedEar = showSelectedEar;
            s.AssociatedTests = this.AssociatedTests;

            return s;
        }

        #endregion ControlTransferInterface

        #region Properties

        /// <summary>
        /// Sets or Gets the TestID of the reflexControl
        /// </summary>
        public int TestID
        {
            set
            {
                // The field is set before the inner control, which may be null while the designer
                // is still initialising.
                testID = value;
                if (reflexMatrixControl1 != null)
                {
                    reflexMatrixControl1.TestID = testID;
                }
            }
            get
            {
                return testID;
            }
        }

        /// <summary>
        /// Is ture if the matrix contol is in manuel mode, otherwise false
        /// </summary>
        public bool ManualMode
        {
            set
            {
                this.manualMode = value;
                reflexMatrixControl1.ManualMode = value;
            }
            get
            {
                return manualMode;
            }
        }

        /// <summary>
        /// Gets or Sets the title of the matrix control
        /// </summary>
        public string Title
        {
            set
            {
                this.title = value;
            }
            get
            {
                return title;
            }
        }

        /// <summary>
        /// Is true if the reflex data are shown as cuvers, otherwise false
        /// </summary>
        public bool DrawAsGraph
        {
            set
            {
                drawAsGraph = value;
                reflexMatrixControl1.DrawAsGraph = value;
            }
            get
            {
                return drawAsGraph;
            }
        }

        public bool IsDeferoMode
        {
            set
            {
                reflexMatrixControl1.IsDeferoMode = value;
            }
        }

        /// <summary>
        /// Get or Sets the earside of the matrix control
        /// </summary>
        public EarSide EarSide
        {
            set
            {
                earSide = value;
            }
            get
            {
                return earSide;
            }
        }

        public int DeferoReflexDirection
        {
            set
            {
                // Only -1, 0 and 1 are valid. At 0, DisplayPositive is left untouched here and
                // Activate later takes it from the settings.
                if (value < -1 || value > 1)
                    throw new System.Exception("Invalid parameter");
                deferoReflexDirection = value;
                if (value > 0)
                {
                    reflexMatrixControl1.DisplayPositive = true;
                }
                else if (value < 0)
                {
                    reflexMatrixControl1.DisplayPositive = false;
                }
            }
            get
            {
                return deferoReflexDirection;
            }
        }

        #endregion Properties

        #region Methods and Functions

        /// <summary>
        /// Activats the control wenn auch der Tab aktiv wird
        /// </summary>
        public void Activate(int testIndex)
        {
            // The inner control is marked active before any early return, so the zoom and curves
            // can react even if no rebuild happens.
            reflexMatrixControl1.IsActivate = true;
            // Re-activating the test that is already shown only redraws. SetManualMode sets
            // forceToDraw to get a full rebuild.
            if (this.testID == testIndex && !forceToDraw)
            {
                reflexMatrixControl1.UpdateReflexCurves();
                reflexMatrixControl1.UpdateCurves();
                return;
            }

            // runThisTest is recomputed here and again at the end, because testID may change in
            // between.
            ShallRunThisTest(testIndex);
            if (runThisTest)
            {
                if (manualMode)
                {
                    // In manual mode, only the first activation (testID -1) sets up the speaker
                    // button and hides the check boxes. Later activations just record the test and
                    // skip the rebuild.
                    if (this.testID == -1)
                    {
                        EnabledSpeakersButton();
                        reflexMatrixControl1.ManualMode = true;
                        reflexMatrixControl1.HideAllCheckBoxs(true);
                    }
                    else
                    {
                        testID = testIndex;
                        reflexMatrixControl1.TestID = testIndex;
                        return;
                    }
                }

                TestSettings ts = LogicManager.Instance().GetTestSettings(testIndex);
                TestData td = TestDataManager.Instance().GetTestData(testIndex);
                if (ts.Testtype == TestType.ReflexThreshold || ts.Testtype == TestType.ReflexGrowth || ts.Testtype == TestType.WideBandReflex)
                {
                    // The wide band reflex has no display settings of its own; it is drawn with
                    // the reflex defaults.
                    StandardReflexSettings rs = ts as StandardReflexSettings ?? new StandardReflexSettings(ts.Testtype);
                    ReflexTestData rtd = (ReflexTestData)td;
                    ReflexMatrixData rmd = rtd.GetReflexMatrixData(this.earSide);
                    if (rmd != null)
                    {
                        // A matrix without level columns or output rows is not drawn. The earlier
                        // layout stays as it was.
                        if (rmd.GetColumnsLevelList() == null || rmd.GetColumnsLevelList().Count == 0)
                            return;
                        if (rmd.GetRowsOutputList() == null || rmd.GetRowsOutputList().Count == 0)
                            return;

                        testID = testIndex;
                        reflexMatrixControl1.TestID = testIndex;
                        reflexMatrixControl1.DrawAsGraph = rs.ReflexAdvancedSettings.DisplayAsGraph;

                        // A direction set by DeferoReflexDirection overrides the display direction
                        // from the settings.
                        if (deferoReflexDirection == 0)
                        {
                            // default / normal mode
                            reflexMatrixControl1.DisplayPositive = rs.ReflexAdvancedSettings.DisplayPositive;
                        }

                        reflexMatrixControl1.DisplayAs_0_15 = rs.ReflexAdvancedSettings.DisplayAs_0_15;
                        reflexMatrixControl1.UseIntegrationInReflexDetection = rs.ReflexAdvancedSettings.UseIntegrationInReflexDetection;
                        if (rs.ReflexAdvancedSettings.UseIntegrationInReflexDetection)
                        {
                            reflexMatrixControl1.ShowMeanNumberOnGraph = rs.ReflexAdvancedSettings.ShowMeanNumberOnGraph;
                        }
                        reflexMatrixControl1.ProbeToneFrequency = rs.ReflexAdvancedSettings.ProbeToneFrequency;
                        reflexMatrixControl1.IndividualReflexSelection = rs.ReflexAdvancedSettings.IndividualReflexSelection;
                        reflexMatrixControl1.Stopcriteria = rs.Stopcriteria;
                        // Lists are set before InitMatrix, and the curves are redrawn only after
                        // the matrix has its new size.
                        reflexMatrixControl1.SetLevelList(rmd.GetColumnsLevelList());
                        reflexMatrixControl1.SetOutputList(rmd.GetRowsOutputList());
                        reflexMatrixControl1.SetStimulusEnumList(rmd.GetRowsStimulusList());
                        reflexMatrixControl1.InitMatrix(rmd.GetNumberOfRows(), rmd.GetNumberOfColumns());


                        reflexMatrixControl1.UpdateReflexCurves();
                        reflexMatrixControl1.UpdateCurves();
                        // The headline is taken from the last data line of the first cell, which
                        // holds the probe tone and pressure actually measured.
                        if (rmd.GetTestData(0, 0).GetLastDataLine() != null)
                        {
                            int pressure;
                            int probeToneFreq = ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(((ReflexTestDataLine)rmd.GetTestData(0, 0).GetLastDataLine()).ProbeToneFrequency);
                            if (rs.ReflexAdvancedSettings.NoPressureCompensation)
                                pressure = 0;
                            else
                                pressure = (int)((ReflexTestDataLine)rmd.GetTestData(0, 0).GetLastDataLine()).Pressure;

                            UpdatePressureLevel(pressure, probeToneFreq);
                        }
                        // In the Elrec view, check boxes are always hidden. Otherwise they are
                        // refreshed from the settings only until a test has started and only with
                        // individual reflex selection.
                        if (LogicManager.Instance().ViewState == TitanViewState.PreviewView)
                        {
                            reflexMatrixControl1.HideAllCheckBoxs(true);
                        }
                        else
                        {
                            if (!hideAllCheckBoxs)
                            {
                                if (rs.ReflexAdvancedSettings.IndividualReflexSelection)
                                {
                                    reflexMatrixControl1.UpdateCheckBox(rs.SubReflexSettingsList);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // In manual mode without an active test, the layout is kept and only redrawn.
                if (manualMode)
                {
                    reflexMatrixControl1.UpdateReflexCurves();
                    reflexMatrixControl1.UpdateCurves();
                    return;
                }

                // Uses the first associated reflex test that has a non-empty matrix, then stops.
                // An empty level or output list in that test ends the method, so createNewLayOut
                // stays true.
                if (createNewLayOut)
                {
                    // go thru all imp windows and find the reflex one
                    foreach (int i in AssociatedTests)
                    {
                        TestSettings ts = LogicManager.Instance().GetTestSettings(i);
                        TestData td = TestDataManager.Instance().GetTestData(i);
                        if (ts != null && (ts.Testtype == TestType.ReflexThreshold || ts.Testtype == TestType.ReflexGrowth))
                        {
                            StandardReflexSettings rs = (StandardReflexSettings)ts;
                            ReflexTestData rtd = (ReflexTestData)td;
                            ReflexMatrixData rmd = rtd.GetReflexMatrixData(this.earSide);
                            if (rmd != null)
                            {
                                if (rmd.GetColumnsLevelList().Count == 0)
                                    return;
                                if (rmd.GetRowsOutputList().Count == 0)
                                    return;

                                testID = i;
                                // The inner control first gets testIndex. It is set to the found
                                // test i after InitMatrix.
                                reflexMatrixControl1.TestID = testIndex;
                                reflexMatrixControl1.DrawAsGraph = rs.ReflexAdvancedSettings.DisplayAsGraph;

                                if (deferoReflexDirection == 0)
                                {
                                    reflexMatrixControl1.DisplayPositive = rs.ReflexAdvancedSettings.DisplayPositive;
                                }
                                reflexMatrixControl1.DisplayAs_0_15 = rs.ReflexAdvancedSettings.DisplayAs_0_15; 
                                reflexMatrixControl1.UseIntegrationInReflexDetection = rs.ReflexAdvancedSettings.UseIntegrationInReflexDetection;
                                if(rs.ReflexAdvancedSettings.UseIntegrationInReflexDetection)
                                {
                                    reflexMatrixControl1.ShowMeanNumberOnGraph = rs.ReflexAdvancedSettings.ShowMeanNumberOnGraph;
                                }
                                reflexMatrixControl1.ProbeToneFrequency = rs.ReflexAdvancedSettings.ProbeToneFrequency;
                                reflexMatrixControl1.IndividualReflexSelection = rs.ReflexAdvancedSettings.IndividualReflexSelection;
                                reflexMatrixControl1.Stopcriteria = rs.Stopcriteria;
                                reflexMatrixControl1.SetLevelList(rmd.GetColumnsLevelList());
                                reflexMatrixControl1.SetOutputList(rmd.GetRowsOutputList());
                                reflexMatrixControl1.SetStimulusEnumList(rmd.GetRowsStimulusList());
                                reflexMatrixControl1.InitMatrix(rmd.GetNumberOfRows(), rmd.GetNumberOfColumns());
                                reflexMatrixControl1.TestID = i;

                                reflexMatrixControl1.UpdateReflexCurves();
                                reflexMatrixControl1.UpdateCurves();
                                if (rmd.GetTestData(0, 0).GetLastDataLine() != null)
                                {
                                    int probeToneFreq = ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(((ReflexTestDataLine)rmd.GetTestData(0, 0).GetLastDataLine()).ProbeToneFrequency);
                                    
                                    int pressure;
                                    if (rs.ReflexAdvancedSettings.NoPressureCompensation)
                                        pressure = 0;
                                    else
                                        pressure = (int)((ReflexTestDataLine)rmd.GetTestData(0, 0).GetLastDataLine()).Pressure;

                                    UpdatePressureLevel(pressure, probeToneFreq);
                                }
                                if (LogicManager.Instance().ViewState == TitanViewState.PreviewView)
                                {
                                    reflexMatrixControl1.HideAllCheckBoxs(true);
                                }
                                else
                                {
                                    if (!hideAllCheckBoxs)
                                    {
                                        if (rs.ReflexAdvancedSettings.IndividualReflexSelection)
                                        {
                                            reflexMatrixControl1.UpdateCheckBox(rs.SubReflexSettingsList);
                                        }
                                    }
                                }


                                break;
                            }
                        }
                    }
                }
                reflexMatrixControl1.UpdateReflexCurves();
                reflexMatrixControl1.UpdateCurves();
            }
            // The layout counts as built, so later activations without a settings change only
            // redraw.
            createNewLayOut = false;
            ShallRunThisTest(testIndex);
        }

        /// <summary>
        /// Enabled the speakers button if we are in manual mode and
        /// the shown ear is the selected one
        /// </summary>
        private void EnabledSpeakersButton()
        {
            if (manualMode)
            {
                if (LogicManager.Instance().Earside == earSide)
                    SpeakersButton.Enabled = true;
                else
                    RemoveSpeaker();
            }
            else
                RemoveSpeaker();
        }

        /// <summary>
        /// Erteilt die Anweisung neue Raw Daten in der Tabelle mit hufung des Levels anz.
        /// </summary>
        public void SendMessageToControls(object obj)
        {
            // only send when test is active
            if (!runThisTest && !runThisTestManual)
                return;

            // The type is checked by its ToString text before casting. The inner control receives
            // the result of Clone rather than the object passed in.
            if (obj.ToString() == "ReflexGrowth")
            {
                reflexMatrixControl1.SendMessageToControls(((ReflexTestDataInfo)obj).Clone());
            }
            // A wide band reflex cell's curves are in the test data when it is reported: the
            // matrix is drawn again from there.
            else if (obj.ToString() == "WideBandReflex")
            {
                BeginInvoke(new MethodInvoker(delegate
                {
                    reflexMatrixControl1.UpdateReflexCurves();
                    reflexMatrixControl1.UpdateCurves();
                    ReflexTestDataLine line = (ReflexTestDataLine)((ReflexTestData)TestDataManager.Instance().GetTestData(testID)).GetReflexMatrixData(earSide).GetTestData(0, 0).GetLastDataLine();
                    if (line != null)
                        UpdatePressureLevel((int)line.Pressure, ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(line.ProbeToneFrequency));
                }));
            }
        }

        /// <summary>
        /// Clears the curve of the given subtest
        /// </summary>
        public void ClearControl(int testIndex, int subIndex)
        {
            // only send when test is active
            if (!runThisTest && !runThisTestManual)
                return;

            // The curve is cleared for the ear selected in LogicManager, not for the ear this
            // control shows.
            reflexMatrixControl1.ClearOneCurve(testIndex, subIndex, LogicManager.Instance().Earside);
        }

        /// <summary>
        /// Determines whether this control shows the given test
        /// </summary>
        public void ShallRunThisTest(int testIndex)
        {
            // Without settings, or when the test is not a Fatigue or Growth test, runThisTest is
            // false. It is true only for such a test that is in AssociatedTests.
            TestSettings ts = LogicManager.Instance().GetTestSettings(testIndex);
            if (ts == null)
            {
                runThisTest = false;
                return;
            }
            if (ts.Testtype == TestType.ReflexThreshold || ts.Testtype == TestType.ReflexGrowth || ts.Testtype == TestType.WideBandReflex)
            {
                foreach (int i in AssociatedTests)
                {
                    if (i == testIndex)
                    {
                        runThisTest = true;
                        return;
                    }
                }
            }
            runThisTest = false;
        }


        /// <summary>
        /// Is called when the tab is changed
        /// </summary>
        public void Deactivate()
        {
            if(reflexMatrixControl1 != null)
            {
                reflexMatrixControl1.CloseZoomForm(); 
            }
        }

        /// <summary>
        /// Is called when any test if finished
        /// </summary>
        /// <param name="testIndex">the ww test tab index</param>
        public void OnTestDone(int testIndex, int subIndex)
        {
            if (!runThisTest) return;
            runThisTest = false;
            // Blocks the calling thread for 500 ms after this control's test ends.
            System.Threading.Thread.Sleep(500);
        }

        /// <summary>
        /// Is called when any subtest is finished
        /// </summary>
        /// <param name="testIndex">the ww test tab index</param>
        public void OnSubTestDone(int testIndex)
        {
            // Only -2 ends the manual run. Any other index is ignored here.
            if (testIndex == -2)
            {
                runThisTestManual = false;
                reflexMatrixControl1.EndOfSubTest();
            }
        }

        /// <summary>
        /// Is called when any subtest is starting
        /// </summary>
        /// <param name="testIndex">the ww test tab index</param>
        public void OnSubTestStart(int testIndex)
        {
            // Clears the curves of the given test for the ear currently selected in LogicManager.
            reflexMatrixControl1.ClearCurves(testIndex, LogicManager.Instance().Earside);
        }

        /// <summary>
        /// Event wenn der Test durch die TestID gewechselt wird in der Cockpit ansicht
        /// </summary>
        public void OnTestChange(int testIndex)
        {
        }

        /// <summary>
        /// Called when some settings are changed
        /// </summary>
        /// <param name="testIndex">the test index that is changed</param>
        /// <param name="subIndex">the subtest indes that is changed -1 means the whole test</param>
        public void OnSettingsChanged(int testIndex, int subIndex)
        {
             
            // Any settings change forces a full rebuild on the next Activate, even if it does not
            // resize the matrix now.
            createNewLayOut = true;

            // update the test run state
            ShallRunThisTest(testIndex);

            // do the update only if we change the RefloexSettings
            if (runThisTest && subIndex == -3)
            {
                // update the Matrix Size
                MatrixSettingsChanged(testIndex);
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// called when the earside is changed
        /// </summary>
        /// <param name="side">the new earside</param>
        public void OnChangeSelectedEar(ZenveNo.GeneralSuiteAndModuleInterface.EarSide side)
        {
            // The shown ear follows the selection only in selected-ear mode. A fixed ear stays as
            // it is.
            if (showSelectedEar)
            {
                this.earSide = side;
                reflexMatrixControl1.ShowSelectedEar = true;

            }

            // The pressure and probe tone values are cleared before the data of the new ear is
            // read, so stale values do not remain when no data exists.
            UpdateMainGraphTitleFunction("", "");
            TestData td = TestDataManager.Instance().GetTestData(testID);
            if (td == null)
            {
                return;
            }

            if (td.TestType == TestType.ReflexThreshold || td.TestType == TestType.ReflexGrowth)
            {
                ReflexTestData rtd = (ReflexTestData)td;
                ReflexMatrixData rmd = rtd.GetReflexMatrixData(this.earSide);
                if (rmd != null)
                {
                    if (rmd.GetColumnsLevelList() == null || rmd.GetColumnsLevelList().Count == 0)
                        return;
                    if (rmd.GetRowsOutputList() == null || rmd.GetRowsOutputList().Count == 0)
                        return;

                    if (this.AssociatedTests != null)
                    {
                        // With fewer than two associated tests and no manual mode so far, the
                        // matrix is re-laid out only in Elrec view. Otherwise only the ear is
                        // passed on. With two or more tests, it is always re-laid out.
                        if (2 > this.AssociatedTests.Count && LogicManager.Instance().HasBeenInManualMode == false)
                        {
                            TestSettings ts = LogicManager.Instance().GetTestSettings(testID);
                            if (ts != null)
                            {
                                if (ts.Testtype == TestType.ReflexThreshold || ts.Testtype == TestType.ReflexGrowth)
                                {
                                    StandardReflexSettings srs = (StandardReflexSettings)ts;
                                    // Re-laying out is considered only when the test view has a
                                    // single control or this control follows the selected ear.
                                    if (1 == ((TestSettings)srs).testView.GetNumberOfControlls() || showSelectedEar)
                                    {
                                        if (LogicManager.Instance().HasBeenInManualMode || LogicManager.Instance().ViewState == TitanViewState.PreviewView)
                                        {
                                            reflexMatrixControl1.SetLevelList(rmd.GetColumnsLevelList());
                                            reflexMatrixControl1.SetOutputList(rmd.GetRowsOutputList());
                                            reflexMatrixControl1.SetStimulusEnumList(rmd.GetRowsStimulusList());
                                            reflexMatrixControl1.InitMatrix(rmd.GetNumberOfRows(), rmd.GetNumberOfColumns());
                                            reflexMatrixControl1.EarSide = earSide;
                                        }
                                        else
                                        {
                                            reflexMatrixControl1.EarSide = earSide;
                                        }
                                    }
                                    else
                                    {
                                        reflexMatrixControl1.EarSide = earSide;
                                    }
                                }
                            }
                        }
                        else
                        {
                            reflexMatrixControl1.SetLevelList(rmd.GetColumnsLevelList());
                            reflexMatrixControl1.SetOutputList(rmd.GetRowsOutputList());
                            reflexMatrixControl1.SetStimulusEnumList(rmd.GetRowsStimulusList());
                            reflexMatrixControl1.InitMatrix(rmd.GetNumberOfRows(), rmd.GetNumberOfColumns());
                            reflexMatrixControl1.EarSide = earSide;
                        }
                    }

                    if (rmd.GetTestData(0, 0).GetLastDataLine() != null)
                    {
                        // The pressure from the data is replaced by 0 when the settings disable
                        // pressure compensation, matching the other headline updates.
                        int pressure = (int)((ReflexTestDataLine)rmd.GetTestData(0, 0).GetLastDataLine()).Pressure;

                        TestSettings ts = LogicManager.Instance().GetTestSettings(testID);

                        if (ts != null)
                        {
                            if (ts.Testtype == TestType.ReflexThreshold || ts.Testtype == TestType.ReflexGrowth)
                            {
                                if (((StandardReflexSettings)ts).ReflexAdvancedSettings.NoPressureCompensation)
                                {
                                    pressure = 0;
                                }
                            }
                        }

                        int probeToneFreq = ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(((ReflexTestDataLine)rmd.GetTestData(0, 0).GetLastDataLine()).ProbeToneFrequency);
                        UpdatePressureLevel(pressure, probeToneFreq);
                    }
                }
            }
            // Re-evaluated because the speaker button is enabled only when the shown ear matches
            // the selected ear in manual mode.
            EnabledSpeakersButton();
        }

        /// <summary>
        /// Methode wird aufgerufen wenn sich Einstellungen hinsichtlich der Reflexmatrix-Gre ndern.
        /// Daraufhin wird diese angepasst
        /// </summary>
        private void MatrixSettingsChanged(int testInd)
        {
            TestData td = TestDataManager.Instance().GetTestData(testInd);
            if (td == null)
            {
                return;
            }
            if (td.TestType == TestType.ReflexThreshold || td.TestType == TestType.ReflexGrowth)
            {
                ReflexTestData rtd = (ReflexTestData)td;
                ReflexMatrixData rmd = rtd.GetReflexMatrixData(this.earSide);
                if (rmd != null)
                {
                    if (rmd.GetColumnsLevelList().Count == 0)
                        return;
                    if (rmd.GetRowsOutputList().Count == 0)
                        return;

                    // No re-layout while the inner control does not allow drawing. The new sizes
                    // are then applied on a later activation.
                    if (!reflexMatrixControl1.AllowDrawning)
                        return;

                    reflexMatrixControl1.SetLevelList(rmd.GetColumnsLevelList());
                    reflexMatrixControl1.SetOutputList(rmd.GetRowsOutputList());
                    reflexMatrixControl1.SetStimulusEnumList(rmd.GetRowsStimulusList());
                    reflexMatrixControl1.InitMatrix(rmd.GetNumberOfRows(), rmd.GetNumberOfColumns());

                    reflexMatrixControl1.UpdateReflexCurves();
                    reflexMatrixControl1.UpdateCurves();
                }
            }
        }

        /// <summary>
        /// Called when there is new data
        /// </summary>
        public void OnDataReady(int p)
        {
            // not used here
        }

        public void OnStartTest(int testIndex, int subIndex)
        {
            bool check = false;
            // Starts of tests not associated with this control are ignored.
            foreach (int i in AssociatedTests)
            {
                if (i == testIndex)
                {
                    check = true;
                    break;
                }
            }
            if (!check) return;

            TestData td = TestDataManager.Instance().GetTestData(testIndex);

            if (td.TestType == TestType.ReflexThreshold || td.TestType == TestType.ReflexGrowth || td.TestType == TestType.WideBandReflex)
            {
                testID = testIndex;

                runThisTest = true;

                reflexMatrixControl1.TestID = testIndex;

                if (showSelectedEar)
                {
                    earSide = LogicManager.Instance().Earside;
                    reflexMatrixControl1.ShowSelectedEar = true;
                }
                else
                {
                    reflexMatrixControl1.ShowSelectedEar = false;
                }
                // After a test has started, the check boxes are no longer refreshed from the
                // settings.
                hideAllCheckBoxs = true;

                // check earside to only update the matrix
                if (LogicManager.Instance().Earside == earSide)
                {
                    UpdatePressureLevel();
                }
            }
        }

        #endregion Methods and Functions

        #region IDockingControl Members

        /// <summary>
        /// Should create an instance of the control. Is used from the 
        /// display wizard while docking and redocking controls
        /// </summary>
        /// <returns>new instance</returns>
        public UserControl Create()
        {
            return new ReflexMatrixControlFinal();
        }

        /// <summary>
        /// Should return the default size of the control when it is 
        /// docked for the first time
        /// </summary>
        /// <returns>default size</returns>
        public Size GetDefaultSize()
        {
            return new Size(100, 40);
        }

        /// <summary>
        /// Should return the default docking style of the control
        /// </summary>
        /// <returns>the current dock style</returns>
        public DockStyle GetDockStyle()
        {
            return this.Dock;
        }

        /// <summary>
        /// It is called everytime when the control is docked. So it is the first method
        /// that is called when the control is  docked.
        /// </summary>
        public void InitializeUsercontrol()
        {
            // Docking resets the binding, so the next Activate rebuilds the matrix from the
            // associated tests.
            testID = -1;
            reflexMatrixControl1.ClearAllCurve();
            createNewLayOut = true;
        }

        public void OnClose()
        {

        }

        /// <summary>
        /// Should clone the control
        /// </summary>
        /// <returns>A clone of this instance</returns>
        public IDockingControl Clone()
        {
            ReflexMatrixControlFinal control = new ReflexMatrixControlFinal();
            control.showLeft = this.showLeft;
            control.showRight = this.showRight;
            control.showSelectedEar = this.showSelectedEar;
            // The clone starts unbound. Its layout is built on its first activation.
            control.testID = -1; // create a new session
            // Sets this instance's flag, not the clone's, so this control also rebuilds on its
            // next activation.
            createNewLayOut = true;

            control.AssociatedTests = AssociatedTests; 
            return control;
        }

        /// <summary>
        /// Called from the DisplayWizard to pass the list of tests that this 
        /// control is associated with.
        /// This should be done in a way that it works for both, the control and the measurement settings
        /// i.e. if the user recalls the measurement setting this control we once again build the same ContextMenu
        /// When we created the context menu all the event must be wired up.
        /// </summary>
        /// <param name="testes">List of TestEntries describing the tests in the measurement settings</param>
        public void LoadedByDisplayWizard(List<TestEntry> testes)
        {
            // ATTENTION: We need the order of the tests in the list
            UpdateContextMenu();

            // The separator and the test items are added to the designer menu on each call.
            // UnloadedByDisplayWizard detaches the menu again.
            this.ContextMenuStrip = contextMenuStrip1;
            
            // we add a separator - this is generally done before adding tests
            this.ContextMenuStrip.Items.Add(new ToolStripSeparator());

            bool initiallyAssociate = false;
            // A control with no associations at all is associated with every reflex test in the
            // list, in list order.
            if (AssociatedTests.Count == 0)
            {
                initiallyAssociate = true;
            }

            // create and populate the list from tests data
            int index = 0;
            foreach (TestEntry te in testes)
            {
                if (te.testType == DWTestType.ReflexFixedIntensity || te.testType == DWTestType.ReflexGrowth)
                {
                    if (initiallyAssociate)
                    {
                        AssociateWithTest(index);
                    }

                    String descr = ImpUIControls.Properties.Resources.StringShowFrom + " " + te.testName;
                    ToolStripMenuItem menuItem = new ToolStripMenuItem(descr);
                    menuItem.CheckOnClick = true;
                    menuItem.Checked = false;
                    if (AssociatedTestsContains(index))
                    {
                        menuItem.Checked = true;
                    }
                    menuItem.MergeIndex = 101 + index;
                    menuItem.Tag = index;
                    this.ContextMenuStrip.Items.Add(menuItem);
                    menuItem.Click += new EventHandler(this.DWAssociateTest_Click);
                }
                index++;
            }
            UpdateReflexControlTitleFromDisplayWizard();
        }

        /// <summary>
        /// Called from the DisplayWizard when the parent workspace is unloaded.
        /// This should be done in a way that it works for both, the control and the measurement settings
        /// This is where the measurement settings should dispose of the ContestListDW
        /// </summary>
        public void UnloadedByDisplayWizard()
        {
            // here we should remove the context menu strip (ToolStripMenuItem)
            // to prevent the related ToolStrip to be "taged" by not disposed ToolStripMenuItem
            this.ContextMenuStrip = null;
        }


        /// <summary>
        /// Pressure measurement is received
        /// </summary>
        /// <param name="testIndex">the test index</param>
        /// <param name="subIndex">the subtest index</param>
        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {             
        }

        #endregion

        #region IInvalidate Members

        /// <summary>
        /// Calls Inalidate of all control within the form
        /// </summary>
        public override void InvalidateAll()
        {
            reflexMatrixControl1.InvalidateAll();
        }

        #endregion

        public void SetManualMode(bool isManual)
        {
            // Setting the same mode again does nothing. Leaving manual mode forces a full Activate
            // of the current test and turns the speaker cursor off.
            if (manualMode == isManual)
                return;

            if (isManual)
            {
                this.manualMode = true;
                EnabledSpeakersButton();
                reflexMatrixControl1.ManualMode = true;
                reflexMatrixControl1.HideAllCheckBoxs(true);
            }
            else
            {
                this.manualMode = false;
                SpeakersButton.Enabled = false;
                isSpeakersCursor = false;
                reflexMatrixControl1.ManualMode = false;
                // forceToDraw is set only for the duration of this Activate call.
                forceToDraw = true;
                Activate(testID);
                forceToDraw = false;
                reflexMatrixControl1.HideAllCheckBoxs(true);
            }
        }

        public void DoPause(int testIndex, int subtest, int value)
        {
        }

        public void ShowWarning(int subIndex, string text, int currentLevel)
        {
        }

        public void SetTestIndex(int testIndex)
        {
            // With at most one associated test, only the speaker button state is updated. The
            // matrix stays as it is.
            if (1 >= AssociatedTests.Count)
            {
                if (manualMode)
                {
                    TestSettings ts = LogicManager.Instance().GetTestSettings(testIndex);
                    if (ts.Testtype == TestType.ReflexThreshold || ts.Testtype == TestType.ReflexGrowth)
                    {
                        EnabledSpeakersButton();
                    }
                    else
                    {
                        RemoveSpeaker();
                    }
                }
            }
            else
            {
                // Counts associated tests that are Fatigue or Growth tests. The matrix is switched
                // to testIndex only when there are at least two such tests.
                int indexMatrix = 0;

                if (manualMode)
                {
                    TestSettings ts = LogicManager.Instance().GetTestSettings(testIndex);
                    if (ts.Testtype == TestType.ReflexThreshold || ts.Testtype == TestType.ReflexGrowth)
                    {
                        ShallRunThisTest(testIndex);
                        if (runThisTest)
                        {
                            EnabledSpeakersButton();
                        }
                        else
                        {
                            RemoveSpeaker();
                        }
                    }
                    else
                    {
                        RemoveSpeaker();
                    }

                    //if associate 2 reflex tests, the min test order will be set default. 
                    if (2 <= AssociatedTests.Count)
                    {
                        foreach (int i in AssociatedTests)
                        {
                            TestSettings testSettings = LogicManager.Instance().GetTestSettings(i);
                            if (testSettings != null)
                            {
                                if (testSettings.Testtype == TestType.ReflexThreshold || testSettings.Testtype == TestType.ReflexGrowth)
                                {
                                    indexMatrix++;
                                }
                            }
                        }

                        if (2 <= indexMatrix)
                        {
                            TestSettings matrixTs = LogicManager.Instance().GetTestSettings(testIndex);
                            if (matrixTs.Testtype == TestType.ReflexThreshold || matrixTs.Testtype == TestType.ReflexGrowth)
                            {
                                TestData td = TestDataManager.Instance().GetTestData(testIndex);
                                if (td == null)
                                {
                                    return;
                                }
                                if (td.TestType == TestType.ReflexThreshold || td.TestType == TestType.ReflexGrowth)
                                {
                                    ReflexTestData rtd = (ReflexTestData)td;
                                    ReflexMatrixData rmd = rtd.GetReflexMatrixData(this.earSide);
                                    if (rmd != null)
                                    {
                                        if (rmd.GetColumnsLevelList().Count == 0)
                                            return;
                                        if (rmd.GetRowsOutputList().Count == 0)
                                            return;

                                        reflexMatrixControl1.SetLevelList(rmd.GetColumnsLevelList());
                                        reflexMatrixControl1.SetOutputList(rmd.GetRowsOutputList());
                                        reflexMatrixControl1.SetStimulusEnumList(rmd.GetRowsStimulusList());
                                        reflexMatrixControl1.InitMatrix(rmd.GetNumberOfRows(), rmd.GetNumberOfColumns());

                                        
                                        reflexMatrixControl1.UpdateReflexCurves();
                                        reflexMatrixControl1.UpdateCurves();
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (2 <= AssociatedTests.Count)
                    {
                        foreach (int i in AssociatedTests)
                        {
                            TestSettings testSettings = LogicManager.Instance().GetTestSettings(i);
                            if (testSettings != null)
                            {
                                if (testSettings.Testtype == TestType.ReflexThreshold || testSettings.Testtype == TestType.ReflexGrowth)
                                {
                                    indexMatrix++;
                                }
                            }
                        }

                        TestSettings ts = LogicManager.Instance().GetTestSettings(testIndex);
                        TestData td = TestDataManager.Instance().GetTestData(testIndex);
                        if (ts != null && td != null)
                        {
                            if (ts.Testtype == TestType.ReflexThreshold || ts.Testtype == TestType.ReflexGrowth)
                            {
                                if (2 <= indexMatrix)
                                {
                                    StandardReflexSettings srs = (StandardReflexSettings)ts;
                                    ReflexTestData rtd = (ReflexTestData)td;
                                    ReflexMatrixData rmd = rtd.GetReflexMatrixData(this.earSide);
                                    if (rmd != null)
                                    {
                                        if (rmd.GetColumnsLevelList().Count == 0)
                                            return;
                                        if (rmd.GetRowsOutputList().Count == 0)
                                            return;

                                        // Outside manual mode, the control is bound to the new
                                        // test and takes all display options from its settings
                                        // before the matrix is rebuilt.
                                        testID = testIndex;
                                        reflexMatrixControl1.TestID = testIndex;
                                        reflexMatrixControl1.DrawAsGraph = srs.ReflexAdvancedSettings.DisplayAsGraph;
                                        reflexMatrixControl1.DisplayPositive = srs.ReflexAdvancedSettings.DisplayPositive;
                                        reflexMatrixControl1.DisplayAs_0_15 = srs.ReflexAdvancedSettings.DisplayAs_0_15;
                                        reflexMatrixControl1.UseIntegrationInReflexDetection = srs.ReflexAdvancedSettings.UseIntegrationInReflexDetection;
                                        if (srs.ReflexAdvancedSettings.UseIntegrationInReflexDetection)
                                        {
                                            reflexMatrixControl1.ShowMeanNumberOnGraph = srs.ReflexAdvancedSettings.ShowMeanNumberOnGraph;
                                        }
                                        reflexMatrixControl1.ProbeToneFrequency = srs.ReflexAdvancedSettings.ProbeToneFrequency;
                                        reflexMatrixControl1.IndividualReflexSelection = srs.ReflexAdvancedSettings.IndividualReflexSelection;
                                        reflexMatrixControl1.SetLevelList(rmd.GetColumnsLevelList());
                                        reflexMatrixControl1.SetOutputList(rmd.GetRowsOutputList());
                                        reflexMatrixControl1.SetStimulusEnumList(rmd.GetRowsStimulusList());
                                        reflexMatrixControl1.InitMatrix(rmd.GetNumberOfRows(), rmd.GetNumberOfColumns());

                                        
                                        reflexMatrixControl1.UpdateReflexCurves();
                                        reflexMatrixControl1.UpdateCurves();

                                        if (LogicManager.Instance().ViewState == TitanViewState.PreviewView)
                                        {
                                            reflexMatrixControl1.HideAllCheckBoxs(true);
                                        }
                                        else
                                        {
                                            if (!hideAllCheckBoxs)
                                            {
                                                if (srs.ReflexAdvancedSettings.IndividualReflexSelection)
                                                {
                                                    reflexMatrixControl1.UpdateCheckBox(srs.SubReflexSettingsList);
                                                }
                                            }
                                        } 
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disables the button, and also switches the cursor off in both this control and the inner
        /// control, so a disabled button never leaves the cursor on.
        /// </summary>
        private void RemoveSpeaker()
        {
            SpeakersButton.Enabled = false;
            isSpeakersCursor = false;
            reflexMatrixControl1.SetCursorToSpeakers(isSpeakersCursor);
        }
    }
}
