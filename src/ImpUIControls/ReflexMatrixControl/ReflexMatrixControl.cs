/*
 * Draws a grid of reflex charts, one cell per stimulus row and level column, and keeps it in step
 * with the stored reflex test data of the current ear. Each cell lives in parallel structures
 * (GraphMatrix, labelMatrix, reflexMatrix, stimulusMatrix, textCurveMatrix), with stimulusEnumList
 * and outputList per row and levelList per column, so every row or column edit must update them
 * all plus the test data. Data arrives through NewReflexData and UpdateReflexCurves, worker-thread
 * calls are marshalled with BeginInvoke, and DrawMatrix lays cells out by DisplayMode. Mouse, keys
 * and menus select cells, edit the grid, mark thresholds and start manual tests, which
 * EndOfSubTest steps along a row.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Drawing = System.Drawing;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZenveNo.UI;
using Button = System.Windows.Forms.Button;
using Label = ZenveNo.UI.Label;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ZALNERO.IMP.ImpTestUIPrint.ReflexMatrix;

namespace ImpUIControls.ReflexMatrixControl
{
    /// <summary>
    /// ReflexMatrixControl is a UserControl with a grid that 
    /// can contain graphs and curves.
    /// </summary>
    public partial class ReflexMatrixControl : System.Windows.Forms.UserControl
    {
        #region Delegates

        /// <summary>
        /// One delegate for clear the curves.
        /// </summary>
        /// <param name="r"></param>
        /// <param name="c"></param>
        /// <param name="side"></param>
        public delegate void ClearOneCurveDelegate(int r, int c, EarSide side);

        /// <summary>
        /// One delegate for clear the curves.
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="eSide"></param>
        public delegate void ClearCurvesDelegate(int rowIndex, EarSide eSide);

        #endregion

        #region Variables

        /// <summary>
        /// Zoom step read by DrawMatrix: DisplayAll fits the whole grid into the control, while
        /// every other value makes DrawMatrixAbsolute multiply the fitted cell size by a factor
        /// from 1.5 to 3.5. ZoomUp and the DisplayMode setter change it.
        /// </summary>
        private DisplayMode displayMode = DisplayMode.Small;

        /// <summary>
        /// Probe tone of the data on screen. ChangeGraphDisplayMode uses it to pick the Y range and
        /// unit (F226 takes the StringMl unit, any other tone StringMmho), and SetStimulusEnumList
        /// offers the ipsi add-row menu only for F226. Several handlers reload it from the test
        /// settings or from a stored data line right before rescaling a cell.
        /// </summary>
        private ProbeToneFrequency probeToneFrequency = 0;

        private bool showLeft = false;
        private bool showRight = false;

        /// <summary>
        /// Ear whose data this control shows. Incoming data and clear requests for the other ear
        /// are dropped, every lookup into the stored test data is made for this side, and left
        /// draws blue curves while right draws red.
        /// </summary>
        private EarSide earSide = EarSide.Left;
        /// <summary>
        /// When true the EarSide setter stores the new value; when false the setter keeps the
        /// current side and only recolours and reloads.
        /// </summary>
        private bool showSelectedEar = true;
        /// <summary>
        /// Cleared by UpdateObserver while it broadcasts a settings change and set again right
        /// after, so code reading AllowDrawning during that broadcast sees false.
        /// </summary>
        private bool allowDrawning = true;

        /// <summary>
        /// True only while DisposeAllElements tears the grid down, so ReflexMatrixControl_Resize
        /// does not lay out charts that are being removed.
        /// </summary>
        private bool disposingInProgress = false;

        // Mode
        private bool isSpeakersCursor = false;
        /// <summary>
        /// Last value given to SetCursorToSpeakers. isSpeakersCursor above gates manual tests
        /// started by click or Space; the manual-test paths force it to true for one call and
        /// restore it from this field afterwards.
        /// </summary>
        private bool OriginalIsSpeakersCursor;
        /// <summary>
        /// Manual mode enables the row and column context menus and the label-button handlers
        /// through ChangeControlToManualMode, and both RunManualTest overloads require it before a
        /// manual test can start.
        /// </summary>
        private bool manualMode = false;
        /// <summary>
        /// Toggled from the context menu. When true ChangeGraphDisplayMode mirrors the Y range
        /// around zero, for example -0.25..0.25 instead of -0.05..0.25.
        /// </summary>
        private bool displaySymmetric = false;
        /// <summary>
        /// Selects the smaller Y span: 0.15 on the ml scale or 0.3 on the mmho scale instead of
        /// 0.25 or 0.5. InitGraph also uses it to place the mean text closer to the axis edge.
        /// </summary>
        private bool displayAs_0_15 = false;

        // Highlight
        bool shallHighlightColumn = false;
        /// <summary>
        /// These four flags are read by ReflexMatrixControl_Paint. The highlight flags draw an
        /// orange border around every cell of a column or row; the remove flags make the next paint
        /// first overwrite every cell border in white, and that paint clears them again.
        /// </summary>
        bool shallRemoveHighlightColumn = false;
        /// <summary>
        /// Row and column highlights exclude each other: HighlightRow and HighlightColumn each
        /// clear the other flag before repainting.
        /// </summary>
        bool shallHighlightRow = false;
        bool shallRemoveHighlightRow = false;


        private bool individualReflexSelection = false;

        /// <summary>
        /// bool when it is check
        /// it is true if ReflexMatrixControl is Activate
        /// it is false when ReflexMatrixControl is not Activate.
        /// </summary>
        private bool isActivate = false;
        /// <summary>
        /// True while a row run started from retestStimulusToolStripMenuItem_Click is active.
        /// EndOfSubTest reads it to decide whether to test the next column; setting ManualMode,
        /// pressing Space during a run, or a dimmed cell clears it.
        /// </summary>
        private bool runManualAllRow = false;
        /// <summary>
        /// When true at InitMatrix time a TextCurveMatrix is created and every chart gets a text
        /// curve for the mean of the reflex area; changing it afterwards neither adds nor removes
        /// those curves.
        /// </summary>
        private bool showMeanNumberOnGraph = false;
        private bool useIntegrationInReflexDetection = false;

        /// <summary>
        /// Make this control to display on defero start window.
        /// </summary>
        public bool IsDeferoMode = false;

        /// <summary>
        /// Selected cell as a row and column into GraphMatrix. Keyboard moves, clicks, first data
        /// of a test and column insertion change it; SetDefaultHighlightControl, UpdateZoomForm and
        /// the label focus code read it.
        /// </summary>
        int selectedControlRowNumber = 0;
        int selectedControlColumnNumber = 0 ;

        /// <summary>
        /// Cell that the row, column and threshold commands act on. It normally mirrors the
        /// selected cell, but a level button click sets only the column and a stimulus button click
        /// only the row; -1 means nothing has been chosen yet.
        /// </summary>
        int currentColumnIndex = -1;
        int currentRowIndex = -1;
        /// <summary>
        /// Column being tested during a row run, or -1 when no run is active. EndOfSubTest advances
        /// it by one after each finished sub test.
        /// </summary>
        int manualTestColIndexWhenAllRowRunnig = -1;

        /// <summary>
        /// Chart per cell, indexed [row, column]. It stays null until InitMatrix, and many methods
        /// check it before touching the grid.
        /// </summary>
        GraphMatrix GraphMatrix = null;
        /// <summary>
        /// Label per cell, shown in place of the charts when drawAsGraph is false; it also carries
        /// each cell's reflex-detected mark in both views.
        /// </summary>
        LabelMatrix labelMatrix = null;

        //Contains the label buttons
        Button lastCornerButton = null;

        // Output
        List<Output> outputList = null;

        /// <summary>
        /// Localized texts read once at construction: strIpsi and strContra are appended to
        /// stimulus names, strDBHL becomes the corner button text and the two view strings name the
        /// view switch item in the context menu.
        /// </summary>
        private string strContra = Properties.Resources.Contra;
        private string strIpsi = Properties.Resources.Ipsi;
        private string strDBHL = Properties.Resources.dBHL;
        private string strGraphView = Properties.Resources.StringGraphView;
        private string strNumberView = Properties.Resources.StringNumberView;


        // Stimulus
        List<string> ipsiStimulusGeneralList = null;
        /// <summary>
        /// Stimulus names offered in the ipsi and contra add-row submenus. Their text is turned
        /// back into a Stimulus by StimulusDictionary.GetStimulusEnum when an item is clicked, so
        /// menu text and dictionary text must match.
        /// </summary>
        List<string> contraStimulusGeneralList = null;
        /// <summary>
        /// Stimulus per row. It must stay index-aligned with outputList and the grid rows, because
        /// ValidateCombination, RunManualTest and the threshold commands read both lists at the
        /// same row index.
        /// </summary>
        List<Stimulus> stimulusEnumList = new List<Stimulus>();
        /// <summary>
        /// One button per row, left of the grid. The two string lists below keep each row's long
        /// and compact text so DrawMatrixPercent can switch between them by cell height.
        /// </summary>
        List<Button> StimulusLabelList = new List<Button>();
        List<string> StimulusLabelListNormalFormat = new List<string>();
        List<string> StimulusLabelListSmallFormat = new List<string>();
        
        // Level
        List<Button> levelLabelList = null;
        /// <summary>
        /// Level per column in ascending order. Level button texts are parsed back and looked up
        /// here with IndexOf, so the values and the button texts must match.
        /// </summary>
        List<int> levelList = null;
        /// <summary>
        /// Chart that carries the orange selection border; oldSelectedControl is the previous one,
        /// whose border Paint overwrites in white.
        /// </summary>
        Chart selectedControl = null;
        Chart oldSelectedControl = null;

        /// <summary>
        /// Scrolling container created anew by each DrawMatrixAbsolute call; DrawMatrixPercent
        /// places the cells directly on this control instead.
        /// </summary>
        ZenveNo.UI.Panel panel1 = null;

        /// <summary>
        /// Set by ShowZoomForm and cleared by CloseZoomForm or the form's own close event, so a
        /// non-null value means an enlarged view of the selected cell is open and UpdateZoomForm
        /// must keep it current.
        /// </summary>
        private ReflexZoomForm zoomForm = null; //new empty form which is null the beginning

        #region Display curves

        /// <summary>
        /// Measured reflex curve per cell; stimulusMatrix holds the black stimulus curve that
        /// shares its axes. Both are filled by InitGraph and must keep the same shape as
        /// GraphMatrix.
        /// </summary>
        CurveMatrix reflexMatrix = null;
        CurveMatrix stimulusMatrix = null;

        /// <summary>
        /// This field contains the curve matrix with the text curves.
        /// </summary>
        TextCurveMatrix textCurveMatrix = null;
                
        #endregion

        #region Colors

        /// <summary>
        /// The width-5 white pen paints over a border drawn by highlightedPen at the same width,
        /// which is how Paint removes an old selection or highlight.
        /// </summary>
        Drawing.Pen whitePen = new Drawing.Pen(Drawing.Color.White, 5);
        Drawing.Pen blackPen = new Drawing.Pen(Drawing.Color.Black, 1);
        Drawing.Pen highlightedPen = new Drawing.Pen(Drawing.Color.Orange, 5);

        /// <summary>
        /// Graph color for elements.
        /// </summary>
        Drawing.Color GraphColor = Drawing.Color.FromArgb(0, Drawing.Color.White);

        /// <summary>
        /// Graph color for elements.
        /// </summary>
        Drawing.Color labeltextColor = Drawing.Color.FromArgb(255, Drawing.Color.White);

        /// <summary>
        /// PassColor for elements.
        /// </summary>
        Drawing.Color PassColor;
     
        /// <summary>
        /// PassColor for elements.
        /// </summary>
        Drawing.Color PassColorBox;

        /// <summary>
        /// DimColor for elements.
        /// </summary>
        Drawing.Color DimColor;

        /// <summary>
        /// This field contains the color that shall be set in the ContextMenu.
        /// </summary>
        Drawing.Color highlightMenuItemColor = Drawing.Color.FromArgb(255, 224, 56);

        #endregion Colors


        /// <summary>
        /// Optional model given through SetDataMatrix; when present,
        /// removeSelectedRowToolStripMenuItem_Click deletes the same row from it.
        /// </summary>
        DataMatrix dataMatrix = null;


        /// <summary>
        /// Background rectangles, one per chart, recoloured by UpdateGraphColor and reshaped by
        /// UpdateBGColor; ListOfZeroCurve holds the dotted zero lines. InitMatrix disposes and
        /// recreates both lists.
        /// </summary>
        List<FilledCurve> ListOfFilledCurve;
        List<LineCurve> ListOfZeroCurve;

        /// <summary>
        /// This field contains the test ID of the test.
        /// </summary>
        int testIDint;

        #endregion Variables

        #region Events

        /// <summary>
        /// One delegate start a new manual test.
        /// </summary>
        public event StartManualTest startManualTestEvent;

        /// <summary>
        /// One event that manage the end of the manual test. It is used to
        /// continue the current test. 
        /// </summary>
        public event EndOfManualTest endOfManualTestEvent;

        /// <summary>
        /// One event to update the main graph title with some data.
        /// </summary>
        public event UpdateMainGraphTitle UpdateMainGraphTitleEvent;

        #endregion Events

        #region Properties

        /// <summary>
        /// Property to set/get the useIntegartion for the reflex 
        /// label buttons. It is used to change the color of the
        /// Reflex threshold label button (relvant when it was on <see cref="StopCriteria.Ipsi"/>).
        /// </summary>
        public bool UseIntegrationInReflexDetection
        {
            get { return useIntegrationInReflexDetection; }
            set 
            { 
                useIntegrationInReflexDetection = value;
                // Resets PassColor from PassColorBox, the copy saved in the constructor; PassColor
                // is the background that marks cells with a detected reflex and that EndOfSubTest
                // compares against.
                PassColor = PassColorBox;
            }
        }

        /// <summary>
        /// Property to set/get if the mean value shall be shown o
        /// the graph or not.
        /// </summary>
        public bool ShowMeanNumberOnGraph
        {
            get { return showMeanNumberOnGraph; }
            set { showMeanNumberOnGraph = value; }
        }

        /// <summary>
        /// Property for the stop criteria.
        /// </summary>
        public StopCriteria Stopcriteria
        {
            get { return stopcriteria; }
            set { stopcriteria = value; }
        }
        #region interface IIMPControl

        /// <summary>
        /// This property get/set the bool values that shows if this ReflexMatrixControl
        /// allows to drawn or not.
        /// </summary>
        public bool AllowDrawning
        {
            get { return allowDrawning; }
            set
            {
                allowDrawning = value;
            }
        }

        /// <summary>
        /// This property gets/sets the bool values that shows if
        /// this ReflexMatrixControl is activate or not.
        /// </summary>
        public bool IsActivate
        {
            get
            {
                return isActivate;
            }
            set
            {
                isActivate = value;
            }
        }

        /// <summary>
        /// This property gets the bool value that shows if
        /// all radioButtons are visible or not.
        /// </summary>
        public bool IsAllCheckBoxsVisible
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Setting this does not rescale existing charts; the next ChangeGraphDisplayMode call
        /// picks it up.
        /// </summary>
        public ProbeToneFrequency ProbeToneFrequency
        {
            get { return probeToneFrequency; }
            set { probeToneFrequency = value; }
        }

        /// <summary>
        /// This field contains the enum if the ear side (left or right).
        /// </summary>
        public EarSide EarSide
        {
            get { return earSide; }
            set
            {
                // The value is taken only when showSelectedEar is true; the recolouring and
                // reloading below always run, using whatever side is stored now.
                if (showSelectedEar)
                {
                    earSide = value;
                }
                // Reflex curves become blue for left and red for right before that side's data is
                // reloaded.
                if (earSide == EarSide.Left)
                {
                    ChangeCurvesColor(Drawing.Color.Blue);
                }
                else
                {
                    ChangeCurvesColor(Drawing.Color.Red);
                }
                // Order: background tint first, then curve data, axes, labels and backgrounds from
                // the test store, then a repaint of every chart.
                UpdateGraphColor();
                UpdateReflexCurves();
                UpdateCurves();
            }
        }

        /// <summary>
        /// If the value is set to true, then the selected ear side will be shown,
        /// otherwise if it is set to false, then the values of the property EarSide
        /// property will be shown.
        /// </summary>
        public bool ShowSelectedEar
        {
            get
            {
                return showSelectedEar;
            }
            set
            {
                showSelectedEar = value;
                if (value)
                {
                    // Following the selected ear means adopting the ear currently chosen in
                    // LogicManager; the value is stored without recolouring or reloading, unlike
                    // the EarSide setter.
                    earSide = LogicManager.Instance().Earside;
                }
            }
        }

        #endregion IIMPControl

        #region interface IAheadUltraSelectableControl

        /// <summary>
        /// the set is not used in Reflexmatrix, the get will return the value of showLeft.
        /// </summary>
        public bool ShowLeft
        {
            get
            {
                return showLeft;
            }
            set
            {
                // The assigned value is ignored: any assignment selects the left ear without
                // recolouring or reloading, and the getter keeps returning showLeft.
                earSide = EarSide.Left;
            }
        }
        
        /// <summary>
        /// the set is not used in Reflexmatrix, the get will return the value of showRight.
        /// </summary>

        public bool ShowRight
        {
            get 
            {
                return showRight;
            }
            set 
            { 
                // Same as ShowLeft for the right ear: any assignment switches earSide without
                // recolouring or reloading the curves.
                earSide = EarSide.Right;
            }
        }

        #endregion IAheadUltraSelectableControl

        #region Titan

        /// <summary>
        /// This field gets/sets the bool value that shows if
        /// individual reflex is shown or not.
        /// </summary>
        public bool IndividualReflexSelection
        {
            get
            {
                return individualReflexSelection;
            }
            set
            {
                individualReflexSelection = value;
            }
        }

        /// <summary>
        /// Get/Set if this control shall display the values as 0-15 or as 
        /// 0-30.
        /// </summary>
        public bool DisplayAs_0_15
        {
            get { return displayAs_0_15; }
            set { displayAs_0_15 = value; }
        }

        /// <summary>
        /// Gets and sets the display mode.
        /// </summary>
        public DisplayMode DisplayMode
        {
            get
            {
                return displayMode;
            }
            set
            {
                displayMode = value;
                // Reselects the stored cell so its border is repainted; the new size itself is
                // applied only by the next DrawMatrix call, for example from Resize or ZoomUp.
                SetDefaultHighlightControl();
            }
        }

        /// <summary>
        /// This field contains the test Id of the test.
        /// </summary>
        public int TestID
        {
            set
            {
                testIDint = value;
            }
            get
            {
                return testIDint;
            }
        }
        #endregion Titan

        #region Reflex

        /// <summary>
        /// Gets and sets ManualMode
        /// </summary>
        public bool ManualMode
        {
            get
            {
                return manualMode;
            }
            set
            {
                manualMode = value;
                // Enables or disables the row and column menus and attaches or detaches the
                // label-button handlers; a row run in progress is dropped because its flag is
                // cleared right after.
                ChangeControlToManualMode(value);
                runManualAllRow = false;
            }
        }

        /// <summary>
        /// This field gets/sets the bool value that shows if the values shall
        /// be shown as numbers or as a graph with units.
        /// </summary>
        public bool DrawAsGraph
        {
            get { return drawAsGraph; }
            // Setting this does not redraw. changeViewToolStripMenuItem_Click toggles it and calls
            // DrawMatrix, which then places either the charts or the labels in the cells.
            set { drawAsGraph = value; }
        }

        /// <summary>
        /// This field gets/sets the setting if the curves shall be drawn positive or not.
        /// </summary>
        public bool DisplayPositive
        {
            get { return displayPositive; }
            // Read by InitGraph, the curve update paths and ChangeGraphDisplayMode: when false
            // each new Y value is negated and the Y axis range is flipped, so the curves are drawn
            // below zero.
            set { displayPositive = value; }
        }

        /// <summary>
        /// This bool contains the value that shows if the curves shall be displayed as graph or as number.
        /// True, if the curves shall be displayed as graph, false if they are shown as numbers.
        /// </summary>
        private bool drawAsGraph = true;

        /// <summary>
        /// This bool contains the value that shows if the curves shall be displayed
        /// positve.
        /// </summary>
        private bool displayPositive = true;

        /// <summary>
        /// This bool contains the value that shows if the curves shall be drawn
        /// when the settings are changed. No curves shall be drawn when the settings
        /// are changed in the settings dialog.
        /// </summary>
        private bool shouldDrawOnSettingsChanged = true;

        /// <summary>
        /// This member contains the ZenveNo.GeneralSuiteAndModuleInterface.EarSide. You can 
        /// set/get this member from Reflex Setting Pane.
        /// </summary>
        EarSide impCurrentSelectedEarSide = EarSide.Left;

        /// <summary>
        /// This member contains the ZenveNo.GeneralSuiteAndModuleInterface.EarSide. You can 
        /// set/get this member from Reflex Setting Pane.
        /// </summary>
        public EarSide ImpCurrentSelectedEarSide
        {
            get { return impCurrentSelectedEarSide; }
            set { impCurrentSelectedEarSide = value; }
        }

        /// <summary>
        /// This field contains the stop criteria.
        /// </summary>
        StopCriteria stopcriteria = StopCriteria.Ipsi;


        #endregion Reflex

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Constructors
        /// </summary>
        public ReflexMatrixControl()
        {
            // Designer setup must come first, because InitStimulusToolStripMenuItem below fills
            // the ipsi and contra menu items that InitializeComponent creates.
            InitializeComponent();

            // Double buffering together with user painting lets ReflexMatrixControl_Paint draw the
            // selection borders without flicker, even though Refresh is called on every selection
            // change.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true); //no flickering when drawing calls
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Light green marks cells with a detected reflex, and PassColorBox keeps the same
            // value so UseIntegrationInReflexDetection can restore it. Light grey dims cells whose
            // stimulus, output and level ValidateCombination rejects.
            PassColor = Drawing.Color.FromArgb(192, 235, 192);
            PassColorBox = PassColor;
            DimColor = Drawing.Color.FromArgb(224, 224, 224);


            // Level and stimulus buttons are rebuilt by SetLevelList, SetStimulusEnumList or
            // SetDataMatrix; these calls only give the lists a starting capacity.
            StimulusLabelList = new List<Button>(10);
            levelLabelList = new List<Button>(10);
            levelList = new List<int>(10);

            // Stimulus names for the add-row submenus come from StimulusDictionary once and are
            // kept for the life of the control.
            ipsiStimulusGeneralList = StimulusDictionary.GetIpsiStimulusTextList();
            contraStimulusGeneralList = StimulusDictionary.GetContraStimulusTextList();
            outputList = new List<Output>();

            // Init Label buttons in the upper left corner.
            lastCornerButton = new Button();
            // Corner button below the stimulus column; DrawMatrix sizes and places it and sets its
            // text to strDBHL.
            lastCornerButton.FlatStyle = FlatStyle.Flat;
            lastCornerButton.AutoSize = true;
            lastCornerButton.Location = new Drawing.Point(0, 0);
            lastCornerButton.Name = "numberLabel1";
            lastCornerButton.Size = new Drawing.Size(29, 13);
            lastCornerButton.TabIndex = 0;
            lastCornerButton.Text = "";
            // Buttons hand focus back to the selected chart when entered, so arrow keys keep
            // arriving at ReflexMatrixControl_PreviewKeyDown through the chart.
            lastCornerButton.Enter += new EventHandler(RemoveFocus);
            // Init stimulus tool strip menu
            InitStimulusToolStripMenuItem();

        }




        #endregion Constructors

        #region Methodes

        /// <summary>
        /// Disposes invokes Dispose() for all graphs in the MetaMatrix of GraphControls.
        /// </summary>
        public void DisposeAllGraphs()
        {
            // Unsubscribes each chart from this control's handlers before disposing it, so no
            // event reaches a disposed chart, then empties the matrix; InitMatrix builds a new one
            // afterwards.
            if (GraphMatrix != null)
            {
                for (int i = 0; i < GraphMatrix.GetNumberOfRows(); ++i)
                {
                    for (int j = 0; j < GraphMatrix.GetNumberOfColumns(); ++j)
                    {
                        Chart ic = GraphMatrix.GetGraphControl(i, j);
                        if(ic != null)
                        {
                            // Remove callbacks
                            ic.Click -= new System.EventHandler(ReflexMatrixControl_Click_1);
                            ic.MouseClick -= new MouseEventHandler(ReflexMatrixControl_MouseClick);
                            ic.PreviewKeyDown -= new PreviewKeyDownEventHandler(ReflexMatrixControl_PreviewKeyDown);                        
                            ic.KeyUp -= new KeyEventHandler(ReflexMatrixControl_KeyUp);
                            ic.MouseHover -= new EventHandler(ControlMouseHover);
                            ic.Dispose();
                        }
                    }
                }
                GraphMatrix.Clear();
            }
        }

        /// <summary>
        /// This method disposes all UI elemenst that are needed.
        /// </summary>
        public void DisposeAllUIElements()
        {
            // Curves are released before the charts they were added to. Unlike DisposeAllElements
            // this includes the mean-text curves and leaves the label matrix in place.
            DisposeAllListOfFilledCurve();
            DisposeAllListOfZeroCurve();
            DisposeAllTextCurves();
            DisposeAllReflexCurves();
            DisposeAllStimulusCurves();
            DisposeAllGraphs();
        }

        /// <summary>
        /// This method deletes all CurveRef in the reflexMatrix.
        /// </summary>
        public void DisposeAllReflexCurves()
        {
            if (reflexMatrix != null)
            {
                reflexMatrix.DeleteAllCurveRef();
            }
        }

        /// <summary>
        /// This method deletes all CurveRef in the textCurveMatrix.
        /// </summary>
        public void DisposeAllTextCurves()
        {
            if (textCurveMatrix != null)
            {
                textCurveMatrix.DeleteAllCurveRef();
            }
        }

        /// <summary>
        /// This method deletes all CurveRef in the stimulusMatrix.
        /// </summary>
        public void DisposeAllStimulusCurves()
        {
            if (stimulusMatrix != null)
            {
                stimulusMatrix.DeleteAllCurveRef();
            }
        }

        /// <summary>
        /// Dispose all curves in the ListOfFilledCurve List
        /// </summary>
        void DisposeAllListOfFilledCurve()
        {
            // Disposes each curve, nulls its slot and then empties the list; null entries are
            // skipped and the list object stays allocated.
            if (ListOfFilledCurve != null)
            {
                for (int i = 0; i < ListOfFilledCurve.Count; i++)
                {
                    if (ListOfFilledCurve[i] != null)
                    {
                        ListOfFilledCurve[i].Dispose();
                    }
                    ListOfFilledCurve[i] = null;
                }
                ListOfFilledCurve.Clear();
            }
        }

        /// <summary>
        /// Dispose all curves in the ListOfZeroCurve List
        /// </summary>
        void DisposeAllListOfZeroCurve()
        {
            // Same pattern as DisposeAllListOfFilledCurve, for the dotted zero lines.
            if (ListOfZeroCurve != null)
            {
                for (int i = 0; i < ListOfZeroCurve.Count; i++)
                {
                    if (ListOfZeroCurve[i] != null)
                    {
                        ListOfZeroCurve[i].Dispose();
                    }
                    ListOfZeroCurve[i] = null;
                }
                ListOfZeroCurve.Clear();
            }
        }

        /// <summary>
        /// This method updates the color for the graphs according EarSide.
        /// </summary>
        private void UpdateGraphColor()
        {
            // Only Color2 of the background rectangles changes here; curve colors are set
            // separately by ChangeCurvesColor and UpdateReflexCurves.
            Drawing.Color color;

            //updates graph color according earside
            if (earSide == EarSide.Left)
            {
                color = ImpConstants.BlueGraphColor;
            }
            else // EarSide == EarSide.Right
            {
                color = ImpConstants.ReadGraphColor;
            }
            if (ListOfFilledCurve != null)
            {
                foreach (FilledCurve filledCurve in ListOfFilledCurve)
                {
                    filledCurve.Color2 = color;
                }
            }
        }

        /// <summary>
        /// This method resend the newData to all observers.
        /// </summary>
        public void SendMessageToControls(ReflexTestDataInfo rtdi)
        {
            // Messages for the other ear or another test are dropped, so each control shows only
            // its own test and side; a matching message goes to NewReflexData.
            if (rtdi.Earside != earSide)
            {
                return;
            }
            // this
            if (rtdi.RtTestId != testIDint)
            {
                return;
            }
                NewReflexData(rtdi);
        }

        /// <summary>
        /// This methods sets the new reflex values in the reflex
        /// graph (also updatse main graph).
        /// </summary>
        /// <param name="rtd"></param>
        void NewReflexData(ReflexTestDataInfo rtd)
        {
            // Data can arrive on a worker thread. The call is then queued to the UI thread with
            // BeginInvoke and this invocation returns at once, so the update happens later and
            // asynchronously.
            if (InvokeRequired)
            {
                NewDataDelegateDataInfo d = new NewDataDelegateDataInfo(NewReflexData);
                BeginInvoke(d, new object[] { rtd });
                return;
            }
            // Nothing can be drawn before InitMatrix has created the curve matrix.
            if (reflexMatrix == null)
            {
                return;
            }

            // Update curves with the new data
            if (!displayPositive)
            {
                // A ReflexXData of -1 means the message carries no reflex point; otherwise one
                // point is appended, with Y negated in the negative display so it matches the
                // flipped axis. Example: Y 0.12 is stored as -0.12.
                if (reflexMatrix.GetCurve(rtd.Row, rtd.Col) != null
                     && rtd.ReflexXData != -1)
                {
                    reflexMatrix.GetCurve(rtd.Row, rtd.Col).DataList.Add(new XYPoint(rtd.ReflexXData, -1 * rtd.ReflexYData));
                }
            }
            else
            {
                if (reflexMatrix.GetCurve(rtd.Row, rtd.Col) != null
                    && rtd.ReflexXData != -1)
                {
                    reflexMatrix.GetCurve(rtd.Row, rtd.Col).DataList.Add(new XYPoint(rtd.ReflexXData, rtd.ReflexYData));
                }
            }
            // Stimulus points are appended the same way, with -1 as the no-point marker and no
            // sign change.
            if (stimulusMatrix != null)
            {
                if (stimulusMatrix.GetCurve(rtd.Row, rtd.Col) != null
                    && rtd.StimulusXData != -1)
                {
                    stimulusMatrix.GetCurve(rtd.Row, rtd.Col).DataList.Add(new XYPoint(rtd.StimulusXData,
                                                                                  rtd.StimulusYData));
                }
            }
            // Update controls
            if (rtd.IsFirstTime)
            {
                // The first sample of a cell moves the selection and command target there, so the
                // cell under test gets the border and the zoom form follows it.
                selectedControlColumnNumber = rtd.Col;
                selectedControlRowNumber = rtd.Row;
                currentColumnIndex = selectedControlColumnNumber;
                currentRowIndex = selectedControlRowNumber;
                oldSelectedControl = selectedControl;
                selectedControl = this.GraphMatrix.GetGraphControl(selectedControlRowNumber, selectedControlColumnNumber);


                ChangeSelectedControl();
            }
            // The label carries the detection state for number view and is updated from every
            // message.
            if (labelMatrix != null)
            {
                if (labelMatrix.GetLabelControl(rtd.Row, rtd.Col) != null)
                {
                    labelMatrix.GetLabelControl(rtd.Row, rtd.Col).ReflexLabalMode = rtd.ReflexDetected;
                    labelMatrix.GetLabelControl(rtd.Row, rtd.Col).Refresh();
                }
            }

            // Background of control to green if threshold is found
            if (rtd.ReflexDetected == ReflexLabalMode.reflex)
            {
                // Only a detection changes the background, to pass green; other states leave it,
                // so a cell stays green until ValidateCombination or a manual command resets it.
                if (this.GraphMatrix.GetGraphControl(rtd.Row, rtd.Col) != null)
                {
                    Chart currDimCurve = this.GraphMatrix.GetGraphControl(rtd.Row, rtd.Col);
                    currDimCurve.BackColor = PassColor;
                    currDimCurve.UpdateUi();
                }
            }


            // mean value update
            if (ShowMeanNumberOnGraph && textCurveMatrix != null)
            {
                // -1 means no mean yet. The mean is formatted with two decimals in the thread
                // culture, so 0.1234 becomes 0.12, or 0,12 in a culture with a comma decimal, and
                // replaces the first text label.
                if (rtd.MeanOfArea != -1)
                {
                    TextCurve textCurve = textCurveMatrix.GetCurve(rtd.Row, rtd.Col);

                    if (textCurve != null)
                    {
                        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                        string meanText = String.Format(culture, "{0:0.00}", rtd.MeanOfArea);
                        if (0 < textCurve.TextLabels.Count)
                        {
                            textCurve.TextLabels[0] = meanText;
                        }
                    }
                }
            }


            // A single repaint at the end covers all curve, label, text and background changes
            // made above.
            if (this.GraphMatrix.GetGraphControl(rtd.Row, rtd.Col) != null)
            {
                this.GraphMatrix.GetGraphControl(rtd.Row, rtd.Col).UpdateUi();
            }
        }

        /// <summary>
        /// Deletgate for NewReflexData()
        /// </summary>
        /// <param name="testId"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        private delegate void NewDataDelegate(int testId, int row, int col);

        /// <summary>
        /// Deletgate for NewReflexData()
        /// </summary>
        /// <param name="rtdi"></param>
        private delegate void NewDataDelegateDataInfo(ReflexTestDataInfo rtdi);

        /// <summary>
        /// This method sets the new reflex values of row col in the reflex graph.
        /// </summary>
        /// <param name="testId"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        public void NewReflexData(int testId, int row, int col)
        {
            // Reads the point from the stored test data instead of taking it as an argument; see
            // NewDataD.
            this.NewDataD(testId, row, col);
        }
        
        /// <summary>
        /// This method sets the new reflex values of currentRowIndex currentColumnIndex in the reflex graph.
        /// </summary>
        /// <param name="testId"></param>
        public void NewReflexData(int testId)
        {
            // Uses currentRowIndex and currentColumnIndex, so the caller relies on the cell under
            // test having been selected, for instance by a first-time message, a click or a
            // keyboard move.
            this.NewDataD(testId, currentRowIndex, currentColumnIndex);
        }


        /// <summary>
        /// This methods sets the new reflex values in the reflex graph.
        /// </summary>
        /// <param name="testId"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        void NewDataD(int testId, int row, int col)
        {
            // Marshalled to the UI thread the same way as the message-based overload.
            if (InvokeRequired)
            {
                NewDataDelegate d = new NewDataDelegate(NewDataD);
                BeginInvoke(d, new object[] {testId, row, col });
                return;
            }

            // Takes the test's stored matrix and the newest line for this control's ear at (row,
            // col); without a line or without result data nothing is drawn.
            ReflexMatrixData testData = (ReflexMatrixData)TestDataManager.Instance().GetTestData(testId);
            ReflexTestDataLine latestTestDataLine = (ReflexTestDataLine)testData.GetTestData(row, col).GetTestDataLineEarSide(earSide);
            if (latestTestDataLine == null)
                return;
            if (latestTestDataLine.ResultData == null) return;

            if (reflexMatrix.GetCurve(row, col) == null)
            {
                return;
            }

            // Update curves with the new data
            if (!displayPositive)
            {
                // Appends only the last X/Y pair of the stored result, so one call per new sample
                // is expected; the Y sign follows displayPositive as in the message-based
                // overload.
                reflexMatrix.GetCurve(row, col).DataList.Add(new XYPoint(latestTestDataLine.ResultData.GetLastX(),
                                                                 -1 * latestTestDataLine.ResultData.GetLastY()));
            }
            else
            {
                reflexMatrix.GetCurve(row, col).DataList.Add(new XYPoint(latestTestDataLine.ResultData.GetLastX(),
                                                                 latestTestDataLine.ResultData.GetLastY()));
            }
            stimulusMatrix.GetCurve(row, col).DataList.Add(new XYPoint(latestTestDataLine.GetLastXStimulus(),
                                                                       latestTestDataLine.GetLastYStimulus()));
            // Update controls
            this.GraphMatrix.GetGraphControl(row, col).UpdateUi();
        }

        /// <summary>
        /// This method sets the stimulus enum list. The positions in the list need to correspond
        /// to the positions of the rows in the displayed graph matrix.
        /// </summary>
        /// <param name="list"></param>
        public void SetStimulusEnumList(List<Stimulus> list)
        {
            // Rebuilds the row buttons from the new list. outputList should already hold one entry
            // per row, because InitStimulusLabelList gives text only to rows that have an output.
            stimulusEnumList = list;
            InitStimulusLabelList();
            // The ipsi add-row submenu is offered only at the F226 probe tone; for any other tone
            // it is emptied and disabled, while the contra submenu is left as it is. The field
            // must therefore be set before this call.
            if (probeToneFrequency != ProbeToneFrequency.F226)
            {
                ipsiToolStripMenuItem.DropDownItems.Clear();
                ipsiToolStripMenuItem.Enabled = false;
                return; // hardcoded stimulus not allowed
            }
            ipsiToolStripMenuItem.Enabled = true;
            ipsiToolStripMenuItem.DropDownItems.Clear();

            // Recreates the same ipsi items InitStimulusToolStripMenuItem builds, since an earlier
            // non-F226 call may have removed them.
            for (int y = 0; y < ipsiStimulusGeneralList.Count; ++y)
            {
                ToolStripMenuItem newToolStripMenuItem = new ToolStripMenuItem();
                newToolStripMenuItem.Name = ipsiStimulusGeneralList[y];
                newToolStripMenuItem.Size = new Drawing.Size(120, 22);
                newToolStripMenuItem.Text = ipsiStimulusGeneralList[y].ToString();
                newToolStripMenuItem.Click += new EventHandler(addIpsiToolStripMenuItem_Click);

                ipsiToolStripMenuItem.DropDownItems.Add(newToolStripMenuItem);
            }
        }

        /// <summary>
        /// This method updates the reflex curves in this ReflexMatrixControl.
        /// This should be called after switching the ear side.
        /// </summary>
        public void UpdateReflexCurves()
        {
            // Colour for this side's reflex curves: blue for left, red for right.
            Drawing.Color currColor = Drawing.Color.Blue;
            
            // updates curve color according earside
            if (earSide == EarSide.Left)
            {
                currColor = Drawing.Color.Blue;
            }
            else
            {
                currColor = Drawing.Color.Red;
            }
            
            // Reloads every cell from the stored test data. Only reflex threshold, reflex growth
            // and wide band reflex tests carry this matrix; a missing test or another test type
            // leaves the charts as they are.
            TestData ambientTestData = TestDataManager.Instance().GetTestData(testIDint);
            if (ambientTestData == null)
            {
                return;
            }
            if (ambientTestData.TestType == TestType.ReflexThreshold || ambientTestData.TestType == TestType.ReflexGrowth || ambientTestData.TestType == TestType.WideBandReflex)
            {
                // ambientData for Graph-Curves
                ReflexTestData reflexTestData = (ReflexTestData)ambientTestData;
                // Three row-by-column lists for this ear: reflex points requested with the
                // displayPositive flag, stimulus points, and the detection state per cell.
                List<List<XYPointList>> listData =
                    reflexTestData.GetReflexMatrixData(earSide).GetMatrixDataList(earSide, displayPositive);
                // ambientData for Stimulus-Curves
                List<List<XYPointList>> stimulusData =
                    reflexTestData.GetReflexMatrixData(earSide).GetMatrixStimulusDataList(earSide);

                // ambientData for Reflex-Thresholds
                List<List<ReflexLabalMode>> detectedReflexList =
                    reflexTestData.GetReflexMatrixData(earSide).GetReflexDetectedMatrix(earSide);

                // updates curve data if listData is not null
                if (listData != null && reflexMatrix != null)
                {
                    // The stored data must have exactly the grid's row and column counts; on a
                    // mismatch the method returns, which also skips the label and background
                    // update further down.
                    if (listData.Count != reflexMatrix.GetNumberOfRows())
                    {
                        return; //because no correct nr of rows
                    }
                    if (listData[0].Count != reflexMatrix.GetNumberOfColumns())
                    {
                        return; //because no correct nr of columns
                    }

                    for (int roCounter = 0; roCounter < listData.Count; roCounter++)
                    {
                        for (int colCounter = 0; colCounter < listData[0].Count; colCounter++)
                        {
                            // A cell with a stored line adopts that line's probe tone and is
                            // rescaled, so cells measured at different tones can show different Y
                            // ranges and units.
                            ReflexTestDataLine rtd = (ReflexTestDataLine)reflexTestData.GetReflexMatrixData(earSide).GetTestData(roCounter, colCounter).GetLastDataLine();
                            if (rtd != null)
                            {
                                probeToneFrequency = rtd.ProbeToneFrequency;
                                // changes graph display mode
                                ChangeGraphDisplayMode(this.GraphMatrix.GetGraphControl(roCounter, colCounter),
                                                    (LineCurve)reflexMatrix.GetCurve(roCounter, colCounter),
                                                    (LineCurve)stimulusMatrix.GetCurve(roCounter, colCounter));
                            }
                            // The stored point list becomes the curve's data, replacing whatever
                            // was drawn before, and the curve takes this side's colour.
                            reflexMatrix.GetCurve(roCounter, colCounter).Color = currColor;
                            reflexMatrix.GetCurve(roCounter, colCounter).DataList =
                                listData[roCounter][colCounter].PointList;
                            // A wide band reflex curve is no compliance over 0-1500 ms: the cell's
                            // axes span the measured curve.
                            if (ambientTestData.TestType == TestType.WideBandReflex && 0 < listData[roCounter][colCounter].PointList.Count)
                            {
                                List<XYPoint> points = listData[roCounter][colCounter].PointList;
                                CoordinateSystem axes = reflexMatrix.GetCurve(roCounter, colCounter).CoordinateSystem;
                                // low and high start at 0, so the Y range always includes zero.
                                // Example: Y values 0.02..0.08 give low 0 and high 0.08, and the
                                // axis spans -0.008..0.088 with a 10 % margin on each side.
                                double low = 0, high = 0;
                                foreach (XYPoint p in points)
                                {
                                    low = Math.Min(low, p.Y);
                                    high = Math.Max(high, p.Y);
                                }
                                // X runs from the first to the last point in stored order, and the
                                // Y axis gets no unit text.
                                axes.XAxis.Min = points[0].X;
                                axes.XAxis.Max = points[points.Count - 1].X;
                                axes.YAxis.ClearLabels();
                                axes.YAxis.Min = low - 0.1 * (high - low);
                                axes.YAxis.Max = high + 0.1 * (high - low);
                                axes.YAxis.SetUnits("", 1.0);
                            }

                            if (stimulusData != null)
                            {
                                if (stimulusMatrix.GetCurve(roCounter, colCounter) != null)
                                {
                                    stimulusMatrix.GetCurve(roCounter, colCounter).DataList =
                                    stimulusData[roCounter][colCounter].PointList;
                                }
                            }

                            // mean value update
                            if (ShowMeanNumberOnGraph && textCurveMatrix != null)
                            {
                                TextCurve textCurve = textCurveMatrix.GetCurve(roCounter, colCounter);

                                if (textCurve != null)
                                {
                                    // A line with a computed mean shows it with two decimals;
                                    // otherwise the label is set to a single space so an old mean
                                    // does not remain.
                                    if (rtd != null && rtd.MeanOfArea != -1)
                                    {
                                        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                                        string meanText = String.Format(culture, "{0:0.00}", rtd.MeanOfArea);
                                        if (0 < textCurve.TextLabels.Count)
                                        {
                                            textCurve.TextLabels[0] = meanText;
                                        }
                                    }
                                    else
                                    {
                                        TextCurve curve = textCurveMatrix.GetCurve(roCounter, colCounter);
                                        if (curve != null && 0 < textCurve.TextLabels.Count)
                                        {
                                            textCurve.TextLabels[0] = " ";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // sets threshold background color to pass
                if (detectedReflexList != null && labelMatrix != null)
                {
                    // Same shape rule as for the curves, checked against the label matrix.
                    if (detectedReflexList.Count != labelMatrix.GetNumberOfRows())
                    {
                        return; //because no correct nr of rows
                    }
                    if (detectedReflexList[0].Count != labelMatrix.GetNumberOfColumns())
                    {
                        return; //because no correct nr of columns
                    }

                    for (int roCounter = 0; roCounter < detectedReflexList.Count; roCounter++)
                    {
                        for (int colCounter = 0;
                             colCounter < detectedReflexList[0].Count;
                             colCounter++)
                        {
                            // update label
                            if (labelMatrix.GetLabelControl(roCounter, colCounter) != null)
                            {
                                labelMatrix.GetLabelControl(roCounter, colCounter).ReflexLabalMode =
                                    detectedReflexList[roCounter][colCounter];
                                labelMatrix.GetLabelControl(roCounter, colCounter).Refresh();
                            }

                            // Detected cells get the pass-green background; every other cell is
                            // revalidated, which sets it back to the normal or dimmed colour.
                            if (detectedReflexList[roCounter][colCounter] == ReflexLabalMode.reflex)
                            {
                                if (this.GraphMatrix.GetGraphControl(roCounter, colCounter) != null)
                                {
                                        Chart currDimCurve = this.GraphMatrix.GetGraphControl(roCounter, colCounter);
                                ((System.Windows.Forms.UserControl)currDimCurve).BackColor = PassColor;
                                }

                            }
                            else
                            {
                                if (this.GraphMatrix.GetGraphControl(roCounter, colCounter) != null)
                                {
                                    ValidateCombination(roCounter, colCounter);
                                }
                            }
                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method clears all curves from the given rowIndex.
        /// </summary>
        public void ClearCurves(int rowIndex, EarSide eSide)
        {
            // Marshalled to the UI thread like the data updates.
            if (this.InvokeRequired)
            {
                ClearCurvesDelegate d = new ClearCurvesDelegate(ClearCurves);
                BeginInvoke(d, new object[] { rowIndex, eSide });
                return;
            }
            // Requests for the other ear are ignored.
            if (earSide != eSide)
            {
                return;
            }

            if (GraphMatrix == null)
            {
                return;
            }

            // Each existing curve matrix is asked to clear rowIndex; the mean-text matrix exists
            // only when ShowMeanNumberOnGraph was set at InitMatrix time.
            if (reflexMatrix != null)
            {
                reflexMatrix.ClearCurves(rowIndex);
            }
            if (stimulusMatrix != null)
            {
                stimulusMatrix.ClearCurves(rowIndex);
            }
            if (textCurveMatrix != null)
            {
                textCurveMatrix.ClearCurves(rowIndex);
            }
            

            // Every row from rowIndex to the last is revalidated and repainted, which resets
            // pass-green backgrounds there; the detection labels are reset only in rowIndex
            // itself.
            for (int ro = rowIndex; ro < GraphMatrix.GetNumberOfRows(); ro++)
            {
                for (int co = 0; co < GraphMatrix.GetNumberOfColumns(); co++)
                {
                    this.ValidateCombination(ro, co);
                    GraphMatrix.GetGraphControl(ro, co).UpdateUi();
                }
            }

            // labelMatrix
            for (int co = 0; co < labelMatrix.GetNumberOfColumns(); co++)
            {
                if (labelMatrix.GetLabelControl(rowIndex, co) != null)
                {
                    labelMatrix.GetLabelControl(rowIndex, co).ReflexLabalMode = ReflexLabalMode.undifined;
                    labelMatrix.GetLabelControl(rowIndex, co).Refresh();
                }
            }
        }

        /// <summary>
        /// Thread-safe, ear-filtered entry to ClearOneCurve(r, c): it queues itself to the UI
        /// thread, ignores the other ear and does nothing before InitMatrix.
        /// </summary>
        public void ClearOneCurve(int r, int c, EarSide side)
        {
            if (this.InvokeRequired)
            {
                ClearOneCurveDelegate d = new ClearOneCurveDelegate(ClearOneCurve);
                BeginInvoke(d, new object[] { r, c, side });
                return;
            }
            if (earSide != side)
            {
                return;
            }
            
            if (GraphMatrix == null)
            {
                return;
            }
            ClearOneCurve(r, c);
        }

        /// <summary>
        /// Clears every cell's curves, mean text and detection label through ClearOneCurve;
        /// backgrounds are not revalidated.
        /// </summary>
        public void ClearAllCurve()
        {
            if (GraphMatrix == null)
            {
                return;
            }
            for (int ro = 0; ro < GraphMatrix.GetNumberOfRows(); ro++)
            {                
                for (int co = 0; co < GraphMatrix.GetNumberOfColumns(); co++)
                {                    
                    this.ClearOneCurve(ro, co);
                }
            }
        }

        /// <summary>
        /// Cells outside the grid are ignored. Inside it the reflex and stimulus points are
        /// removed, the mean text emptied, the chart repainted and the label's detection state
        /// reset; the background colour is left unchanged.
        /// </summary>
        public void ClearOneCurve(int r, int c)
        {
            if ((r < 0) || (this.GraphMatrix.GetNumberOfRows() <= r))
                return;
            if ((c < 0) || (this.GraphMatrix.GetNumberOfColumns() <= c))
                return;
            reflexMatrix.GetCurve(r, c).DataList.Clear();
            stimulusMatrix.GetCurve(r, c).DataList.Clear();
            if (textCurveMatrix != null && 0 < textCurveMatrix.GetCurve(r, c).TextLabels.Count)
            {
                textCurveMatrix.GetCurve(r, c).TextLabels[0] = ""; 
            }

            this.GraphMatrix.GetGraphControl(r, c).UpdateUi();
            labelMatrix.GetLabelControl(r, c).ReflexLabalMode = ReflexLabalMode.undifined;
            labelMatrix.GetLabelControl(r, c).Refresh();
        }

        /// <summary>
        /// Set output list
        /// </summary>
        public void SetOutputList(List<Output> list)
        {
            // Output per row, index-aligned with stimulusEnumList; setting it before
            // SetStimulusEnumList lets the row buttons get their texts.
            outputList = list;
        }

        /// <summary>
        /// Set Level list
        /// </summary>
        /// <param name="list"></param>
        public void SetLevelList(List<int> list)
        {
            // Rebuilds the column buttons; this must happen before InitMatrix, because InitLabel
            // copies their texts and DrawMatrix measures the first one.
            levelList = list;
            InitLevelLabelList();
        }

        /// <summary>
        /// Intialize stimulus tool strip menu items
        /// </summary>
        void InitStimulusToolStripMenuItem()
        {
            // Fills the ipsi and contra add-row submenus with one item per stimulus name; clicking
            // an item adds a row below currentRowIndex through AddStimulus.
            ipsiToolStripMenuItem.DropDownItems.Clear();
            for (int y = 0; y < ipsiStimulusGeneralList.Count; ++y)
            {
                ToolStripMenuItem newToolStripMenuItem = new ToolStripMenuItem();
                newToolStripMenuItem.Name = ipsiStimulusGeneralList[y];
                newToolStripMenuItem.Size = new Drawing.Size(120, 22);
                newToolStripMenuItem.Text = ipsiStimulusGeneralList[y].ToString();
                newToolStripMenuItem.Click += new EventHandler(addIpsiToolStripMenuItem_Click);

                ipsiToolStripMenuItem.DropDownItems.Add(newToolStripMenuItem);
            }

            contraToolStripMenuItem.DropDownItems.Clear();
            for (int y = 0; y < contraStimulusGeneralList.Count; ++y)
            {
                ToolStripMenuItem newToolStripMenuItem = new ToolStripMenuItem();
                newToolStripMenuItem.Name = contraStimulusGeneralList[y];
                newToolStripMenuItem.Size = new Drawing.Size(120, 22);
                newToolStripMenuItem.Text = contraStimulusGeneralList[y].ToString();
                newToolStripMenuItem.Click += new EventHandler(addContraToolStripMenuItem_Click);

                contraToolStripMenuItem.DropDownItems.Add(newToolStripMenuItem);
            }
        }

        /// <summary>
        /// This methods initializes the matrix with the rows and columns.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        public void InitMatrix(int row, int column)
        {
            // Old charts, curves and labels are disposed first, even when the new size is rejected
            // below.
            DisposeAllElements();

            // Zero rows or columns still create empty matrices; a negative size leaves the control
            // without a new grid.
            if ((0 <= row) && (0<= column))
            {
                GraphMatrix = new GraphMatrix(row, column);
                labelMatrix = new LabelMatrix(row, column);


                reflexMatrix = new CurveMatrix(row, column);
                stimulusMatrix = new CurveMatrix(row, column);
                // The mean-text curves exist only if ShowMeanNumberOnGraph was set before this
                // call.
                if (ShowMeanNumberOnGraph)
                {
                    textCurveMatrix = new TextCurveMatrix(row, column);
                }

                ListOfFilledCurve = new List<FilledCurve>();
                ListOfZeroCurve = new List<LineCurve>();

                // Order matters: InitGraph configures the charts and fills the curve matrices,
                // InitLabel then copies level texts, and both run ValidateCombination, which needs
                // stimulusEnumList, outputList and levelList entries for every index; DrawMatrix
                // lays out the result last.
                InitGraphControl();
                InitNumberLabelControl();
                DrawMatrix();

                SetDefaultHighlightControl();
            }
        }

        /// <summary>
        /// This method disposes all elements that are needed for the reflex graph counting.
        /// </summary>
        void DisposeAllElements()
        {
            // The flag stops resize events raised while controls are removed from laying out the
            // grid again.
            disposingInProgress = true;
            DisposeAllListOfFilledCurve();
            DisposeAllListOfZeroCurve();
            DisposeAllStimulusCurves();
            DisposeAllReflexCurves();
            DisposeAllReflexLabels();
            DisposeAllGraphs();
            disposingInProgress = false;
        }

        /// <summary>
        /// This method clears all entries in the labelMatrix.
        /// </summary>
        void DisposeAllReflexLabels()
        {
            if (labelMatrix != null)
            {
                labelMatrix.Clear();
            }
        }

        /// <summary>
        /// This method initializes the number labels.
        /// </summary>
        public void InitNumberLabelControl()
        {
            for (int ro = 0; ro < GraphMatrix.GetNumberOfRows(); ro++)
            {
                for (int co = 0; co < GraphMatrix.GetNumberOfColumns(); co++)
                {
                    InitLabel(ro, co);
                }
            }
        }

        /// <summary>
        /// This method updates the check boxs.
        /// </summary>
        /// <param name="subreflist"></param>
        public void UpdateCheckBox(List<SubReflexSettings> subreflist)
        {
        }

        public void HideAllCheckBoxs(bool enable)
        {
        }

        /// <summary>
        /// This method initializes a grid of level labels.
        /// </summary>
        void InitLabel(int ro, int co)
        {

            // The label is taken from labelMatrix and only configured here, so the matrix must
            // already hold it.
            Label reflexLabel = labelMatrix.GetLabelControl(ro, co);
            reflexLabel.AutoSize = false;
            // Location and size are placeholders; DrawMatrix sets the real ones.
            reflexLabel.Location = new Drawing.Point(42, 95);
            reflexLabel.Name = "rowLabel";
            reflexLabel.Size = new Drawing.Size(34, 13);
            // The "row,col" tag is how every shared handler finds its cell; row 2, column 3 gives
            // "2,3". UpdateGraphRowAndColumnValue rewrites it whenever rows or columns shift.
            string tagInfo = ro.ToString() + "," + co.ToString();
            reflexLabel.Tag = tagInfo;
            reflexLabel.TabIndex = ro * co + co;
            reflexLabel.TabStop = true;
            // The label shows its column's level text when a button for that column exists.
            if (0 <= co && co < levelLabelList.Count)
            {
                reflexLabel.Text = levelLabelList[co].Text;
            }
            reflexLabel.TextAlign = Drawing.ContentAlignment.MiddleCenter;
            reflexLabel.Enabled = true;

            reflexLabel.Visible = true;
            reflexLabel.BackColor = Drawing.Color.White;
            reflexLabel.BorderStyle = BorderStyle.None;

            // Labels use the same handlers as the charts, so number view supports the same clicks,
            // keys and tooltips.
            reflexLabel.Click += new System.EventHandler(ReflexMatrixControl_Click_1);
            reflexLabel.MouseClick += new MouseEventHandler(ReflexMatrixControl_MouseClick);
            reflexLabel.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(ReflexMatrixControl_PreviewKeyDown);
            reflexLabel.KeyUp += new KeyEventHandler(ReflexMatrixControl_KeyUp);
            reflexLabel.MouseHover += new System.EventHandler(ControlMouseHover);

            // Disables and dims the cell if its stimulus, output and level are not a valid
            // combination.
            ValidateCombination(ro, co);
        }
    

        /// <summary>
        /// This method initializes the MetaMatrix of GraphControls.
        /// </summary>
        public void InitGraphControl()
        {   
            for (int ro = 0; ro < GraphMatrix.GetNumberOfRows(); ro++)
            {
                for (int co = 0; co < GraphMatrix.GetNumberOfColumns(); co++)
                {
                    InitGraph(ro, co);
                }
            }
        }

        /// <summary>
        /// Returns the selected graph row.
        /// </summary>
        /// <returns></returns>
        public int GetSelectedGraphRow()
        {
            return currentRowIndex;
        }

        /// <summary>
        /// Returns the selected graph column.
        /// </summary>
        /// <returns></returns>
        public int GetSelectedGraphColumn()
        {
            return currentColumnIndex;
        }

        /// <summary>
        /// Returns the dataMatrix.
        /// </summary>
        /// <returns></returns>
        public DataMatrix GetDataMatrix()
        {
            // Builds a new matrix from the row and column lists rather than returning dataMatrix:
            // each cell gets its column's level and its row's output and stimulus, and its chart
            // is attached as observer. outputList must be at least as long as stimulusEnumList.
            DataMatrix mat = new DataMatrix(stimulusEnumList.Count, levelList.Count);
            for (int i = 0; i < mat.GetNumberOfRows(); ++i)
            {
                for (int j = 0; j < mat.GetNumberOfColumns(); ++j)
                {
                    ReflexData data = mat.GetReflexData(i, j);
                    data.Level = levelList[j];
                    data.Output = outputList[i];
                    data.Stimulus = stimulusEnumList[i];
                    data.AttachObserver(this.GraphMatrix.GetGraphControl(i, j));
                }
            }
            return mat;
        }

        /// <summary>
        /// Sets the data matrix. Intializes the grid.
        /// </summary>
        /// <param name="datamatrix"></param>
        public void SetDataMatrix(DataMatrix datamatrix)
        {
            dataMatrix = datamatrix;
            // A null matrix is stored and nothing else changes.
            if (dataMatrix != null)
            {
                stimulusEnumList = new List<Stimulus>(10);
                outputList = new List<Output>(10);
                levelList = new List<int>(10);
                // Outputs and stimuli are read from column 0 and levels from row 0, so each row is
                // taken to share one stimulus and output and each column one level.
                for (int i = 0; i < dataMatrix.GetNumberOfRows(); ++i)
                {
                    ReflexData data = dataMatrix.GetReflexData(i, 0);
                    outputList.Add(data.Output);
                    stimulusEnumList.Add(data.Stimulus);
                }
                for (int i = 0; i < dataMatrix.GetNumberOfColumns(); ++i)
                {
                    ReflexData data = dataMatrix.GetReflexData(0, i);
                    levelList.Add(data.Level);
                }
                // Buttons are built before InitMatrix, which needs them for labels and layout.
                InitLevelLabelList();
                InitStimulusLabelList();
                InitMatrix(dataMatrix.GetNumberOfRows(), dataMatrix.GetNumberOfColumns());
                for (int i = 0; i < dataMatrix.GetNumberOfRows(); ++i)
                {
                    for (int j = 0; j < dataMatrix.GetNumberOfColumns(); ++j)
                    {
                        // Each cell's data is attached to the chart InitMatrix configured for it.
                        dataMatrix.GetReflexData(i, j).AttachObserver(this.GraphMatrix.GetGraphControl(i, j));
                    }
                }
            }
        }

        /// <summary>
        /// This method zooms up by one step on screen.
        /// If IsUpDirection == true zooms up.
        /// If IsUpDirection == false zooms down
        /// </summary>

        public void ZoomUp(bool IsUpDirection)
        {
            // Steps the integer value of DisplayMode by one and clamps the result to the range
            // from Small to Large; at either end a further step leaves the mode unchanged.
            int newValue = (int)displayMode;
            if (IsUpDirection)
            {
                if (newValue + 1 <= (int)DisplayMode.Large)
                    newValue++;
                else
                    newValue = (int)DisplayMode.Large;
            }
            else
            {
                if (newValue - 1 >= (int)DisplayMode.Small)
                    newValue--;
                else
                    newValue = (int)DisplayMode.Small;
            }
            this.displayMode = (DisplayMode)newValue;
            // The mode is stored even without a grid and used by the next DrawMatrix.
            if (GraphMatrix == null)
            {
                return;
            }
            // Lays out again at the new size and repaints every chart.
            DrawMatrix();
            HighlightControl(selectedControl);
            for (int ro = 0; ro < GraphMatrix.GetNumberOfRows(); ro++)
            {
                for (int co = 0; co < GraphMatrix.GetNumberOfColumns(); co++)
                {
                    GraphMatrix.GetGraphControl(ro, co).UpdateUi();
                }
            }
        }


        /// <summary>
        /// This method initializes a grid of intensity labels.
        /// </summary>
        void InitGraph(int ro, int co)
        {

            // Configures an existing chart for one cell and creates its curves: reflex line,
            // stimulus line, optional mean text, dotted zero line and background rectangle. The
            // curve matrices must already have a slot at (ro, co).
            Chart g = GraphMatrix.GetGraphControl(ro, co);

            g.BorderStyle = BorderStyle.None;
            g.AutoSize = false;
            // GraphColor has alpha 0, so the normal background is fully transparent.
            g.BackColor = GraphColor;
            g.Location = new Drawing.Point(3, 0);
            g.Name = "";
            g.Size = new Drawing.Size(35, 13);
            g.TabIndex = 0;
            string tagInfo = ro.ToString() + "," + co.ToString();
            g.Tag = tagInfo;
            g.Margin = new Padding(0);
            g.AutoScaleMode = AutoScaleMode.None;

            // X values run from 0 to 1500 and are labelled in seconds with factor 0.001, so the
            // value 750 is shown as 0.75.
            LineCurve lineCurve = g.NewCurve<LineCurve>();
            g.AddCurve(lineCurve);

            lineCurve.CoordinateSystem = g.NewCoordinateSystem();
            lineCurve.CoordinateSystem.XAxis.ClearLabels();
            lineCurve.CoordinateSystem.XAxis.Min = 0;
            lineCurve.CoordinateSystem.XAxis.Max = 1500;
            lineCurve.CoordinateSystem.XAxis.SetUnits(Properties.Resources.StringSecondShort, 0.001);
            lineCurve.CoordinateSystem.XAxis.AddCustomLabel(0, "0.0");
            lineCurve.CoordinateSystem.XAxis.AddCustomLabel(750, "0.75");
            lineCurve.CoordinateSystem.XAxis.AddCustomLabel(1500, "1.5");
            // Sets the Y range and unit for the current display flags and probe tone.
            ChangeGraphDisplayMode(lineCurve, true);
            lineCurve.CoordinateSystem.YAxis.AxisPlacement = Placement.Left;
            lineCurve.CoordinateSystem.YAxis.LabelFormat = "0.00";
            // set color of curves according to for which earside the curves are 
            if (earSide == EarSide.Left)
            {
                lineCurve.Color = Drawing.Color.Blue;
            }
            else
            {
                lineCurve.Color = Drawing.Color.Red;
            }

            reflexMatrix.AddCurve(lineCurve, ro, co);
            // Starts with an empty point list that the data updates append to.
            lineCurve.DataList = new List<XYPoint>();


            LineCurve stimulusCurve = g.NewCurve<LineCurve>();
            stimulusCurve.CoordinateSystem = g.NewCoordinateSystem();
            // The stimulus curve reuses the reflex curve's axes, so both scale together when
            // ChangeGraphDisplayMode changes them.
            stimulusCurve.CoordinateSystem.XAxis = lineCurve.CoordinateSystem.XAxis;
            stimulusCurve.CoordinateSystem.YAxis = lineCurve.CoordinateSystem.YAxis;
            stimulusCurve.Color = Drawing.Color.Black;
            stimulusCurve.LineWidth = 2.0f;
            stimulusMatrix.AddCurve(stimulusCurve, ro, co);
            g.AddCurve(stimulusCurve);

            if (ShowMeanNumberOnGraph && textCurveMatrix != null)
            {
                TextCurve textCurve = g.NewCurve<TextCurve>();
                textCurve.TextLabels.Add(" ");
                textCurve.Font = Fonts.Normal;
                textCurve.CoordinateSystem = g.NewCoordinateSystem();
                textCurve.CoordinateSystem.XAxis = lineCurve.CoordinateSystem.XAxis;
                textCurve.CoordinateSystem.YAxis = lineCurve.CoordinateSystem.YAxis;
                // The mean text sits at X 1150, inset from the Y edge the curves grow toward:
                // below the maximum in the positive display, above the minimum in the negative
                // one, by 0.04 on the 0-15 scale and 0.07 otherwise. Example: maximum 0.25 puts it
                // at 0.18.
                if (displayPositive)
                {
                    if (displayAs_0_15)
                    {
                        textCurve.DataList.Add(new XYPoint(1150, lineCurve.CoordinateSystem.YAxis.Max - 0.04));
                    }
                    else
                    {
                        textCurve.DataList.Add(new XYPoint(1150, lineCurve.CoordinateSystem.YAxis.Max - 0.07));
                    }
                }
                else
                {
                    if (displayAs_0_15)
                    {
                        textCurve.DataList.Add(new XYPoint(1150, lineCurve.CoordinateSystem.YAxis.Min + 0.04));
                    }
                    else
                    {
                        textCurve.DataList.Add(new XYPoint(1150, lineCurve.CoordinateSystem.YAxis.Min + 0.07));
                    }
                }
                textCurve.TextBoxStyle = TextBoxStyle.NoBox;
                textCurveMatrix.AddCurve(textCurve, ro, co);
                g.AddCurve(textCurve);
            }

 

            // Dotted grey line at Y 0 across the full 0..1500 X range.
            LineCurve zeroLine = g.NewCurve<LineCurve>();

            zeroLine.CoordinateSystem = g.NewCoordinateSystem();
            zeroLine.CoordinateSystem.XAxis = lineCurve.CoordinateSystem.XAxis;
            zeroLine.CoordinateSystem.YAxis = lineCurve.CoordinateSystem.YAxis;
            zeroLine.Color = Drawing.Color.Gray;
            zeroLine.LineStyle = LineStyle.Dotted;
            zeroLine.LineWidth = 1.0f;
            g.AddCurve(zeroLine);
            ListOfZeroCurve.Add(zeroLine);
            List<XYPoint> zeroLinePoints = new List<XYPoint>();
            zeroLinePoints.Add(new XYPoint(0, 0));
            zeroLinePoints.Add(new XYPoint(1500, 0));
            zeroLine.DataList = zeroLinePoints;


            // Background rectangle with a transparent first colour and Color2 in the ear's tint;
            // DataList follows the top edge of the axis box and DataList2 the bottom edge, and
            // UpdateBGColor recomputes both after a rescale.
            FilledCurve dimCurve = null;
                dimCurve = g.NewCurve<FilledCurve>();
                dimCurve.Color = Drawing.Color.Transparent;
                dimCurve.CoordinateSystem = g.NewCoordinateSystem();
                dimCurve.CoordinateSystem.XAxis = lineCurve.CoordinateSystem.XAxis;
                dimCurve.CoordinateSystem.YAxis = lineCurve.CoordinateSystem.YAxis;
                dimCurve.DataList.Clear();
                dimCurve.DataList2.Clear();
                dimCurve.DataList.Add(new XYPoint(lineCurve.CoordinateSystem.XAxis.Min,
                    lineCurve.CoordinateSystem.YAxis.Max));
                dimCurve.DataList.Add(new XYPoint(lineCurve.CoordinateSystem.XAxis.Max,
                    lineCurve.CoordinateSystem.YAxis.Max));
                dimCurve.DataList2.Add(new XYPoint(lineCurve.CoordinateSystem.XAxis.Min,
                    lineCurve.CoordinateSystem.YAxis.Min));
                dimCurve.DataList2.Add(new XYPoint(lineCurve.CoordinateSystem.XAxis.Max,
                    lineCurve.CoordinateSystem.YAxis.Min));
            
            // colors the filledCurve (Background) according earside
            if (earSide == EarSide.Left)
                {
                    dimCurve.Color2 = ImpConstants.BlueGraphColor;
                }
                else //(earSide == EarSide.Right)
                {
                    dimCurve.Color2 = ImpConstants.ReadGraphColor;
                }

                ListOfFilledCurve.Add(dimCurve);
                g.AddCurve(-1, dimCurve);

            // Axes stay hidden until DrawMatrix finds the cell tall enough to show them.
            g.ShowCoordinateSystems = false;
            g.TitleText = "";
            g.TabIndex = ro * co + co;
            g.ContextMenu = null;
            // Same handlers as the labels; the tag set above tells them which cell raised the
            // event.
            g.Click += new System.EventHandler(ReflexMatrixControl_Click_1);
            g.MouseClick += new MouseEventHandler(ReflexMatrixControl_MouseClick);
            g.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(ReflexMatrixControl_PreviewKeyDown);
            g.KeyUp += new KeyEventHandler(ReflexMatrixControl_KeyUp);
            g.MouseHover += new System.EventHandler(ControlMouseHover);

            // Revalidation sets the background to dim or GraphColor, overwriting the colour set at
            // the top.
            ValidateCombination(ro, co);
        }

        /// <summary>
        /// This method changes ths graph display mode. The graph display mode is changed
        /// between 0-15 and 0-30.
        /// </summary>
        /// <param name="c">the graph.</param>
        private void ChangeGraphDisplayMode(Chart c, LineCurve reflexCurve, LineCurve stimulusCurve)
        {
            // Rescales one cell after its probe tone or display flags changed. Labels and grid
            // lines are cleared first so the rescale does not add new labels on top of old ones.
            if (c == null || reflexCurve == null)
                return;
            reflexCurve.CoordinateSystem.YAxis.ClearLabels();
            reflexCurve.CoordinateSystem.XAxis.ClearLabels();
            reflexCurve.CoordinateSystem.YAxis.ClearGridLines();
            reflexCurve.CoordinateSystem.XAxis.ClearGridLines();
            ChangeGraphDisplayMode(reflexCurve, false);

            reflexCurve.CoordinateSystem.YAxis.AxisPlacement = Placement.Left;
            reflexCurve.CoordinateSystem.YAxis.LabelFormat = "0.00";

            //updates graph color according earside
            if (earSide == EarSide.Left)
            {
                reflexCurve.Color = Drawing.Color.Blue;
            }
            else //(earSide == EarSide.Right)
            {
                reflexCurve.Color = Drawing.Color.Red;
            }

            // Relinks the stimulus curve to the reflex axes and restores its black 2-pixel style.
            stimulusCurve.CoordinateSystem.XAxis = reflexCurve.CoordinateSystem.XAxis;
            stimulusCurve.CoordinateSystem.YAxis = reflexCurve.CoordinateSystem.YAxis;
            stimulusCurve.Color = Drawing.Color.Black;
            stimulusCurve.LineWidth = 2.0f;
        }

        /// <summary>
        /// This method changes ths graph display mode. The graph display mode is changed
        /// between 0-15 and 0-30.
        /// </summary>
        /// <param name="reflexCurve">the curve that shall be scaled.</param>
        /// <param name="initial">if this variable is true the graph display mode is not changed.</param>
        private void ChangeGraphDisplayMode(LineCurve reflexCurve, bool initial)
        {
            // Picks the Y range from three flags. The span is 0.15 (0-15, F226), 0.3 (0-15, other
            // tones), 0.25 (F226) or 0.5 (other tones); in the negative display it becomes the
            // minimum, with maximum 0.05, or the mirrored minimum when symmetric. F226 uses
            // StringMl, other tones StringMmho.
            if (displayPositive == false)
            {
                reflexCurve.CoordinateSystem.XAxis.FloatingAxisLocation = 0.05;
                if (displayAs_0_15)
                {
                    if (probeToneFrequency == ProbeToneFrequency.F226)
                    {
                        reflexCurve.CoordinateSystem.YAxis.Min = -0.15;
                        if (displaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.15;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(6);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(4);
                        }
                        reflexCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringMl, 1.0);

                    }
                    else
                    {
                        reflexCurve.CoordinateSystem.YAxis.Min = -0.3;
                        if (displaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.3;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(0.3, -0.3, 6);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                            // The non-symmetric mmho scales label only from 0 to the far end of
                            // the range, here 0 to -0.3 in 3 steps.
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(0.0, -0.3, 3);
                        }

                        reflexCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringMmho, 1.0);
                    }
                }
                else
                {
                    if (probeToneFrequency == ProbeToneFrequency.F226)
                    {
                        reflexCurve.CoordinateSystem.YAxis.Min = -0.25;
                        if (displaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.25;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(10);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(6);
                        }
                        reflexCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringMl, 1.0);
                    }
                    else
                    {
                        reflexCurve.CoordinateSystem.YAxis.Min = -0.50;
                        if (displaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.50;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(0.5, -0.5, 10);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(0.0, -0.5, 5);
                        }

                        reflexCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringMmho, 1.0);
                    }
                }
            }
            else
            {
                // Positive display mirrors the negative one: the span becomes the maximum and the
                // minimum is -0.05, or minus the span when symmetric. Example: F226, not 0-15, not
                // symmetric gives -0.05..0.25 with 6 labels.
                reflexCurve.CoordinateSystem.XAxis.FloatingAxisLocation = -0.05;

                if (displayAs_0_15)
                {
                    if (probeToneFrequency == ProbeToneFrequency.F226)
                    {
                        reflexCurve.CoordinateSystem.YAxis.Max = 0.15;
                        if (displaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.15;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(6);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(4);
                        }
                        reflexCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringMl, 1.0);
                    }
                    else
                    {
                        reflexCurve.CoordinateSystem.YAxis.Max = 0.3;
                        if (displaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.3;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(0.3, -0.3, 6);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(0.0, 0.3, 3);
                        }

                        reflexCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringMmho, 1.0);
                    }
                }
                else
                {
                    if (probeToneFrequency == ProbeToneFrequency.F226)
                    {
                        reflexCurve.CoordinateSystem.YAxis.Max = 0.25;
                        if (displaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.25;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(10);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(6);
                        }
                        reflexCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringMl, 1.0);
                    }
                    else
                    {
                        reflexCurve.CoordinateSystem.YAxis.Max = 0.5;
                        if (displaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.5;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(0.5, -0.5, 10);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(0.0, 0.5, 5);
                        }

                        reflexCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringMmho, 1.0);
                    }
                }

                // Only the positive display reshapes the background rectangles, and it reshapes
                // every one in ListOfFilledCurve to this curve's axes, not just this cell's.
                UpdateBGColor(reflexCurve);
            }
            // X labels are rebuilt for the fixed 0..1500 range in every case.
            reflexCurve.CoordinateSystem.XAxis.ClearLabels();
            reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(0, "0.0");
            reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(750, "0.75");
            reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(1500, "1.5");
        }

        /// <summary>
        /// Reshapes each background rectangle to the given curve's axis box: DataList along the top
        /// edge and DataList2 along the bottom, both from X minimum to X maximum. Colours are set
        /// by UpdateGraphColor.
        /// </summary>
        void UpdateBGColor(Curve c)
        {
            if (ListOfFilledCurve != null)
            {
                foreach (FilledCurve filledCurve in ListOfFilledCurve)
                {
                    filledCurve.DataList.Clear();
                    filledCurve.DataList2.Clear();
                    filledCurve.DataList.Add(new XYPoint(c.CoordinateSystem.XAxis.Min,
                        c.CoordinateSystem.YAxis.Max));
                    filledCurve.DataList.Add(new XYPoint(c.CoordinateSystem.XAxis.Max,
                        c.CoordinateSystem.YAxis.Max));
                    filledCurve.DataList2.Add(new XYPoint(c.CoordinateSystem.XAxis.Min,
                        c.CoordinateSystem.YAxis.Min));
                    filledCurve.DataList2.Add(new XYPoint(c.CoordinateSystem.XAxis.Max,
                        c.CoordinateSystem.YAxis.Min));
                }
            }
        }
        /// <summary>
        /// This method adds a checkbox to the given graph.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        void AddCheckBoxToControl(Chart c, int row, int col)
        {
        }

        /// <summary>
        /// Redraws the MetaMatrix of GraphControls.
        /// </summary>
        public void DrawMatrix()
        {
            // DisplayAll fits the grid into the control; every other mode uses a fixed multiple of
            // the fitted size inside a scrolling panel. Without a grid nothing is drawn.
            if (GraphMatrix != null)
            {
                switch (displayMode)
                {
                    case DisplayMode.Small:
                        DrawMatrixAbsolute();
                        break;
                    case DisplayMode.smallPlus:
                        DrawMatrixAbsolute();
                        break;
                    case DisplayMode.Medium:
                        DrawMatrixAbsolute();
                        break;
                    case DisplayMode.MediumPlus:
                        DrawMatrixAbsolute();
                        break;
                    case DisplayMode.Large:
                        DrawMatrixAbsolute();
                        break;
                    case DisplayMode.DisplayAll:
                        DrawMatrixPercent();
                        break;
                }
            }
        }


        /// <summary>
        /// This method draws the MetaMatrix relative to the client rectangle size
        /// of the parent control.
        /// </summary>
        void DrawMatrixPercent()
        {
            if (this.IsDisposed)
            {
                return;
            }

            // Starts from an empty control and adds only what the current view needs, so switching
            // between chart and number view swaps the cell controls.
            this.Controls.Clear();

            if (GraphMatrix != null)
            {
                // Layout is suspended while all cells and buttons are moved.
                this.SuspendLayout();

                if (0 < GraphMatrix.GetNumberOfColumns() && 0 < GraphMatrix.GetNumberOfRows())
                {
                    // The first level button's text height drives the margins, so levelLabelList
                    // must hold at least one button before this runs.
                    Drawing.Size size = TextRenderer.MeasureText(levelLabelList[0].Text, levelLabelList[0].Font);

                    int buttonFontSize = 0;

                    // The level row is 5 % of the height when that exceeds the text height plus 9,
                    // otherwise text height plus 10. Example: height 400 and text 15 give 20
                    // against 24, so 25; the stimulus column is 20 wider but at least 50, here 50.
                    if (this.ClientRectangle.Height * 5 / 100 > size.Height + 9)
                    {
                        buttonFontSize = this.ClientRectangle.Height * 5 / 100;
                    }
                    else
                    {
                        buttonFontSize = size.Height + 10;
                    }

                    int stimulusLabelWidth = buttonFontSize + 20;
                    if (stimulusLabelWidth < 50)
                    {
                        stimulusLabelWidth = 50; // nerver less than 50
                    }
                    int graphWidth = 0;
                    int graphHeight = 0;
                    // Fits the cells into the remaining space; see CalculateGraphWidhHeight.
                    CalculateGraphWidhHeight(stimulusLabelWidth, buttonFontSize, ref graphWidth, ref graphHeight);


                    bool showCoordinateSystem = false;
                    // Axes are shown only when a cell is more than 17 text heights tall, for
                    // example over 255 pixels with 15-pixel text.
                    if (size.Height * 17 < graphHeight)
                    {
                        showCoordinateSystem = true;
                    }

                    Drawing.Point po = new Drawing.Point(stimulusLabelWidth, 2);
                    for (int ro = 0; ro < GraphMatrix.GetNumberOfRows(); ro++)
                    {
                        for (int co = 0; co < GraphMatrix.GetNumberOfColumns(); co++)
                        {
                            Chart ic = GraphMatrix.GetGraphControl(ro, co);

                            // Charts being disposed are skipped without advancing X, so the next
                            // cell takes their position.
                            if (ic.Disposing)
                            {
                                // Dont redraw, we are disposing
                                continue;
                            }

                            ic.Location = po;
                            // Each cell is 2 pixels smaller than its step, which leaves a gap
                            // between neighbours.
                            ic.Size = new Drawing.Size(graphWidth - 2, graphHeight - 2);
                            ic.ShowCoordinateSystems = showCoordinateSystem;
                            // Number view places the cell's label at the same position instead of
                            // the chart.
                            if (drawAsGraph)
                            {
                                this.Controls.Add(GraphMatrix.GetGraphControl(ro, co));
                                GraphMatrix.GetGraphControl(ro, co).Refresh();
                            }
                            else
                            {
                                ReflexLabel newLabel = labelMatrix.GetLabelControl(ro, co);
                                newLabel.Location = po;
                                newLabel.Size = new Drawing.Size(graphWidth - 2, graphHeight - 2);
                                this.Controls.Add(newLabel);

                            }


                            po.X = po.X + graphWidth;
                        }
                        po.X = stimulusLabelWidth;
                        po.Y = po.Y + graphHeight;
                    }

                    for (int i = 0; i < StimulusLabelList.Count; ++i)
                    {
                        int labelY = graphHeight * i;
                        int labelX = 0;
                        StimulusLabelList[i].Location = new Drawing.Point(labelX, labelY + 2);
                        StimulusLabelList[i].Size = new Drawing.Size(stimulusLabelWidth - 3, graphHeight - 3);
                        // Rows under 50 pixels use the compact stimulus text aligned to the top
                        // left.
                        if (graphHeight < 50)
                        {
                            StimulusLabelList[i].Text = StimulusLabelListSmallFormat[i];
                            StimulusLabelList[i].TextAlign = Drawing.ContentAlignment.TopLeft;
                        }
                        else
                        {
                            StimulusLabelList[i].Text = StimulusLabelListNormalFormat[i];
                            StimulusLabelList[i].TextAlign = Drawing.ContentAlignment.MiddleCenter;
                        }
                        this.Controls.Add(StimulusLabelList[i]);
                    }
                    for (int i = 0; i < levelLabelList.Count; ++i)
                    {
                        // Level buttons sit in one row below the last grid row, one under each
                        // column.
                        int labelY = graphHeight * GraphMatrix.GetNumberOfRows();
                        int labelX = stimulusLabelWidth + i * graphWidth;
                        levelLabelList[i].Location = new Drawing.Point(labelX, labelY + 2);
                        levelLabelList[i].Size = new Drawing.Size(graphWidth - 3, buttonFontSize - 3);
                        levelLabelList[i].TextAlign = Drawing.ContentAlignment.MiddleCenter;
                        this.Controls.Add(levelLabelList[i]);
                    }
                    // Corner button at the left, below the last stimulus button, level with the
                    // level buttons.
                    lastCornerButton.Location = new Drawing.Point(0, graphHeight * StimulusLabelList.Count + 2);
                    lastCornerButton.Size = new Drawing.Size(stimulusLabelWidth - 3, buttonFontSize - 3);
                    lastCornerButton.BackColor = Colors.GreenLight;
                    lastCornerButton.TabStop = false;
                    lastCornerButton.Font = Fonts.Header5;
                    lastCornerButton.Text = strDBHL;
                    lastCornerButton.FlatAppearance.BorderSize = 0;
                    lastCornerButton.FlatStyle = FlatStyle.Flat;
                    this.Controls.Add(lastCornerButton);
                }
                this.ResumeLayout(false);
            }
        }

        /// <summary>
        /// This method draws the MetaMatrix using absolute size of 
        /// the client rectangle.
        /// </summary>
        void DrawMatrixAbsolute()
        {
            // Unlike DrawMatrixPercent, all cells and buttons go into a new AutoScroll panel
            // filling the control, so the larger zoom steps can be scrolled.
            this.Controls.Clear();

            if (GraphMatrix != null)
            {
                this.SuspendLayout();

                int stimulusLabelWidth = 0;
                int buttonFontSize = 0;
                int graphWidth = 0;
                int graphHeight = 0;
                Drawing.Point po = new Drawing.Point(0, 0);

                if (0 < GraphMatrix.GetNumberOfColumns() && 0 < GraphMatrix.GetNumberOfRows())
                {
                    panel1 = new ZenveNo.UI.Panel();
                    panel1.Dock = DockStyle.Fill;
                    panel1.Size = new System.Drawing.Size(this.ClientRectangle.Width, this.ClientRectangle.Height);
                    panel1.AutoScroll = true;
                    panel1.TabStop = false;
                    panel1.Name = "Panel1";
                    panel1.Scroll += new ScrollEventHandler(panel1_Scroll);
                    this.Controls.Add(panel1);

                    Drawing.Size size = TextRenderer.MeasureText(levelLabelList[0].Text, levelLabelList[0].Font);


                    // if space is enough to have 5% of the height for the button, then set buttonFontSize to 5%, else
                    // use size.Height + 10

                    // Fix font size for the button
                    buttonFontSize = 0;

                    // Same margin rule as DrawMatrixPercent.
                    if (this.ClientRectangle.Height * 5 / 100 > size.Height + 9)
                    {
                        buttonFontSize = this.ClientRectangle.Height * 5 / 100;
                    }
                    else
                    {
                        buttonFontSize = size.Height + 10;
                    }

                    stimulusLabelWidth = buttonFontSize + 20;
                    if (stimulusLabelWidth < 50)
                    {
                        stimulusLabelWidth = 50; // nerver less than 50
                    }

                    CalculateGraphWidhHeight(stimulusLabelWidth, buttonFontSize, ref graphWidth, ref graphHeight);

                    po = new Drawing.Point(stimulusLabelWidth, 2);

                    double graphWidth2 = (double)graphWidth;
                    double graphHeight2 = (double)graphHeight;
                    // Scale factor per zoom step: 1.5, 2, 2.5, 3 or 3.5. Example: a fitted 150x75
                    // cell becomes 375x187 at Medium, truncated to whole pixels.
                    switch (displayMode)
                    {
                        case DisplayMode.Small:
                            graphWidth2 *= 1.5;
                            graphHeight2 *= 1.5;
                            break;
                        case DisplayMode.smallPlus:
                            graphWidth2 *= 2.0;
                            graphHeight2 *= 2.0;
                            break;

                        case DisplayMode.Medium:
                            graphWidth2 *= 2.5;
                            graphHeight2 *= 2.5;
                            break;
                        case DisplayMode.MediumPlus:
                            graphWidth2 *= 3.0; ;
                            graphHeight2 *= 3.0;
                            break;
                        case DisplayMode.Large:
                            graphWidth2 *= 3.5;
                            graphHeight2 *= 3.5;
                            break;
                    }
                    graphWidth = (int)graphWidth2;
                    graphHeight = (int)graphHeight2;

                    // Same 17-text-heights rule for showing axes, applied after scaling.
                    bool showCoordinateSystem = false;
                    if (size.Height * 17 < graphHeight)
                    {
                        showCoordinateSystem = true;
                    }


                    for (int ro = 0; ro < GraphMatrix.GetNumberOfRows(); ro++)
                    {
                        for (int co = 0; co < GraphMatrix.GetNumberOfColumns(); co++)
                        {
                            Chart ic = GraphMatrix.GetGraphControl(ro, co);

                            ic.Location = po;
                            ic.Size = new Drawing.Size(graphWidth - 2, graphHeight - 2);
                            ic.ShowCoordinateSystems = showCoordinateSystem;

                            if (drawAsGraph)
                            {
                                panel1.Controls.Add(GraphMatrix.GetGraphControl(ro, co));
                                GraphMatrix.GetGraphControl(ro, co).Refresh();
                                
                                po.X = po.X + graphWidth;
                            }
                            else
                            {
                                ReflexLabel newLabel = labelMatrix.GetLabelControl(ro, co);
                                newLabel.Location = po;
                                newLabel.Size = new Drawing.Size(graphWidth - 2, graphHeight - 2);
                                panel1.Controls.Add(newLabel);

                                po.X = po.X + graphWidth;
                            }
                        }
                        po.X = stimulusLabelWidth;
                        po.Y = po.Y + graphHeight;
                    }

                    for (int i = 0; i < StimulusLabelList.Count; ++i)
                    {
                        int labelY = graphHeight * i;
                        int labelX = 0;
                        StimulusLabelList[i].Location = new Drawing.Point(labelX, labelY + 2);
                        StimulusLabelList[i].Size = new Drawing.Size(stimulusLabelWidth - 3, graphHeight - 3);
                        // Stimulus buttons keep their long text in this layout.
                        StimulusLabelList[i].TextAlign = Drawing.ContentAlignment.MiddleCenter;
                        panel1.Controls.Add(StimulusLabelList[i]);
                    }
                    for (int i = 0; i < levelLabelList.Count; ++i)
                    {
                        int labelY = graphHeight * GraphMatrix.GetNumberOfRows();
                        int labelX = stimulusLabelWidth + i * graphWidth;
                        levelLabelList[i].Location = new Drawing.Point(labelX, labelY + 2);
                        levelLabelList[i].Size = new Drawing.Size(graphWidth - 3, buttonFontSize - 3);
                        levelLabelList[i].TextAlign = Drawing.ContentAlignment.MiddleCenter;
                        panel1.Controls.Add(levelLabelList[i]);
                    }
                    lastCornerButton.Location = new Drawing.Point(0, graphHeight * StimulusLabelList.Count + 2);
                    lastCornerButton.Size = new Drawing.Size(stimulusLabelWidth - 3, buttonFontSize - 3);
                    lastCornerButton.BackColor = Colors.GreenLight;
                    lastCornerButton.TabStop = false;
                    lastCornerButton.LostFocus += LastCornerButtonLocationChanged;
                    lastCornerButton.Text = strDBHL;
                    lastCornerButton.FlatAppearance.BorderSize = 0;
                    lastCornerButton.FlatStyle = FlatStyle.Flat;
                    panel1.Controls.Add(lastCornerButton);
                }

                this.ResumeLayout(false);
            }
        }

        /// <summary>
        /// This method invalides all charts - which will force a refresh repaint.
        /// </summary>
        public void InvalidateAll()
        {
            if (GraphMatrix != null)
            {
                for (int ro = 0; ro < GraphMatrix.GetNumberOfRows(); ro++)
                {
                    for (int co = 0; co < GraphMatrix.GetNumberOfColumns(); co++)
                    {
                        GraphMatrix.GetGraphControl(ro, co).InvalidateAll();
                    }
                }
            }
        }

        /// <summary>
        /// This method calculates graph widh and height.
        /// </summary>
        /// <param name="stimulusLabelWidth"></param>
        /// <param name="levelLabelHight"></param>
        /// <param name="graphWidth"></param>
        /// <param name="graphHeight"></param>
        void CalculateGraphWidhHeight(
            int stimulusLabelWidth,
            int levelLabelHight,
            ref int graphWidth,
            ref int graphHeight)
        {
            // if rows > columns => caluclate according to your height
            if (GraphMatrix.GetNumberOfRows() > GraphMatrix.GetNumberOfColumns())
            {
                // Taller grids start from the height per row and try a width of twice that; if the
                // columns do not fit, width comes from the available width and height is half of
                // it. Example: height 400, level row 30, 6 rows give 61; two columns of 122 fit in
                // 800 minus 50, so cells are 122x61.
                int h = (this.ClientRectangle.Height - levelLabelHight) / GraphMatrix.GetNumberOfRows();
                if (h * 2 * GraphMatrix.GetNumberOfColumns() <= this.ClientRectangle.Width - stimulusLabelWidth)
                {
                    graphWidth = h * 2;
                    graphHeight = (this.ClientRectangle.Height - levelLabelHight) / GraphMatrix.GetNumberOfRows();
                }
                else
                {
                    graphWidth = (this.ClientRectangle.Width - stimulusLabelWidth) / GraphMatrix.GetNumberOfColumns();
                    graphHeight = graphWidth / 2;
                }
            }
            // if columns >= rows => caluclate according to your height
            else
            {
                // Wider or square grids start from the width per column with half of it as height;
                // if the rows then overflow, height comes from the available height and the 2:1
                // ratio is dropped. Example: width 800, stimulus column 50, 5 columns, 3 rows,
                // height 400 give 150x75, since 225 fits in 370.
                int w = (this.ClientRectangle.Width - stimulusLabelWidth) / GraphMatrix.GetNumberOfColumns();
                if (w / 2 * GraphMatrix.GetNumberOfRows() <= this.ClientRectangle.Height - levelLabelHight)
                {
                    graphWidth = (this.ClientRectangle.Width - stimulusLabelWidth) / GraphMatrix.GetNumberOfColumns();
                    graphHeight = graphWidth / 2;
                }
                else
                {
                    graphWidth = (this.ClientRectangle.Width - stimulusLabelWidth) / GraphMatrix.GetNumberOfColumns();
                    graphHeight = (this.ClientRectangle.Height - levelLabelHight) / GraphMatrix.GetNumberOfRows();
                }
            }
        }

        #endregion Methodes

        #region EventHandling

        private void LastCornerButtonLocationChanged(object sender, EventArgs e)
        {
            // Wired to the corner button's LostFocus; reselects the stored cell so its border is
            // drawn again.
            SetDefaultHighlightControl();
        }

        private void ReflexMatrixControl_Resize(object sender, EventArgs e)
        {
            // added this to take care of issue when disposing
            // the control - it can refresh afterwards and destroy surcess.
            if (disposingInProgress)
            {
                return;
            }

            // Every resize lays out the whole grid again, repaints all charts and redraws the
            // selection border.
            this.DrawMatrix();
            if (GraphMatrix != null)
            {
                UpdateCurves();
            }

            ChangeSelectedControl();
        }

        /// <summary>
        /// This method draws the curves again.
        /// </summary>
        public void UpdateCurves()
        {
            if (GraphMatrix == null)
            {
                return;
            }
            // Repaints every chart with the curve data it already holds; nothing is reloaded from
            // the test data.
            for (int ro = 0; ro < GraphMatrix.GetNumberOfRows(); ro++)
            {
                for (int co = 0; co < GraphMatrix.GetNumberOfColumns(); co++)
                {
                    GraphMatrix.GetGraphControl(ro, co).UpdateUi();
                }
            }
        }

        void ControlMouseHover(object sender, EventArgs e)
        {
            string tag;
            // Senders are recognised by comparing with the type of cell (0, 0), so the grid needs
            // at least one cell; charts and labels both carry a "row,col" tag.
            if (sender.GetType() == this.GraphMatrix.GetGraphControl(0, 0).GetType())
            {
                Chart ic = (Chart)sender;
                tag = ic.Tag.ToString();
            }
            else if (sender.GetType() == labelMatrix.GetLabelControl(0, 0).GetType())
            {
                ReflexLabel rl = (ReflexLabel)sender;
                tag = rl.Tag.ToString();
            }
            else
            {
                return;
            }

            // Example: tag "2,3" has its comma at index 1, giving row 2 and column 3.
            int indx = tag.IndexOf(",");
            string rowInfo = tag.Substring(0, indx);
            string colInfo = tag.Substring(indx + 1);
            int colNumber = Convert.ToInt32(colInfo);
            int row = Convert.ToInt32(rowInfo);

            // set tool tip
            string text = levelLabelList[colNumber].Text + " " + Properties.Resources.dB + " ";
            string text2 = StimulusLabelList[row].Text;
            // The tooltip shows the column's level followed by the dB text and the row's stimulus
            // button text.
            toolTip1.SetToolTip((Control)sender, text + text2);
        }

        void LeveltoolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The item text is the new level in dB, as built by GenerateLevelContextMenu.
            int newLevel = Convert.ToInt32(((ToolStripMenuItem)sender).Text);
            // The probe tone comes from the test settings, so the new test-data column is created
            // for the current tone.
            probeToneFrequency = ((StandardReflexSettings)LogicManager.Instance().GetTestSettings(testIDint)).ReflexAdvancedSettings.ProbeToneFrequency;
            // Levels stay sorted ascending and the new level's sorted position becomes the column
            // index. Example: levels 70, 80, 90 plus 85 give index 2, so the column is inserted
            // before the one for 90.
            levelList.Add(newLevel);
            levelList.Sort();
            InitLevelLabelList();
            int index = levelList.IndexOf(newLevel);
            // A level above all others lands at the end and is appended, for example 95 giving
            // index 3 of 3; any other is inserted. Charts, labels, test data and curve matrices
            // change the same way, so cell (r, c) means the same everywhere.
            if (index == this.GraphMatrix.GetNumberOfColumns())
            {
                this.GraphMatrix.AddColumn();
                labelMatrix.AddColumn();
                ((ReflexTestData)TestDataManager.Instance().GetTestData(testIDint)).GetReflexMatrixData(earSide).AddColumn(newLevel, probeToneFrequency);
                reflexMatrix.AddColumn();
                stimulusMatrix.AddColumn();
                if (textCurveMatrix != null)
                {
                    textCurveMatrix.AddColumn();
                }
            }
            else
            {
                this.GraphMatrix.InsertColumn(index);
                labelMatrix.InsertColumn(index);
                ((ReflexTestData)TestDataManager.Instance().GetTestData(testIDint)).GetReflexMatrixData(earSide).InsertColumn(index, newLevel, probeToneFrequency);
                reflexMatrix.InsertColumn(index);
                stimulusMatrix.InsertColumn(index);
                if (textCurveMatrix != null)
                {
                    textCurveMatrix.InsertColumn(index);
                }
            }
            // New cells are configured after the resizes above, because InitGraph writes into the
            // curve matrices at (ro, index).
            for (int ro = 0; ro < this.GraphMatrix.GetNumberOfRows(); ++ro)
            {
                InitGraph(ro, index);
                InitLabel(ro, index);
            }
            // Cells to the right of the new column moved, so every tag is rewritten.
            UpdateGraphRowAndColumnValue();


            this.DrawMatrix();
            // The selection moves to the new column in the same row and takes focus.
            selectedControlColumnNumber = index;
            oldSelectedControl = selectedControl;
            selectedControl = this.GraphMatrix.GetGraphControl(selectedControlRowNumber, selectedControlColumnNumber);
            if (selectedControl != null)
            {
                selectedControl.Focus();
            }

            SetDefaultHighlightControl();
            UpdateCursor();
            UpdateCurves();

            // Marks the test as changed and broadcasts a settings change so other views pick up
            // the new column.
            LogicManager.Instance().IsDirty = true;
            this.UpdateObserver();
        }

        /// <summary>
        /// This method updates the graph number value.
        /// </summary>
        private void UpdateGraphRowAndColumnValue()
        {
            // Rewrites the "row,col" tag of every chart and label after rows or columns were
            // inserted or deleted; without it the handlers would act on old positions.
            for (int ro = 0; ro < this.GraphMatrix.GetNumberOfRows(); ro++)
            {
                for (int co = 0; co < this.GraphMatrix.GetNumberOfColumns(); co++)
                {
                    string tagInfo = ro.ToString() + "," + co.ToString();
                    this.GraphMatrix.GetGraphControl(ro, co).Tag = tagInfo;
                    labelMatrix.GetLabelControl(ro, co).Tag = tagInfo;
                }
            }
        }

        /// <summary>
        /// Validates the level and stimulus and changes stimulus
        /// level form accordingly.
        /// </summary>
        /// <param name="ro"></param>
        /// <param name="co"></param>
        private void ValidateCombination(int ro, int co)
        {
            // In preview view cells are left as they are, so stored backgrounds are not
            // overwritten.
            if (LogicManager.Instance().ViewState == TitanViewState.PreviewView)
            {
                return;
            }
            // Requires lists aligned with the grid: outputList and stimulusEnumList at ro,
            // levelList at co.
            Output otype = outputList[ro];
            Stimulus st = stimulusEnumList[ro];
            int lev = levelList[co];
            bool valid = StimulusDictionary.IsValidCombination(otype, st, lev);
            // Invalid combinations are disabled and dimmed on the chart and disabled on the label;
            // valid ones are enabled and get the transparent GraphColor, which also removes a
            // pass-green background.
            if (!valid)
            {
                this.GraphMatrix.GetGraphControl(ro, co).Enabled = false;
                ((UserControl)this.GraphMatrix.GetGraphControl(ro, co)).BackColor = DimColor;
                labelMatrix.GetLabelControl(ro, co).Enabled = false; ;
            }
            else
            {
                this.GraphMatrix.GetGraphControl(ro, co).Enabled = true;
                ((UserControl)this.GraphMatrix.GetGraphControl(ro, co)).BackColor = GraphColor;
                labelMatrix.GetLabelControl(ro, co).Enabled = true;;
            }
        }

        /// <summary>
        /// This method return the level.
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        int ReturnLevel(int level)
        {
            return level;
        }

        /// <summary>
        /// This method updates the reflex control titel according the selected control.
        /// </summary>
        /// <param name="sender"></param>
        private void UpdateReflexControlTitle(object sender)
        {
            // Only in manual mode or preview view does the main graph title follow the selected
            // cell.
            if (this.manualMode || LogicManager.Instance().ViewState == TitanViewState.PreviewView)
            {
                string tag;
                if (sender.GetType() == this.GraphMatrix.GetGraphControl(0, 0).GetType())
                {
                    Chart ic = (Chart)sender;
                    tag = ic.Tag.ToString();
                }
                else if (sender.GetType() == labelMatrix.GetLabelControl(0, 0).GetType())
                {
                    ReflexLabel rl = (ReflexLabel)sender;
                    tag = rl.Tag.ToString();
                }
                else
                {
                    return;
                }

                int indx = tag.IndexOf(",");
                string rowInfo = tag.Substring(0, indx);
                string colInfo = tag.Substring(indx + 1);
                int colNumber = Convert.ToInt32(colInfo);
                int row = Convert.ToInt32(rowInfo);

                TestData ambientTestData = TestDataManager.Instance().GetTestData(testIDint);
                if (ambientTestData == null)
                {
                    return;
                }
                // For threshold and growth tests, raises UpdateMainGraphTitleEvent with the
                // pressure and probe tone text of the cell's newest data line; a cell without data
                // leaves the title unchanged.
                if (ambientTestData.TestType == TestType.ReflexThreshold || ambientTestData.TestType == TestType.ReflexGrowth)
                {
                    ReflexTestData reflexTestData = (ReflexTestData)ambientTestData;

                    ReflexTestDataLine rtlf = (ReflexTestDataLine)reflexTestData.GetReflexMatrixData(earSide).GetTestData(row, colNumber).GetLastDataLine();
                    if (rtlf == null)
                    {
                        return;
                    }
                    string pressureText = rtlf.Pressure.ToString();
                    string probeToneText = ProbeToneFrequencyDictionary.GetProbeToneFrequencyText(rtlf.ProbeToneFrequency);
                    if (UpdateMainGraphTitleEvent != null)
                    {
                        UpdateMainGraphTitleEvent(pressureText, probeToneText);
                    }
                }

            }
        }


        private void ReflexMatrixControl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Remembered first, so Paint can erase the old border after a move.
            oldSelectedControl = selectedControl;
            // The Apps key opens the main context menu at the selected cell.
            if (e.KeyCode == Keys.Apps)
            {
                ShowContextMenu(selectedControl, false);
            }
            else if (e.KeyCode == Keys.Right)
            {
                // Arrow navigation is blocked while a test runs.
                if (LogicManager.Instance().IsRunnig())
                {
                    return;
                }
                // Right moves one column, wrapping to the first column of the next row and from
                // the last cell back to (0, 0). Example: in a 3x4 grid (0, 3) goes to (1, 0).
                if (selectedControlColumnNumber + 1 < this.GraphMatrix.GetNumberOfColumns())
                {
                    selectedControlColumnNumber++;
                }
                else
                {
                    selectedControlColumnNumber = 0;
                    if (selectedControlRowNumber + 1 < this.GraphMatrix.GetNumberOfRows())
                    {
                        selectedControlRowNumber++;
                    }
                    else
                    {
                        selectedControlRowNumber = 0;
                    }
                }
                // The command target follows the selection on every arrow move.
                this.currentRowIndex = this.selectedControlRowNumber;
                this.currentColumnIndex = this.selectedControlColumnNumber;

                if (this.GraphMatrix != null)
                {
                    selectedControl = this.GraphMatrix.GetGraphControl(selectedControlRowNumber, selectedControlColumnNumber);


                    ChangeSelectedControl();

                    UpdateReflexControlTitle(selectedControl);
                }
            }
            else if (e.KeyCode == Keys.Left)
            {
                if (LogicManager.Instance().IsRunnig())
                {
                    return;
                }
                // Left moves one column back; from the first column it jumps to the last column
                // one row up, and on row 0 it stays on row 0.
                if (0 <= selectedControlColumnNumber - 1)
                {
                    selectedControlColumnNumber--;
                }
                else
                {
                    selectedControlColumnNumber = this.GraphMatrix.GetNumberOfColumns() - 1;
                    if (0 < selectedControlRowNumber - 1)
                    {
                        selectedControlRowNumber--;
                    }
                    else
                    {
                        selectedControlRowNumber = 0;
                    }
                }
                this.currentRowIndex = this.selectedControlRowNumber;
                this.currentColumnIndex = this.selectedControlColumnNumber;
                if (this.GraphMatrix != null)
                {
                    selectedControl = this.GraphMatrix.GetGraphControl(selectedControlRowNumber, selectedControlColumnNumber);


                    ChangeSelectedControl();

                    UpdateReflexControlTitle(selectedControl);
                }
            }
            else if (e.KeyCode == Keys.Up)
            {
                if (LogicManager.Instance().IsRunnig())
                {
                    return;
                }
                try
                {
                    // Up moves one row; from the top row it jumps to the bottom row of the
                    // previous column, staying in column 0 at the left edge.
                    if (0 <= selectedControlRowNumber - 1)
                    {
                        selectedControlRowNumber--;
                    }
                    else
                    {
                        selectedControlRowNumber = this.GraphMatrix.GetNumberOfRows() - 1;
                        if (0 <= selectedControlColumnNumber - 1)
                        {
                            selectedControlColumnNumber--;
                        }
                        else
                        {
                            selectedControlColumnNumber = 0;
                        }
                    }
                    this.currentRowIndex = this.selectedControlRowNumber;
                    this.currentColumnIndex = this.selectedControlColumnNumber;
                    if (this.GraphMatrix != null)
                    {
                        selectedControl = this.GraphMatrix.GetGraphControl(selectedControlRowNumber, selectedControlColumnNumber);


                        ChangeSelectedControl();

                        UpdateReflexControlTitle(selectedControl);
                    }

                }
                catch
                {//rowcount == 0
                }
            }
            else if (e.KeyCode == Keys.Down)
            {
                if (LogicManager.Instance().IsRunnig())
                {
                    return;
                }
                try
                {
                    // Down moves one row; from the bottom row it goes to row 0 of the next column,
                    // and in the last column to row 0 of the same column. Example: in a 3x4 grid
                    // (2, 1) goes to (0, 2).
                    if (selectedControlRowNumber + 1 < this.GraphMatrix.GetNumberOfRows())
                    {
                        selectedControlRowNumber++;
                    }
                    else
                    {
                        selectedControlRowNumber = 0;
                        if (selectedControlColumnNumber + 1 < this.GraphMatrix.GetNumberOfColumns())
                        {
                            selectedControlColumnNumber++;
                        }
                        else
                        {
                            selectedControlRowNumber = 0;
                        }
                    }
                    this.currentRowIndex = this.selectedControlRowNumber;
                    this.currentColumnIndex = this.selectedControlColumnNumber;
                    if (this.GraphMatrix != null)
                    {
                        selectedControl = this.GraphMatrix.GetGraphControl(selectedControlRowNumber, selectedControlColumnNumber);


                        ChangeSelectedControl();

                        UpdateReflexControlTitle(selectedControl);
                    }

                }
                catch
                {//rowcount == 0
                }
            }
            else if (e.Control && e.KeyCode == Keys.Z)
            {
                if (LogicManager.Instance().IsRunnig())
                {
                    return;
                }
                // Ctrl+Z opens the zoom form, or closes it when one is open.
                if (this.zoomForm != null)
                {
                    this.zoomForm.Close();
                }
                else
                {
                    this.ShowZoomForm();
                }
            }
            else if (e.Control && e.KeyCode == Keys.R)
            {
                if (LogicManager.Instance().IsRunnig())
                {
                    return;
                }
                if (this.selectedControl != null)
                {
                    // Ctrl+R opens the row menu at the selected cell with the stimulus submenu
                    // preselected.
                    this.stimulusToolStripMenuItem1.Select();
                    deleteRowContextMenuStrip.Show(this.PointToScreen(new Drawing.Point(selectedControl.Location.X, selectedControl.Location.Y)));
                }
            }
            else if (e.Control && e.KeyCode == Keys.C)
            {
                if (LogicManager.Instance().IsRunnig())
                {
                    return;
                }
                // Ctrl+C first selects the column as a level button click would, which also builds
                // the intensity submenu, then opens the column menu at the selected cell.
                if ((this.selectedControl != null) &&
                    (0 <= currentColumnIndex) && (currentColumnIndex < levelLabelList.Count))
                {
                    Levelbutton1_Click(levelLabelList[currentColumnIndex], null);
                    DeleteColumnContextMenuStrip.Show(this.PointToScreen(new Drawing.Point(selectedControl.Location.X, selectedControl.Location.Y)));
                }
            }
            else if (e.KeyCode == Keys.Space)
            {
                // Space starts a manual test on the selected cell only in manual mode with the
                // speakers cursor and on a cell that is not dimmed; while a row run is active it
                // stops the run instead.
                if ((this.selectedControl != null) &&
                    (this.selectedControl.BackColor != DimColor) &&
                     this.manualMode &&
                    (this.isSpeakersCursor))
                {
                    if (!runManualAllRow)
                    {                        
                        isSpeakersCursor = true;
                        RunManualTest(this.selectedControl, null);
                        isSpeakersCursor = OriginalIsSpeakersCursor;
                    }
                    else
                    {
                        // The run state is cleared before LogicManager is asked to stop, so a
                        // later EndOfSubTest finds no run and does not start another column.
                        manualTestColIndexWhenAllRowRunnig = -1;
                        runManualAllRow = false;
                        LogicManager.Instance().StopManualTest();
                        isSpeakersCursor = OriginalIsSpeakersCursor;
                    }
                }
            }
            // In number view the selected label takes focus, so further keys arrive through the
            // label.
            if (!drawAsGraph &&labelMatrix != null)
            {
                if (labelMatrix.GetLabelControl(selectedControlRowNumber, selectedControlColumnNumber) != null)
                {
                    labelMatrix.GetLabelControl(selectedControlRowNumber, selectedControlColumnNumber).Focus();
                }
            }
        }

        /// <summary>
        /// This method updates the new highlighted control, checks the checkbox and updats the zoomForm.
        /// </summary>
        void ChangeSelectedControl()
        {
            // Row and column highlights are dropped so Paint draws the single-cell border.
            shallHighlightRow = false;
            shallHighlightColumn = false;
            shallRemoveHighlightRow = false;

            // Refresh paints at once, so the border is current before the zoom form is updated.
            this.Refresh();
            UpdateZoomForm();
            if (!drawAsGraph && labelMatrix != null)
            {
                if (labelMatrix.GetLabelControl(selectedControlRowNumber, selectedControlColumnNumber) != null)
                {
                    labelMatrix.GetLabelControl(selectedControlRowNumber, selectedControlColumnNumber).Focus();
                }
            }
        }

        void UpdateZoomForm()
        {
            // Does nothing while no zoom form is open.
            if (this.zoomForm != null)
            {
                string columnLabelText;
                string rowLabelText;
                string dispalyInfo = "";

                double meanValueOfReflexArea = 0;
                // Local probe tone, F226 unless the cell's newest data line says otherwise; it is
                // handed to the form and does not change the field.
                ProbeToneFrequency probeToneFrequency = ProbeToneFrequency.F226;
                if (selectedControl != null)
                {

                    // The cell is read at the stored row and column, and its tag is parsed for the
                    // stimulus and level texts.
                    Chart c = this.GraphMatrix.GetGraphControl(selectedControlRowNumber, selectedControlColumnNumber);
                    if (c == null)
                    {
                        return;
                    }
                    string tag = c.Tag.ToString();

                    int indx = tag.IndexOf(",");
                    string rowInfo = tag.Substring(0, indx);
                    string colInfo = tag.Substring(indx + 1);
                    int colNumber = Convert.ToInt32(colInfo);
                    int rowNumber = Convert.ToInt32(rowInfo);
                    columnLabelText = levelLabelList[colNumber].Text;
                    columnLabelText = columnLabelText + " " + Properties.Resources.dB + " ";
                    rowLabelText = Properties.Resources.str_SmallStimulus + ": " + StimulusLabelList[rowNumber].Text;

                    string pressure = "";
                    string probeToneFreq = "";

                    // Pressure, probe tone and mean come from the cell's newest data line for
                    // threshold and growth tests; otherwise they stay empty or 0.
                    TestData ambientTestData = TestDataManager.Instance().GetTestData(testIDint);
                    if (ambientTestData != null)
                    {
                        if (ambientTestData.TestType == TestType.ReflexThreshold || ambientTestData.TestType == TestType.ReflexGrowth)
                        {
                            ReflexTestData reflexTestData = (ReflexTestData)ambientTestData;

                            ReflexTestDataLine rtlf = (ReflexTestDataLine)reflexTestData.GetReflexMatrixData(earSide).GetTestData(rowNumber, colNumber).GetLastDataLine();
                            if (rtlf != null)
                            {
                                meanValueOfReflexArea = rtlf.MeanOfArea;
                                probeToneFrequency = rtlf.ProbeToneFrequency;
                                pressure = rtlf.Pressure.ToString();
                                probeToneFreq = ProbeToneFrequencyDictionary.GetProbeToneFrequencyText(rtlf.ProbeToneFrequency);
                            }
                        }
                    }

                    string reflexText = "";
                    if (earSide == EarSide.Left)
                    {
                        reflexText = Properties.Resources.Reflex + " " + Properties.Resources.StringLeft + " ";
                    }
                    else
                    {
                        reflexText = Properties.Resources.Reflex + " " + Properties.Resources.StringRight + " ";
                    }

                    string probeToneFreq_Str = Properties.Resources.StringProbeToneFreqSmall + ": " + probeToneFreq + " ";
                    string pressure_str = Properties.Resources.StringPressureShort + ": " + pressure + " " + Properties.Resources.StringDapa + " ";

                    // Caption order: reflex with ear side, probe tone, pressure, stimulus, level.
                    dispalyInfo = reflexText + probeToneFreq_Str + pressure_str + rowLabelText + " " + columnLabelText;
                }
                // Display flags are copied on every update, so scaling changes reach the open
                // form.
                this.zoomForm.DisplaySymmetric = this.displaySymmetric;
                this.zoomForm.DisplayPositive = this.displayPositive;
                this.zoomForm.DisplayAs_0_15 = this.displayAs_0_15;
                this.zoomForm.ProbeToneFrequency = probeToneFrequency;
                this.zoomForm.DisplayGraphData(this.reflexMatrix.GetCurve(this.selectedControlRowNumber, this.selectedControlColumnNumber),
                                               this.stimulusMatrix.GetCurve(this.selectedControlRowNumber, this.selectedControlColumnNumber),
                                               dispalyInfo, earSide, showMeanNumberOnGraph, meanValueOfReflexArea);
            }
        }
        /// <summary>
        /// This method shows that g is the selected curve.
        /// </summary>
        /// <param name="control"></param>
        void HighlightControl(Chart control)
        {
        }

        /// <summary>
        /// This method removes the selection of this control.
        /// </summary>
        /// <param name="control"></param>
        void RemoveHighlightedFromControl(Chart control)
        {
            if (IsDisposed)
            {
                return;
            }

            if (control.IsDisposed)
            {
                return;
            }
        }

        void addRoeToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This method initializes the level button list.
        /// </summary>
        private void InitLevelLabelList()
        {
            // Rebuilds one flat green button per level; Tag holds the column index and the text
            // the level, which Levelbutton1_Click looks up in levelList.
            levelLabelList.Clear();

            for (int y = 0; y < levelList.Count; ++y)
            {

                Button b = new Button();
                b.FlatStyle = FlatStyle.Flat;
                b.FlatAppearance.BorderSize = 0;
                b.BackColor = Colors.GreenLight;
                b.AutoSize = true;
                b.Location = new Drawing.Point(0, 0);
                b.Name = "Label";
                b.Size = new System.Drawing.Size(29, 13);
                b.Text = levelList[y].ToString();
                b.TabStop = false;
                b.Tag = y.ToString();
                // Entering a button hands focus back to the selected chart; mouse-down selects the
                // column first, so the column menu acts on it.
                b.Enter += new EventHandler(RemoveFocus);
                b.Click += new EventHandler(Levelbutton1_Click);
                b.MouseDown += new MouseEventHandler(levelButtonClick);
                b.ContextMenuStrip = DeleteColumnContextMenuStrip;
                levelLabelList.Add(b);
            }
        }

        /// <summary>
        /// This method initializes the stimulus button list.
        /// </summary>
        private void InitStimulusLabelList()
        {
            // Rebuilds the row buttons and both text lists together, so they stay index-aligned
            // with stimulusEnumList.
            StimulusLabelList.Clear();
            StimulusLabelListSmallFormat.Clear();
            StimulusLabelListNormalFormat.Clear();
            for (int y = 0; y < stimulusEnumList.Count; ++y)
            {
                Button b = new Button();
                b.FlatStyle = FlatStyle.Flat;
                b.FlatAppearance.BorderSize = 0;
                b.BackColor = Colors.LightBlue;
                b.AutoSize = false;
                b.Location = new Drawing.Point(0, 0);
                b.Name = "numberLabel1";
                b.Size = new System.Drawing.Size(29, 13);
                // Rows beyond the end of outputList get a button without text.
                if (y < outputList.Count)
                {
                    string smallFormatText;
                    // Ipsi rows are light blue with toolTip1, contra rows light yellow with
                    // ContraToolTip. The long text is the stimulus name plus the localized ipsi or
                    // contra word; the compact text is the name plus the short output text with
                    // spaces removed.
                    if (outputList[y] == Output.Ipsi)
                    {
                        smallFormatText = StimulusDictionary.GetStimulusText(stimulusEnumList[y])
                            + OutputDictionary.GetOutputTextAsSmallFormat(Output.Ipsi);
                        b.Text = StimulusDictionary.GetStimulusText(stimulusEnumList[y]) + " " + strIpsi;
                        StimulusLabelListNormalFormat.Add(StimulusDictionary.GetStimulusText(stimulusEnumList[y]) + " " + strIpsi);
                        StimulusLabelListSmallFormat.Add(RemoveAllEmptySpace(smallFormatText));
                        toolTip1.SetToolTip(b, b.Text);
                    }
                    else
                    {
                        smallFormatText = StimulusDictionary.GetStimulusText(stimulusEnumList[y])
                            + OutputDictionary.GetOutputTextAsSmallFormat(Output.Contra);
                        if (0 <= smallFormatText.IndexOf(' '))
                        {
                            smallFormatText.Remove(smallFormatText.IndexOf(' '));
                        }
                        b.Text = StimulusDictionary.GetStimulusText(stimulusEnumList[y]) + " " + strContra;
                        StimulusLabelListNormalFormat.Add(StimulusDictionary.GetStimulusText(stimulusEnumList[y]) + " " + strContra);
                        StimulusLabelListSmallFormat.Add(RemoveAllEmptySpace(smallFormatText));
                        b.BackColor = Colors.LightYellow;
                        ContraToolTip.SetToolTip(b, b.Text);
                    }
                }

                // Tag is the row index used by Stimulusbutton1_Click; a right click opens the row
                // menu.
                b.Tag = y.ToString();
                b.TextAlign = Drawing.ContentAlignment.TopRight;
                b.TabStop = false;
                b.Enter += new EventHandler(RemoveFocus);
                b.Click += new EventHandler(Stimulusbutton1_Click);
                b.MouseDown += new MouseEventHandler(stimulusButtonClick);
                b.ContextMenuStrip = deleteRowContextMenuStrip;
                StimulusLabelList.Add(b);
            }
        }

        private string RemoveAllEmptySpace(string str)
        {
            // Removes only the space character, not other whitespace. Example: "A B C" becomes
            // "ABC".
            StringBuilder s = new StringBuilder();
            for (int i = 0; i < str.Length; ++i)
            {
                if (str[i] != ' ')
                {
                    s.Append(str[i]);
                }
            }
            return s.ToString();
        }


        private void RemoveFocus(object sender, EventArgs e)
        {
            // Keeps keyboard focus on the selected chart whenever a button would take it.
            if (selectedControl != null)
            {
                selectedControl.Focus();
            }
        }

        void CheckBoxOnClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This method updates the check box status.
        /// </summary>
        /// <param name="r"></param>
        void UpdateCheckedState(int r, ref int first, ref int last)
        {
        }

        /// <summary>
        /// Generate context menu according to column number
        /// </summary>
        /// <param name="colNumber"></param>
        private void GenerateLevelContextMenu(int colNumber)
        {
            // Lists the levels that can be added next to column colNumber: up to 5 dB below and
            // above its level, strictly between the neighbouring columns and within 60..120 dB.
            List<int> newLevelList = new List<int>(5);
            if ((0 <= colNumber) && (colNumber < levelList.Count))
            {
                int nextLevel;
                int maxLevel = levelList[colNumber];
                // A missing neighbour is taken to be 5 dB away before clamping to 120 above and 60
                // below.
                if (colNumber + 1 < levelList.Count)
                {
                    nextLevel = levelList[colNumber + 1];
                }
                else
                {
                    nextLevel = maxLevel + 5;
                }
                if (nextLevel > 120)
                {
                    nextLevel = 120;
                }
                int prevLevel;
                if (colNumber - 1 >= 0)
                {
                    prevLevel = levelList[colNumber - 1];
                }
                else
                {
                    prevLevel = maxLevel - 5;
                }
                if (prevLevel < 60)
                {
                    prevLevel = 60;
                }
                // Lower bound: 5 below the level if the previous column is further away, otherwise
                // one above the previous column. Example: levels 70, 80, 90 and column 1 give
                // 75..79.
                int minLevel = 60;
                if (maxLevel - prevLevel > 5)
                {
                    minLevel = maxLevel - 5;
                }
                else
                {
                    if (prevLevel + 1 < maxLevel)
                    {
                        minLevel = prevLevel + 1;
                    }
                    else
                    {
                        minLevel = maxLevel;
                    }
                }
                for (int i = minLevel; i < maxLevel; ++i)
                {
                    newLevelList.Add(i);
                }
                // Upper bound: 5 above for the last column, capped at 120; otherwise up to 5 above
                // but below the next column. For column 1 above this gives 81..85.
                int maxLevelUse = 120;
                if (colNumber == levelList.Count - 1)
                {
                    maxLevelUse = levelList[levelList.Count - 1] + 5;
                    if (maxLevelUse > 120)
                    {
                        maxLevelUse = 120;
                    }
                }
                else
                {
                    if (nextLevel - maxLevel > 5)
                    {
                        maxLevelUse = maxLevel + 5;
                    }
                    else
                    {
                        if (maxLevel + 1 < nextLevel)
                        {
                            maxLevelUse = nextLevel - 1;
                        }
                        else
                        {
                            maxLevelUse = maxLevel;
                        }
                    }
                }
                for (int i = maxLevel + 1; i <= maxLevelUse; ++i)
                {
                    newLevelList.Add(i);
                }

                intensitiesToolStripMenuItem1.DropDownItems.Clear();
                for (int y = 0; y < newLevelList.Count; ++y)
                {
                    ToolStripMenuItem newToolStripMenuItem = new ToolStripMenuItem();
                    newToolStripMenuItem.Name = newLevelList[y].ToString();
                    newToolStripMenuItem.Size = new Drawing.Size(120, 22);
                    newToolStripMenuItem.Text = newLevelList[y].ToString();
                    // Levels above 100 dB get the highlight colour.
                    if (100 < newLevelList[y])
                    {
                        newToolStripMenuItem.BackColor = highlightMenuItemColor;
                    }
                    newToolStripMenuItem.Click += new EventHandler(LeveltoolStripMenuItem_Click);
                    int level = newLevelList[y];
                    // Multiples of 5 are bold and inserted at the top, so for column 1 the menu
                    // reads 85, 75, 76, 77, 78, 79, 81, 82, 83, 84.
                    if ((level % 5) == 0)
                    {
                        newToolStripMenuItem.Font = new Drawing.Font(newToolStripMenuItem.Font.FontFamily,
                                                                     newToolStripMenuItem.Font.Size,
                                                                     Drawing.FontStyle.Bold);
                        intensitiesToolStripMenuItem1.DropDownItems.Insert(0, newToolStripMenuItem);
                    }
                    else
                    {
                        intensitiesToolStripMenuItem1.DropDownItems.Add(newToolStripMenuItem);
                    }
                }
                // The first item is preselected for keyboard use.
                if (0 < intensitiesToolStripMenuItem1.DropDownItems.Count)
                {
                    intensitiesToolStripMenuItem1.Select();
                    intensitiesToolStripMenuItem1.DropDownItems[0].Select();
                }
            }
        }

        /// <summary>
        /// Generete context menu according to the stimulus
        /// </summary>
        /// <param name="roNumber"></param>
        private void GenerateStimulusContextMenu(int roNumber)
        {
        }

        /// <summary>
        /// This method show the context menu after right button click or if left
        /// button is clicked when test is running.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ReflexMatrixControl_MouseClick(object sender, MouseEventArgs e)
        {

                    
            // run or stop manual test 
            if (e == null)
            {
                // Null event args are handled like a left click.
                RunManualTest(sender, e);
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A right click opens the main context menu at the mouse pointer.
                ShowContextMenu(sender, true);
            }
            else
            {
                RunManualTest(sender, e);
            }
        }

        /// <summary>
        /// This method starts manual test
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void RunManualTest(object sender, MouseEventArgs e)
        {
            if (this.GraphMatrix == null)
            {
                return;
            }
            // A click starts a manual test only in manual mode with the speakers cursor; otherwise
            // it only updates the main graph title.
            if (this.isSpeakersCursor && this.manualMode)
            {
                // No test starts in preview view or while listening is synced.
                if (LogicManager.Instance().ViewState == TitanViewState.PreviewView || LogicManager.Instance().TestState == TitanTestState.SyncListening)
                {
                    return;
                }

                // A running manual volume test must be stopped first; the user is told and nothing
                // starts.
                if (LogicManager.Instance().IsManualVolumeMeasurementTestRunning())
                {
                    ImpConstants.IMPMessageBox(this, Properties.Resources.StringStopManualTympanometry, 
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }


                string tag;
                if (sender.GetType() == this.GraphMatrix.GetGraphControl(0, 0).GetType())
                {
                    Chart ic = (Chart)sender;                    
                    tag = ic.Tag.ToString();
                }
                else if (sender.GetType() == labelMatrix.GetLabelControl(0, 0).GetType())
                {
                    ReflexLabel rl = (ReflexLabel)sender;                    
                    tag = rl.Tag.ToString();
                }
                else
                {
                    return;
                }

                // The sender's "row,col" tag identifies the cell, whose curves are cleared before
                // the new test.
                int indx = tag.IndexOf(",");
                string rowInfo = tag.Substring(0, indx);
                string colInfo = tag.Substring(indx + 1);
                int colNumber = Convert.ToInt32(colInfo);
                int row = Convert.ToInt32(rowInfo);

                // clear the selected index
                ClearOneCurve(row, colNumber);

                {
                    // Manual test 
                    probeToneFrequency = ((StandardReflexSettings)LogicManager.Instance().GetTestSettings(testIDint)).ReflexAdvancedSettings.ProbeToneFrequency;
                    // The probe tone was just reloaded from the test settings, so the cell is
                    // rescaled for the tone the manual test will use.
                    ChangeGraphDisplayMode(this.GraphMatrix.GetGraphControl(row, colNumber),
                                           (LineCurve)reflexMatrix.GetCurve(row, colNumber),
                                           (LineCurve)stimulusMatrix.GetCurve(row, colNumber));

                    // Describes the test for LogicManager: the row gives stimulus and output, the
                    // column the start level, plus this control's ear.
                    ManualReflexTestInfo mrti = new ManualReflexTestInfo();
                    mrti.TaskDescriptions = "RunManual";
                    mrti.Row = row;
                    mrti.Col = colNumber;
                    mrti.Stim = this.stimulusEnumList[row];
                    mrti.StartLevel = this.levelList[colNumber];
                    mrti.ManualEarSide = this.earSide;
                    mrti.ManualOutput = this.outputList[row];
                    // Listeners hear about the start before LogicManager receives the test info.
                    if (this.startManualTestEvent != null)
                    {
                        this.startManualTestEvent();
                    }
                    // The selected cell's background is reset to GraphColor, dropping any pass
                    // green from an earlier result.
                    this.selectedControl.BackColor = GraphColor;
                    LogicManager.Instance().SetManualTestInfo(this.testIDint, mrti);
                }
            }
            else
            {
                // Outside a manual test, a click in manual mode or preview view shows the cell's
                // pressure and probe tone in the main graph title, as UpdateReflexControlTitle
                // does.
                if (this.manualMode || LogicManager.Instance().ViewState == TitanViewState.PreviewView)
                {
                    string tag;
                    if (sender.GetType() == this.GraphMatrix.GetGraphControl(0, 0).GetType())
                    {
                        Chart ic = (Chart)sender;
                        tag = ic.Tag.ToString();
                    }
                    else if (sender.GetType() == labelMatrix.GetLabelControl(0, 0).GetType())
                    {
                        ReflexLabel rl = (ReflexLabel)sender;
                        tag = rl.Tag.ToString();
                    }
                    else
                    {
                        return;
                    }

                    int indx = tag.IndexOf(",");
                    string rowInfo = tag.Substring(0, indx);
                    string colInfo = tag.Substring(indx + 1);
                    int colNumber = Convert.ToInt32(colInfo);
                    int row = Convert.ToInt32(rowInfo);

                    TestData ambientTestData = TestDataManager.Instance().GetTestData(testIDint);
                    if (ambientTestData == null)
                    {
                        return;
                    }
                    if (ambientTestData.TestType == TestType.ReflexThreshold || ambientTestData.TestType == TestType.ReflexGrowth)
                    {
                        ReflexTestData reflexTestData = (ReflexTestData)ambientTestData;

                        ReflexTestDataLine rtlf = (ReflexTestDataLine)reflexTestData.GetReflexMatrixData(earSide).GetTestData(row, colNumber).GetLastDataLine();
                        if (rtlf == null)
                        {
                            return;
                        }
                        string pressureText = rtlf.Pressure.ToString();
                        string probeToneText = ProbeToneFrequencyDictionary.GetProbeToneFrequencyText(rtlf.ProbeToneFrequency);

                        if (UpdateMainGraphTitleEvent != null)
                        {
                            UpdateMainGraphTitleEvent(pressureText, probeToneText);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// This method shows the context menu at g's location.
        /// </summary>
        /// <param name="sender"></param>
        void ShowContextMenu(object sender, bool UseMousePosition)
        {
            // Mouse clicks open the menu at the pointer; the Apps key opens it at the control's
            // Location converted through this control's screen origin.
            if (UseMousePosition)
            {
                this.contextMenuStrip1.Show(MousePosition.X, MousePosition.Y);
            }
            else
            {
                Control control = (Control)sender;
                this.contextMenuStrip1.Show(this.PointToScreen(new Drawing.Point(control.Location.X, control.Location.Y)));
            }
        }

        /// <summary>
        /// This method is the event handler of the control.
        /// When it is clicked this control is highlighted, the checkbox is shown.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ReflexMatrixControl_Click_1(object sender, EventArgs e)
        {
            // Also wired to this control's own DoubleClick; the control is neither a chart nor a
            // label, so that case returns here.
            string tag;
            if (sender.GetType() == this.GraphMatrix.GetGraphControl(0, 0).GetType())
            {
                Chart ic = (Chart)sender;
                tag = ic.Tag.ToString();
            }
            else if (sender.GetType() == labelMatrix.GetLabelControl(0, 0).GetType())
            {
                ReflexLabel rl = (ReflexLabel)sender;
                tag = rl.Tag.ToString();
            }
            else
            {
                return;
            }
            int indx = tag.IndexOf(",");
            string rowInfo = tag.Substring(0, indx);
            string colInfo = tag.Substring(indx + 1);
            selectedControlColumnNumber = Convert.ToInt32(colInfo);
            selectedControlRowNumber = Convert.ToInt32(rowInfo);
            this.currentRowIndex = this.selectedControlRowNumber;
            this.currentColumnIndex = this.selectedControlColumnNumber;

            // Any row or column highlight is dropped before the single cell is selected.
            this.RemoveAllHighlightedCells();
            oldSelectedControl = selectedControl;
            selectedControl = this.GraphMatrix.GetGraphControl(selectedControlRowNumber, selectedControlColumnNumber);
            ChangeSelectedControl();

            if (!drawAsGraph && labelMatrix != null)
            {
                if (labelMatrix.GetLabelControl(selectedControlRowNumber, selectedControlColumnNumber) != null)
                {
                    labelMatrix.GetLabelControl(selectedControlRowNumber, selectedControlColumnNumber).Focus();
                }
            }
        }

        /// <summary>
        /// This method opens the zoomForm.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ZoomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HighlightControl(selectedControl);
            // Opens the zoom form if none is open.
            ShowZoomForm();
            HighlightControl(selectedControl);
        }


        /// <summary>
        /// This method shows the zoomForm, initializes and fills it with data and adds an EventHandler.
        /// </summary>
        void ShowZoomForm()
        {
            // At most one zoom form exists; a request while one is open does nothing. Its close
            // event clears the reference through CloseZoomFormFun.
            if (zoomForm == null)
            {
                zoomForm = new ReflexZoomForm();
                zoomForm.TestID = testIDint;
                zoomForm.closeZoomFormEvent += CloseZoomFormFun;
                zoomForm.StartPosition = FormStartPosition.CenterScreen;
                zoomForm.EarSide = earSide;
                zoomForm.DisplaySymmetric = this.displaySymmetric;
                // Filled before Show, so the form appears with the selected cell's data.
                UpdateZoomForm();
                zoomForm.Show();
            }
        }

        /// <summary>
        /// First removes an EventHandler and then closes the zoomForm.
        /// </summary>
        public void CloseZoomForm()
        {
            // Detaches the handler before closing, then drops the reference itself.
            if (zoomForm != null)
            {
                zoomForm.closeZoomFormEvent -= CloseZoomFormFun;
                zoomForm.Close();
                zoomForm = null;
            }
        }

        /// <summary>
        /// This method removes the event handler, closes and deletes the zoom form.
        /// </summary>
        public void CloseZoomFormFun()
        {
            // Handler for the form's own close event: detaches and forgets the form without
            // closing it again.
            if (zoomForm != null)
            {
                zoomForm.closeZoomFormEvent -= CloseZoomFormFun;
            }
            zoomForm = null;
        }

        /// <summary>
        /// This method updates the Curve of currentColumnIndex with nullvalues so that there is no data in that column anymore.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void removeColumnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The confirmation question names the column's level.
            string question = string.Format(Properties.Resources.DeleteColumnQuestion, 
                levelLabelList[currentColumnIndex].Text + Properties.Resources.dB);

            DialogResult result;
            result = ImpConstants.IMPMessageBox(
                this,
                question, 
                MessageBoxButtons.YesNo, 
                MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                // Deletes only for a valid index while at least two columns exist.
                if ((0 <= currentColumnIndex) && (currentColumnIndex < levelList.Count) && (1 < this.GraphMatrix.GetNumberOfColumns()))
                {
                    levelList.RemoveAt(currentColumnIndex);
                    levelList.Sort();
                    InitLevelLabelList();
                    // The column is removed from charts, labels, curve matrices and test data at
                    // the same index, keeping them aligned.
                    this.GraphMatrix.DeleteColumn(currentColumnIndex);
                    labelMatrix.DeleteColumn(currentColumnIndex);
                    reflexMatrix.DeleteColumn(currentColumnIndex);
                    stimulusMatrix.DeleteColumn(currentColumnIndex);
                    if (textCurveMatrix != null)
                    {
                        textCurveMatrix.DeleteColumn(currentColumnIndex);
                    }
                    ((ReflexTestData)TestDataManager.Instance().GetTestData(testIDint)).GetReflexMatrixData(earSide).DeleteColumn(currentColumnIndex);

                    UpdateGraphRowAndColumnValue();
                    this.DrawMatrix();
                    // The command target moves one column left, or stays at 0, and the chart there
                    // becomes selected.
                    if (0 <= currentColumnIndex - 1)
                    {
                        currentColumnIndex--;
                    }
                    else
                    {
                        currentColumnIndex = 0;
                    }

                    selectedControl = this.GraphMatrix.GetGraphControl(currentRowIndex, currentColumnIndex);
                    ChangeSelectedControl();

                    UpdateCurves();

                    // A SettingsChanged task tells LogicManager the grid changed, then observers
                    // are notified.
                    ManualReflexTestInfo mrti = new ManualReflexTestInfo();
                    mrti.TaskDescriptions = "SettingsChanged";
                    LogicManager.Instance().SetManualTestInfo(testIDint, mrti);
                    UpdateObserver();
                    


                }
                // The test is marked changed after any confirmed request, even when no column was
                // removed.
                LogicManager.Instance().IsDirty = true;
            }
        }

        /// <summary>
        /// This method removes the highlightning from all other columns, highlights column levelIndex.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Levelbutton1_Click(object sender, EventArgs e)
        {
            string columnIndex1 = ((Button)sender).Text.ToString();
            // The button text is a level; its index in levelList is the column, and an unknown
            // level falls back to column 0.
            if (columnIndex1 != "")
            {
                currentColumnIndex = levelList.IndexOf(Convert.ToInt32(columnIndex1));

                if (currentColumnIndex == -1)
                {
                    currentColumnIndex = 0;
                }

                // Highlights the whole column and fills the intensity submenu for it.
                HighlightColumn(currentColumnIndex);
                GenerateLevelContextMenu(currentColumnIndex);
            }
        }

        /// <summary>
        /// This method highlights the column with the given column index.
        /// When the control is redrawn (Paint()) the highlightning will appear.
        /// </summary>
        /// <param name="index"></param>
        private void HighlightColumn(int index)
        {
            // Paint draws the column at currentColumnIndex, first erasing all borders because
            // shallRemoveHighlightColumn is set.
            shallHighlightColumn = true;
            shallHighlightRow = false;
            shallRemoveHighlightColumn = true;
            this.Refresh();
        }

        /// <summary>
        /// This method removes the highlightning from all columns.
        /// </summary>
        private void RemoveHighlightColumn()
        {
            shallHighlightColumn = false;
        }

        /// <summary>
        /// This method highlights the row with the given row index.
        /// When the control is redrawn (Paint()) the highlightning will appear.
        /// </summary>
        /// <param name="index"></param>
        private void HighlightRow(int index)
        {
            // Paint draws the row at currentRowIndex, first erasing all borders because
            // shallRemoveHighlightRow is set.
            shallHighlightRow = true;
            shallHighlightColumn = false;
            shallRemoveHighlightRow = true;
            this.Refresh();
        }

        /// <summary>
        /// This method removes the highlightning from all rows.
        /// </summary>
        private void RemoveHighlightRow()
        {
            shallHighlightRow = false;
            this.Refresh();
        }

        private void RemoveAllHighlightedCells()
        {
            // Clears both highlights and repaints, so the single-cell border returns.
            shallHighlightRow = false;
            shallHighlightColumn = false;
            
            this.Refresh();
        }

        /// <summary>
        /// This method removes the highlightning from all other roes, highlights row saved in the button sender.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Stimulusbutton1_Click(object sender, EventArgs e)
        {

            // The button's Tag is its row index; only the command target row changes, not the
            // selected cell.
            currentRowIndex = Convert.ToInt32(((Button)sender).Tag.ToString());
            if (currentRowIndex == -1)
            {
                currentRowIndex = 0;
            }
            HighlightRow(currentRowIndex);
        }

        /// <summary>
        /// This method creates a new row for ipsilateral stimulus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addIpsiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The item text is the stimulus name, mapped back to a Stimulus; the row is added as
            // ipsi below currentRowIndex.
            string stimulusText = ((ToolStripMenuItem)sender).Text.ToString();
            Stimulus newStimulus = StimulusDictionary.GetStimulusEnum(stimulusText);

            this.AddStimulus(newStimulus, Output.Ipsi);
            // The new row's cells get the current cursor.
            UpdateCursor();
        }

        /// <summary>
        /// This method creates a new row for contralateral stimulus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addContraToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string stimulusText = ((ToolStripMenuItem)sender).Text.ToString();
            Stimulus newStimulus = StimulusDictionary.GetStimulusEnum(stimulusText);

            this.AddStimulus(newStimulus, Output.Contra);
            UpdateCursor();
        }

        /// <summary>
        /// This method insert a row below the current row and adds new Controls and Curves
        /// for the row below the current row. In addition the stimulus label list is initialized and
        /// the matrix is redrawn.
        /// </summary>
        /// <param name="stimulus"></param>
        private void AddStimulus(Stimulus stimulus, Output output)
        {
            // The probe tone from the settings is used for the new test-data row.
            probeToneFrequency = ((StandardReflexSettings)LogicManager.Instance().GetTestSettings(testIDint)).ReflexAdvancedSettings.ProbeToneFrequency;
            // Below the last row the row is appended, otherwise inserted at currentRowIndex + 1;
            // lists, charts, labels, test data and curve matrices change together.
            if (currentRowIndex + 1 == this.GraphMatrix.GetNumberOfRows())
            {
                stimulusEnumList.Add(stimulus);
                outputList.Add(output);
                this.GraphMatrix.AddRow();
                labelMatrix.AddRow();
                ((ReflexTestData)TestDataManager.Instance().GetTestData(testIDint)).GetReflexMatrixData(earSide).AddRow(stimulus, output, probeToneFrequency);
                reflexMatrix.AddRow();
                stimulusMatrix.AddRow();
                if (textCurveMatrix != null)
                {
                    textCurveMatrix.AddRow();
                }
            }
            else
            {
                stimulusEnumList.Insert(currentRowIndex + 1, stimulus);
                outputList.Insert(currentRowIndex + 1, output);
                this.GraphMatrix.InsertRow(currentRowIndex + 1);
                labelMatrix.InsertRow(currentRowIndex + 1);
                ((ReflexTestData)TestDataManager.Instance().GetTestData(testIDint)).GetReflexMatrixData(earSide).InsertRow(currentRowIndex + 1, stimulus, output, probeToneFrequency);
                reflexMatrix.InsertRow(currentRowIndex + 1);
                stimulusMatrix.InsertRow(currentRowIndex + 1);
                if (textCurveMatrix != null)
                {
                    textCurveMatrix.InsertRow(currentRowIndex + 1);
                }
            }

            // Row buttons are rebuilt from the updated lists before the new row's cells are
            // configured.
            InitStimulusLabelList();
            for (int co = 0; co < this.GraphMatrix.GetNumberOfColumns(); co++)
            {
                InitGraph(currentRowIndex + 1, co);
                InitLabel(currentRowIndex + 1, co);
            }
            UpdateGraphRowAndColumnValue();

            this.DrawMatrix();
            oldSelectedControl = selectedControl;
            // The selection stays on the row the user was on.
            selectedControl = this.GraphMatrix.GetGraphControl(currentRowIndex, currentColumnIndex);
            ChangeSelectedControl();

            UpdateCurves();

            LogicManager.Instance().IsDirty = true;
            this.UpdateObserver();
        }

        /// <summary>
        /// This method removes the selected row by deleting all Controls and Curves
        /// in the current row. At the end of this function the method DrawMatrix() is called to redraw the matrix.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void removeSelectedRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The confirmation question names the row's stimulus text.
            string question = string.Format(Properties.Resources.DeleteRowQuestion, StimulusLabelList[currentRowIndex].Text);

            DialogResult result;
            result = ImpConstants.IMPMessageBox(
                this,
                question, 
                MessageBoxButtons.YesNo, 
                MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                
                // Deletes only for a valid index while at least two rows exist.
                if ((0 <= currentRowIndex) && (currentRowIndex < stimulusEnumList.Count) && (1 < this.GraphMatrix.GetNumberOfRows()))
                {
                    // Row lists change first so the rebuilt buttons match; then every matrix, the
                    // test data and, if set, dataMatrix lose the same row.
                    stimulusEnumList.RemoveAt(currentRowIndex);
                    outputList.RemoveAt(currentRowIndex);
                    InitStimulusLabelList();
                    this.GraphMatrix.DeleteRow(currentRowIndex);
                    labelMatrix.DeleteRow(currentRowIndex);
                    reflexMatrix.DeleteRow(currentRowIndex);
                    stimulusMatrix.DeleteRow(currentRowIndex);
                    if (textCurveMatrix != null)
                    {
                        textCurveMatrix.DeleteRow(currentRowIndex);
                    }
                    ((ReflexTestData)TestDataManager.Instance().GetTestData(testIDint)).GetReflexMatrixData(earSide).DeleteRow(currentRowIndex);
                    if (dataMatrix != null)
                    {
                        dataMatrix.DeleteRow(currentRowIndex);
                    }
                    UpdateGraphRowAndColumnValue();

                    this.DrawMatrix();
                    if (0 <= currentRowIndex - 1)
                    {
                        currentRowIndex--;
                    }
                    else
                    {
                        currentRowIndex = 0;
                    }

                    selectedControl = this.GraphMatrix.GetGraphControl(currentRowIndex, currentColumnIndex);
                    ChangeSelectedControl();

                    UpdateCurves();

                    // Same SettingsChanged notice as for a deleted column.
                    ManualReflexTestInfo mrti = new ManualReflexTestInfo();
                    mrti.TaskDescriptions = "SettingsChanged";
                    LogicManager.Instance().SetManualTestInfo(testIDint, mrti);
                    UpdateObserver();

                }
                LogicManager.Instance().IsDirty = true;
            }
        }

        /// <summary>
        /// Informs all observers that new data shall be displayed
        /// in the reflex control, especially hack to update main graph.
        /// </summary>
        private void UpdateObserver()
        {

            // allowDrawning is false only for the duration of the broadcast, so listeners reading
            // AllowDrawning then see false.
            this.allowDrawning = false;
            TestObserver.Instance().SettingsChanged(testIDint, -3);
            this.allowDrawning = true;
        }

        private void levelButtonClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ((Control)sender).Focus();
            // Mouse-down focuses the button and selects its column, so a right click's menu acts
            // on that column.
            Levelbutton1_Click(sender, e);
        }

        private void stimulusButtonClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ((Control)sender).Focus();
            Stimulusbutton1_Click(sender, e);
        }

        private void deleteColumnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.removeColumnToolStripMenuItem_Click(sender, e);
        }

        private void deleteRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.removeSelectedRowToolStripMenuItem_Click(sender, e);
        }

        private void stimulusToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
        }
        private void ReflexMatrixControl_KeyUp(object sender, KeyEventArgs e)
        {
            Keys key = e.KeyCode;
        }

        /// <summary>
        /// This methods removes the highlight and focus from all controls, change the selected control
        /// causing it to recive a highlight in the upper left corner.
        /// </summary>
        public void SetDefaultHighlightControl()
        {
            if (this.GraphMatrix != null)
            {
                // Reselects the chart at the stored row and column, repaints its border and gives
                // it focus; a new control starts at (0, 0).
                selectedControl = this.GraphMatrix.GetGraphControl(selectedControlRowNumber, selectedControlColumnNumber);
                ChangeSelectedControl();
                if (selectedControl != null)
                {
                    selectedControl.Focus();
                }
            }
        }

        private void ChangeControlToManualMode(bool value)
        {
            // The row and column context menus work only in manual mode.
            if (IsDisposed)
            {
                return;
            }
            DeleteColumnContextMenuStrip.Enabled = value;
            deleteRowContextMenuStrip.Enabled = value;
            // Outside manual mode the label buttons stop reacting to clicks.
            if (!value)
            {
                foreach (Button b in levelLabelList)
                {
                    b.Click -= new EventHandler(Levelbutton1_Click);
                    b.MouseDown -= new MouseEventHandler(levelButtonClick);
                }
                foreach (Button b in StimulusLabelList)
                {
                    b.Click -= new EventHandler(Stimulusbutton1_Click);
                    b.MouseDown -= new MouseEventHandler(stimulusButtonClick);
                }

            }
            else
            {
                foreach (Button b in levelLabelList)
                {
                    b.Click += new EventHandler(Levelbutton1_Click);
                    b.MouseDown += new MouseEventHandler(levelButtonClick);
                }
                foreach (Button b in StimulusLabelList)
                {
                    b.Click += new EventHandler(Stimulusbutton1_Click);
                    b.MouseDown += new MouseEventHandler(stimulusButtonClick);
                }
            }
        }

        /// <summary>
        /// This method paints the border of a control when it is selected.
        /// It uses the orange pen for selected control, the white pen is used
        /// to erase the orange border.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReflexMatrixControl_Paint(object sender, PaintEventArgs e)
        {
            if (this.GraphMatrix == null)
            {
                return;
            }

            // A pending erase paints white over every cell border first and clears its flags, so
            // it runs once per highlight change.
            if (shallRemoveHighlightColumn || shallRemoveHighlightRow)
            {
                for (int ro = 0; ro < this.GraphMatrix.GetNumberOfRows(); ro++)
                {
                    for (int co = 0; co < this.GraphMatrix.GetNumberOfColumns(); co++)
                    {
                        Chart c = this.GraphMatrix.GetGraphControl(ro, co);
                        if (c != null)
                        {
                            e.Graphics.DrawRectangle(whitePen,
                                                        c.Location.X,
                                                        c.Location.Y,
                                                        c.Size.Width,
                                                        c.Size.Height);
                        }
                    }
                }
                shallRemoveHighlightColumn = false;
                shallRemoveHighlightRow = false;
            }
            // Orange borders around each cell of the highlighted row; the column case below does
            // the same down a column.
            if (shallHighlightRow && (0 <= currentRowIndex) && (currentRowIndex < this.GraphMatrix.GetNumberOfRows()))
            {
                for (int i = 0; i < this.GraphMatrix.GetNumberOfColumns(); ++i)
                {
                    Chart c = this.GraphMatrix.GetGraphControl(currentRowIndex, i);
                    if (c != null)
                    {
                        e.Graphics.DrawRectangle(highlightedPen,
                                                 c.Location.X,
                                                 c.Location.Y,
                                                 c.Size.Width - 1,
                                                 c.Size.Height - 1);
                    }
                }
            }
            if (shallHighlightColumn && (0 <= currentColumnIndex) && (currentColumnIndex < this.GraphMatrix.GetNumberOfColumns()))
            {
                for (int i = 0; i < this.GraphMatrix.GetNumberOfRows(); ++i)
                {
                    Chart c = this.GraphMatrix.GetGraphControl(i, currentColumnIndex);
                    if (c != null)
                    {
                        e.Graphics.DrawRectangle(highlightedPen,
                                                 c.Location.X,
                                                 c.Location.Y,
                                                 c.Size.Width - 1,
                                                 c.Size.Height - 1);
                    }
                }
            }
            // Without row or column highlight, the old cell's border is painted white and the
            // selected cell's orange, using the cells' Location values.
            if(!shallHighlightColumn && !shallHighlightRow)
            {
                if (oldSelectedControl != null)
                {
                    e.Graphics.DrawRectangle(whitePen,
                                                oldSelectedControl.Location.X,
                                                oldSelectedControl.Location.Y,
                                                oldSelectedControl.Size.Width,
                                                oldSelectedControl.Size.Height);
                }
                if (selectedControl != null)
                {
                    e.Graphics.DrawRectangle(highlightedPen,
                                                selectedControl.Location.X,
                                                selectedControl.Location.Y,
                                                selectedControl.Size.Width - 1,
                                                selectedControl.Size.Height - 1);
                }
                
                return;
            }
        }

        void panel1_Scroll(object sender, ScrollEventArgs e)
        {
            // Horizontal scrolling moves the stimulus buttons back to X 0 and in front, so row
            // names stay visible; the first one is also moved to Y 0.
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
            {
                for (int i = 0; i < StimulusLabelList.Count; ++i)
                {
                    if (i == 0)
                    {
                        StimulusLabelList[0].Location = new Drawing.Point(0, 0);
                        StimulusLabelList[0].BringToFront();
                    }
                    else
                    {
                        StimulusLabelList[i].Location = new Drawing.Point(0, StimulusLabelList[i].Location.Y);
                        StimulusLabelList[i].BringToFront();
                    }
                }
            }
            else if (e.ScrollOrientation == ScrollOrientation.VerticalScroll)
            {
                // Vertical scrolling puts the level buttons 25 pixels above the panel's bottom
                // edge, in front of the cells.
                int labelY = panel1.ClientRectangle.Height - 25;
                for (int i = 0; i < levelLabelList.Count; ++i)
                {
                    if (i == 0)
                    {
                        levelLabelList[0].Location = new Drawing.Point(levelLabelList[0].Location.X, labelY);
                        levelLabelList[0].BringToFront();
                    }
                    else
                    {
                        levelLabelList[i].Location = new Drawing.Point(levelLabelList[i].Location.X, labelY);
                        levelLabelList[i].BringToFront();
                    }
                }
            }
        }

        /// <summary>
        /// This method set the cursor to speakers cursor, when IsSpeakersCursor is true.
        /// </summary>
        /// <param name="IsSpeakersCursor"></param>
        public void SetCursorToSpeakers(bool IsSpeakersCursor)
        {
            // Ignored before InitMatrix, because UpdateCursor walks the grid.
            if (this.GraphMatrix == null)
            {
                return;
            }
            isSpeakersCursor = IsSpeakersCursor;
            // The original value is what the manual-test paths restore after forcing the speakers
            // cursor.
            OriginalIsSpeakersCursor = IsSpeakersCursor;
            UpdateCursor();
        }

        /// <summary>
        /// This method updates the cursor.
        /// </summary>
        void UpdateCursor()
        {
            System.Windows.Forms.Cursor newCursor = null;
            // Charts and labels get the speakers cursor from the resources, or the default cursor.
            if (isSpeakersCursor)
            {
                newCursor = new System.Windows.Forms.Cursor(Properties.Resources.SpeakersCursor.Handle);
            }
            for (int ro = 0; ro < this.GraphMatrix.GetNumberOfRows(); ro++)
            {
                for (int co = 0; co < this.GraphMatrix.GetNumberOfColumns(); co++)
                {
                    if (isSpeakersCursor)
                    {
                        this.GraphMatrix.GetGraphControl(ro, co).Cursor = newCursor;
                        labelMatrix.GetLabelControl(ro, co).Cursor = newCursor;
                    }
                    else
                    {
                        this.GraphMatrix.GetGraphControl(ro, co).Cursor = System.Windows.Forms.Cursors.Default;
                        labelMatrix.GetLabelControl(ro, co).Cursor = System.Windows.Forms.Cursors.Default;
                    }
                }
            }
        }

        /// <summary>
        /// This method updates all curves in reflexMatrix curve color to given color.
        /// </summary>
        /// <param name="cuColor"></param>
        private void ChangeCurvesColor(Drawing.Color cuColor)
        {
            // Only reflex curves are recoloured; stimulus curves stay black.
            if (reflexMatrix != null)
            {
                for (int ro = 0; ro < reflexMatrix.GetNumberOfRows(); ro++)
                {
                    for (int co = 0; co < reflexMatrix.GetNumberOfColumns(); co++)
                    {
                        reflexMatrix.GetCurve(ro, co).Color = cuColor;
                    }
                }
            }
        }

        public delegate void EndOfSubTestDelegate();
        /// <summary>
        /// This method shall be called after the sub test has been finished to
        /// continue the end of manua lreflex test.
        /// </summary>
        public void EndOfSubTest()
        {
            // Called when one manual test ends, possibly on another thread; the continuation of a
            // row run happens on the UI thread.
            if (this.InvokeRequired)
            {
                EndOfSubTestDelegate d = new EndOfSubTestDelegate(EndOfSubTest);
                BeginInvoke(d);
                return;
            }

            if (runManualAllRow)
            {
                // With the ipsi stop criterion a row run ends at the first column whose background
                // turned pass green.
                if (this.stopcriteria == StopCriteria.Ipsi && this.GraphMatrix.GetGraphControl(currentRowIndex, manualTestColIndexWhenAllRowRunnig) != null &&
                   this.GraphMatrix.GetGraphControl(currentRowIndex, manualTestColIndexWhenAllRowRunnig).BackColor == PassColor)
                {
                    manualTestColIndexWhenAllRowRunnig = -1;
                    runManualAllRow = false;
                    return;
                }
                // Otherwise the next column is tested, and after the last column the run ends.
                // Example: with 4 columns, index 3 becomes 4 and the run stops.
                manualTestColIndexWhenAllRowRunnig++;
                if (manualTestColIndexWhenAllRowRunnig == this.GraphMatrix.GetNumberOfColumns())
                {
                    manualTestColIndexWhenAllRowRunnig = -1;
                    runManualAllRow = false;
                }
                else
                {
                    RunManualTest(currentRowIndex, manualTestColIndexWhenAllRowRunnig);
                }
            }
            else
            {
                // Without a row run only the index is reset.
                manualTestColIndexWhenAllRowRunnig = -1;
                runManualAllRow = false;
            }
        }

        /// <summary>
        /// This method Tests all levels in the given stimulus row
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void retestStimulusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The same menu item starts and cancels a row run; cancelling only clears the flags,
            // after which EndOfSubTest stops stepping.
            runManualAllRow = !runManualAllRow;
            if (runManualAllRow)
            {
                manualTestColIndexWhenAllRowRunnig = 0;
                // The run starts at column 0 of currentRowIndex; an invalid row starts nothing.
                if ((0 <= currentRowIndex) && (currentRowIndex < this.GraphMatrix.GetNumberOfRows()))
                {
                    RunManualTest(currentRowIndex, manualTestColIndexWhenAllRowRunnig);
                }
                else
                {
                    manualTestColIndexWhenAllRowRunnig = -1;
                }
            }
            else
            {
                manualTestColIndexWhenAllRowRunnig = -1;
                return;
            }
        }

        /// <summary>
        /// This method runs manual test.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        private void RunManualTest(int row, int col)
        {
            // Row runs work only in manual mode.
            if (!this.manualMode)
            {
                return;
            }
            if ((0 <= row) && (row < this.GraphMatrix.GetNumberOfRows())
                && (0 <= col) && (col < this.GraphMatrix.GetNumberOfColumns()))
            {
                this.selectedControl = this.GraphMatrix.GetGraphControl(row, col);
                // Dimmed cells cannot be tested: the run ends and the selection moves to column 0
                // of that row.
                if ((this.selectedControl != null) && (this.selectedControl.BackColor != DimColor))
                {
                    // clear the selected index
                    ClearOneCurve(row, col);
                    {
                        // The speakers cursor is forced on because the click-style overload tests
                        // only with it, then restored from OriginalIsSpeakersCursor.
                        this.isSpeakersCursor = true;
                        RunManualTest(this.selectedControl, null);
                        this.isSpeakersCursor = OriginalIsSpeakersCursor;
                    }
                }
                else
                {
                    manualTestColIndexWhenAllRowRunnig = -1;
                    runManualAllRow = false;
                    this.selectedControl = this.GraphMatrix.GetGraphControl(row, 0);
                }
            }
        }


        /// <summary>
        /// This method removes the detected reflex from all levels in this row.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RemoveIndication_Click(object sender, EventArgs e)
        {
            // Don't do anything when editing the step level!!
            if (LogicManager.Instance().ViewState == TitanViewState.PreviewView || LogicManager.Instance().TestState == TitanTestState.SyncListening)
            {
                return;
            }

            // Any exception, for example from a current cell of -1, ends the command without a
            // message.
            try
            {
                // Clears pass green on the selected cell, then the stored detection and label mark
                // at (currentRowIndex, currentColumnIndex), and reports the removed level with its
                // ear, output and stimulus to LogicManager.
                if (this.selectedControl != null)
                {
                    this.selectedControl.BackColor = GraphColor;
                }
                ((ReflexTestData)TestDataManager.Instance().GetTestData(testIDint)).GetReflexMatrixData(earSide).RemoveReflexDetected(earSide, currentRowIndex, currentColumnIndex);
                labelMatrix.GetLabelControl(currentRowIndex, currentColumnIndex).ReflexLabalMode = ReflexLabalMode.undifined;
                labelMatrix.GetLabelControl(currentRowIndex, currentColumnIndex).Refresh();
                DetectedReflexInfo dri = new DetectedReflexInfo();
                dri.EarSide = earSide;
                dri.Output = this.outputList[currentRowIndex];
                dri.Stimulus = this.stimulusEnumList[currentRowIndex];
                dri.DetectedReflexLevel = this.levelList[currentColumnIndex];
                LogicManager.Instance().RemoveDetectedReflex(dri);
            }
            catch
            {
            }
        }

        /// <summary>
        /// This method indicates threshold.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IndicateThreshold_Click(object sender, EventArgs e)
        {
            // Don't do anything when editing the step level!!
            if (LogicManager.Instance().ViewState == TitanViewState.PreviewView || LogicManager.Instance().TestState == TitanTestState.SyncListening)
            {
                return;
            }

            try
            {
                // One threshold per row: all marks in the row are cleared and its backgrounds
                // revalidated before this cell gets pass green and the reflex mark, both on screen
                // and in the test data.
                if (this.selectedControl != null)
                {
                    ClearReflexDetectedFromRow(currentRowIndex);
                    selectedControl.BackColor = PassColor;
                    labelMatrix.GetLabelControl(currentRowIndex, currentColumnIndex).ReflexLabalMode = ReflexLabalMode.reflex;
                    labelMatrix.GetLabelControl(currentRowIndex, currentColumnIndex).Refresh();
                    ((ReflexTestData)TestDataManager.Instance().GetTestData(testIDint)).GetReflexMatrixData(earSide).ClearAllReflexDetectedFromRow(earSide, currentRowIndex);
                    ((ReflexTestData)TestDataManager.Instance().GetTestData(testIDint)).GetReflexMatrixData(earSide).SetReflexDetected(earSide, currentRowIndex, currentColumnIndex);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// This method removes all Reflex Indication from the specified row.
        /// </summary>
        /// <param name="roIndex"></param>
        void ClearReflexDetectedFromRow(int roIndex)
        {
            // Revalidation also resets backgrounds, so pass green disappears across the row along
            // with the label marks; the test data is not changed here.
            if ((0 <= roIndex) && (roIndex < this.GraphMatrix.GetNumberOfRows()))
            {
                for (int co = 0; co < this.GraphMatrix.GetNumberOfColumns(); co++)
                {
                    ValidateCombination(roIndex, co);
                    labelMatrix.GetLabelControl(roIndex, co).ReflexLabalMode = ReflexLabalMode.undifined;
                    labelMatrix.GetLabelControl(roIndex, co).Refresh();
                }
            }
        }

        /// <summary>
        /// This method removes all Reflex Indication from all columns
        /// of the given row.
        /// </summary>
        /// <param name="roIndex"></param>
        void ClearReflexDetectedInRowBelowIndex(int roIndex, int belowIndex)
        {
            if ((0 <= roIndex) && (roIndex < this.GraphMatrix.GetNumberOfRows()))
            {
                for (int co = 0; co < this.GraphMatrix.GetNumberOfColumns(); co++)
                {
                    ValidateCombination(roIndex, co);
                    labelMatrix.GetLabelControl(roIndex, co).ReflexLabalMode = ReflexLabalMode.undifined;
                    labelMatrix.GetLabelControl(roIndex, co).Refresh();
                }
            }
        }


        /// <summary>
        /// This method is called when the settings have changed.
        /// </summary>
        /// <param name="testIndex"></param>
        public void SettingsChanged(int testIndex)
        {
            // Only sets the flag; no redraw happens here.
            shouldDrawOnSettingsChanged = true;
        }

        private void stimulusToolStripMenuItem1_DropDownOpening(object sender, EventArgs e)
        {
        }

        private void changeViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles between chart and number view, saves the choice in the test settings and
            // lays the grid out again.
            drawAsGraph = !drawAsGraph;
            ((StandardReflexSettings)LogicManager.Instance().GetTestSettings(testIDint)).ReflexAdvancedSettings.DisplayAsGraph = drawAsGraph;
            DrawMatrix();
        }

        private void symmetricScalingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles symmetric Y scaling, then reloads and rescales all cells, and the zoom form
            // if one is open.
            this.displaySymmetric = !this.displaySymmetric;
            ((StandardReflexSettings)LogicManager.Instance().GetTestSettings(testIDint)).ReflexAdvancedSettings.DisplayAsGraph = drawAsGraph;
            this.UpdateReflexCurves();

            if (this.zoomForm != null)
            {
                this.UpdateZoomForm();
            }
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The view item names the view it switches to; symmetric scaling applies only to
            // charts.
            if (drawAsGraph)
            {
                contextMenuStrip1.Items[1].Text = strNumberView;
                symmetricScalingToolStripMenuItem.Enabled = true;
            }
            else
            {
                contextMenuStrip1.Items[1].Text = strGraphView;
                symmetricScalingToolStripMenuItem.Enabled = false;
            }
            symmetricScalingToolStripMenuItem.Checked = displaySymmetric;

            // Items follow the designer order: zoom, view switch, symmetric scaling, separator,
            // remove indication, indicate threshold; this mode hides items 1 to 4.
            if (IsDeferoMode)
            {
                this.contextMenuStrip1.Items[0].Visible = true;
                this.contextMenuStrip1.Items[1].Visible = false;
                this.contextMenuStrip1.Items[2].Visible = false;
                this.contextMenuStrip1.Items[3].Visible = false;
                this.contextMenuStrip1.Items[4].Visible = false;
            }

        }

        /// <summary>
        /// This method refershs the ui.
        /// </summary>
        public void RefreshUI()
        {
        }

        /// <summary>
        /// This method activats or deactivates some context menu items.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuStrip1_Opened(object sender, EventArgs e)
        {
            if (LogicManager.Instance().ViewState == TitanViewState.PreviewView || LogicManager.Instance().TestState == TitanTestState.SyncListening)
            {

                if (this.contextMenuStrip1.Items.Count == 5)
                {
                    this.contextMenuStrip1.Items[3].Enabled = false;
                    this.contextMenuStrip1.Items[4].Enabled = false;
                }
            }
            else
            {
                if (this.contextMenuStrip1.Items.Count == 5)
                {
                    this.contextMenuStrip1.Items[3].Enabled = true;
                    this.contextMenuStrip1.Items[4].Enabled = true;
                }
            }
        }

        /// <summary>
        /// This method disposes this control.
        /// </summary>
        /// <param name="isDisposing"></param>
        protected override void Dispose(bool isDisposing)
        {
            // components holds the designer's context menus and tooltips.
            if (isDisposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base class is disposed first. Then the curves and graphs are released and the
            // zoom form is disposed; a finalizer leaves them to their own.
            base.Dispose(isDisposing);
            if (!isDisposing)
            {
                return;
            }
            if (this.textCurveMatrix != null)
            {
                DisposeAllTextCurves();
            }

            if (ListOfFilledCurve != null)
            {
                DisposeAllListOfFilledCurve();
            }

            if (ListOfZeroCurve != null)
            {
                DisposeAllListOfZeroCurve();
            }


            if (stimulusMatrix != null)
            {
                DisposeAllStimulusCurves();
            }
            if (reflexMatrix != null)
            {
                DisposeAllReflexCurves();
            }

            if (this.GraphMatrix != null)
            {
                DisposeAllGraphs();
            }
            // References to the selected charts are dropped so this control no longer holds them.
            if (selectedControl != null)
            {
                selectedControl = null;
            }
            if (oldSelectedControl != null)
            {
                oldSelectedControl = null;
            }
            if (whitePen != null)
            {
                whitePen = null;
            }
            if (blackPen != null)
            {
                blackPen = null;
            }
            if (highlightedPen != null)
            {
                highlightedPen = null;
            }
            // The zoom form is shown on its own and is not in this control's Controls, so it is
            // disposed explicitly.
            if (zoomForm != null)
            {
                zoomForm.Dispose();
                zoomForm = null;
            }
        }

        #endregion EventHandling
    }
}
