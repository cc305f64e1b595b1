using System;
using System.Windows.Forms;
using System.ComponentModel;
using ZenveNo.GeneralSuiteAndModuleInterface;

using ZenveNo.Debug;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.UI.DPTestUI;

namespace ZALNERO.DPOAE.DPMainUI
{
    public partial class DPGraphsSimple : UserControl, IGraph
    {
        # region Events

        [Category("ZALNERO")]
        public event EventHandler LayoutChanged;

        #endregion

        #region Public Properties

        /// <summary>
        /// The status of the test to be displayed in the left test section
        /// </summary>
        public TestStatus StatusLeft
        {
            get
            {
                return (passReferStatusLeft.Status);
            }
            set
            {
                passReferStatusLeft.Status = value;
            }
        }

        /// <summary>
		/// The status of the test to be displayed in the right test section
		/// </summary>
		public TestStatus StatusRight
		{
			get
			{
				return (passReferStatusRight.Status);
			}
			set
			{
				passReferStatusRight.Status = value;
			}
		}

        /// <summary>
        /// The EarSide we are displaying
        /// </summary>
        public EarSide EarSide
        {
            get
            {
                return (earSide);
            }
            set
            {
                // An unchanged value returns early, so there is no relayout and no LayoutChanged
                // event.
                if (value == earSide)
                {
                    return;
                }

                earSide = value;

                // The tables get the new side before UpdateLayout raises LayoutChanged, so
                // listeners see tables that already match.
                testSummaryTable1.EarSide = earSide;
                pointSummaryTable1.EarSide = earSide;

                UpdateLayout();
            }
        }

        /// <summary>
        /// The selected ear side
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EarSide SelectedEarSide
        {
            get
            {
                return (selectedEarSide);
            }
            set
            {
                // An unchanged value returns early, so there is no relayout and no LayoutChanged
                // event.
                if (value == selectedEarSide)
                {
                    return;
                }

                selectedEarSide = value;
                UpdateLayout();
            }
        }

        #endregion

        #region Private member

        /// <summary>
        /// Whether we are displaying left, right, or both ears
        /// </summary>
        private EarSide earSide;

        /// <summary>
        /// The selected Earside
        /// </summary>
        private EarSide selectedEarSide;

        /// <summary>
        /// The current test logic instance
        /// </summary>
        IDpTest currentTest;

        /// <summary>
        /// Whether to display a summary on this control or not
        /// </summary>
        private bool showSummaryView = false;

        #endregion

        #region Constructor

        /// <summary>
        /// Initialize the results graphs control
        /// </summary>
        public DPGraphsSimple()
		{
			InitializeComponent();
		}

        #endregion

        #region Public Methods

        /// <summary>
        /// Adjust the layout as necessary
        /// </summary>
        public void UpdateLayout()
        {
            const int SUMMARYWIDTH = 380;

            // The summary width in % percentage.
            int summaryWidthPercentage = 0;


            // Layout is suspended so the column and visibility changes are applied in one pass at
            // ResumeLayout rather than one pass per change.
            tableLayoutPanelLower.SuspendLayout();

            // Arrange the panels for the displayed ear side
            switch (earSide)
            {

                // Column 0 holds panelLeft, column 1 panelRight and column 2 the summary tables,
                // so only column 1 gets width here. With the summary shown, column 1 gets 100 - 50
                // = 50 and column 2 gets 380; without it, column 1 gets 100 and column 2 gets 0.
                case EarSide.Right:
                    panelLeft.Visible = false;
                    panelRight.Visible = true;

                    if (showSummaryView == true)
                    {
                        tableLayoutPanelLower.ColumnStyles[2].Width = SUMMARYWIDTH;
                        summaryWidthPercentage = 50;
                    }
                    else
                    {
                        tableLayoutPanelLower.ColumnStyles[2].Width = 0;
                    }
                    tableLayoutPanelLower.ColumnStyles[0].Width = 0;
                    tableLayoutPanelLower.ColumnStyles[1].Width = 100 - summaryWidthPercentage;

                    break;

                case EarSide.Left:
                    panelLeft.Visible = true;
                    panelRight.Visible = false;

                    if (showSummaryView == true)
                    {
                        tableLayoutPanelLower.ColumnStyles[2].Width = SUMMARYWIDTH;
                        summaryWidthPercentage = 50;
                    }
                    else
                    {
                        tableLayoutPanelLower.ColumnStyles[2].Width = 0;
                    }
                    tableLayoutPanelLower.ColumnStyles[0].Width = 100 - summaryWidthPercentage;
                    tableLayoutPanelLower.ColumnStyles[1].Width = 0;

                    break;

                // With both ears shown, the summary column is always 0, so ShowSummaryView has no
                // effect on this layout.
                case EarSide.Both:
                    panelLeft.Visible = true;
                    panelRight.Visible = true;

                    tableLayoutPanelLower.ColumnStyles[0].Width = 50;
                    tableLayoutPanelLower.ColumnStyles[1].Width = 50;
                    tableLayoutPanelLower.ColumnStyles[2].Width = 0;

                    break;

                // Any other value, such as None, gets the same layout as Right.
                default:
                    panelLeft.Visible = false;
                    panelRight.Visible = true;

                    if (showSummaryView == true)
                    {
                        tableLayoutPanelLower.ColumnStyles[2].Width = SUMMARYWIDTH;
                        summaryWidthPercentage = 50;
                    }
                    else
                    {
                        tableLayoutPanelLower.ColumnStyles[2].Width = 0;
                    }
                    tableLayoutPanelLower.ColumnStyles[0].Width = 0;
                    tableLayoutPanelLower.ColumnStyles[1].Width = 100 - summaryWidthPercentage;

                    break;
            }

            // Both graphs get the selected side whichever ear is displayed, so a hidden graph is
            // already in step when it is shown again.
            testUISimpleLeft.SelectedEarSide = testUISimpleRight.SelectedEarSide = selectedEarSide;

            tableLayoutPanelLower.ResumeLayout(true);

            // This is raised on every call, even when nothing changed. Only the property setters
            // skip unchanged values.
            if (LayoutChanged != null)
            {
                LayoutChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Set test logic into the UI. This won't insert any data, so the tests will be
        /// empty but with axes, etc.
        /// </summary>
        /// <param name="testLogic"></param>
        public void SetTest(IDpTest testLogic)
        {
            testSummaryTable1.SetTest(testLogic);
            pointSummaryTable1.SetTest(testLogic);

            SetTest(testLogic, EarSide.Both, true);
        }

        /// <summary>
        /// Set test logic into the UI for the given ear side
        /// </summary>
        /// <param name="testLogic"></param>
        /// <param name="side"></param>
        /// <param name="clear"></param>
        public void SetTest(IDpTest testLogic, EarSide side, bool clear)
        {
            testSummaryTable1.SetTest(testLogic);
            pointSummaryTable1.SetTest(testLogic);

            currentTest = testLogic;
            // Each call adds another handler. The handler routes by the side of the test given in
            // this call: Right goes to the right indicator and every other side goes to the left
            // one. The settings are read again each time the status changes.
            currentTest.TestStatusChanged += delegate(TestStatus s)
            {
                if (testLogic.GetTestSettings().CommonSettings.EnablePassRefer == true)
                {
                    if (testLogic.EarSide == EarSide.Right)
                    {
                        this.StatusRight = s;
                    }
                    else
                    {
                        this.StatusLeft = s;
                    }
                }
            };

            // Visibility uses the setting at the time SetTest is called. If the setting changes
            // later, the indicators stay as they are until SetTest is called again.
            passReferStatusLeft.Visible = passReferStatusRight.Visible = testLogic.GetTestSettings().CommonSettings.EnablePassRefer;

            if (side == EarSide.Left)
            {
                testUISimpleLeft.ClearTest();
                testUISimpleLeft.SetTest(testLogic);
            }

            if (side == EarSide.Right)
            {
                testUISimpleRight.ClearTest();
                testUISimpleRight.SetTest(testLogic);
            }

            // None is treated like Both, so both graphs are reset.
            if (side == EarSide.Undefined || side == EarSide.Both)
            {
                testUISimpleLeft.ClearTest();
                testUISimpleLeft.SetTest(testLogic);

                testUISimpleRight.ClearTest();
                testUISimpleRight.SetTest(testLogic);
            }

            // Both indicators start at Auto until a status change or SetData sets them.
            StatusLeft = StatusRight = TestStatus.None;
        }

        /// <summary>
        /// Adding data
        /// </summary>
        /// <param name="testRecord"></param>
        /// <param name="side"></param>
        public void SetData(TestRecord testRecord, EarSide side)
        {
            SetData(testRecord);
        }

        /// <summary>
        /// Clear all the graphs.
        /// </summary>
        public void ClearTest()
        {
            testUISimpleLeft.ClearTest();
            testUISimpleRight.ClearTest();

            // Both indicators return to Auto along with the cleared graphs and tables.
            StatusLeft = StatusRight = TestStatus.None;

            testSummaryTable1.Clear();
            pointSummaryTable1.ClearData();
        }

        /// <summary>
        /// Sets the data for all the plots in this control.
        /// </summary>
        public void SetData(TestRecord testRecord)
        {
            testUISimpleLeft.SetData(testRecord);
            testUISimpleRight.SetData(testRecord);

            // The reset comes first, so a null record, or one without pass/refer data, leaves both
            // indicators at Auto.
            StatusLeft = StatusRight = TestStatus.None;

            if (testRecord != null)
            {
                // Recover data and check pass/refer, if Pass/Refer is enabled.
                foreach (RecordedData recordData in testRecord.Data)
                {
                    // Check Pass/Refer, if enabled.
                    if (recordData.Settings.EnablePassRefer == true)
                    {
                        // Right
                        if (recordData.Measured.Earside == EarSide.Right &&
                            testRecord.HasData(EarSide.Right))
                        {
                            // When several records match the same ear, the last one in
                            // testRecord.Data wins.
                            StatusRight = (TestStatus)recordData.Measured.TestStatus;
                        }

                        // Left
                        if (recordData.Measured.Earside == EarSide.Left &&
                            testRecord.HasData(EarSide.Left))
                        {
                            StatusLeft = (TestStatus)recordData.Measured.TestStatus;
                        }
                    }
                }
            }

            // Updating table
            testSummaryTable1.SetData(testRecord);
            pointSummaryTable1.SetData(testRecord);
        }

        /// <summary>
        /// Whether to display the summary on this user control or not
        /// </summary>
        public bool ShowSummaryView
        {
            get
            {
                return (showSummaryView);
            }
            set
            {
                // An unchanged value returns early, so there is no relayout and no LayoutChanged
                // event.
                if (value == showSummaryView)
                {
                    return;
                }

                showSummaryView = value;
                UpdateLayout();
            }
        }

        #endregion
    }
}
