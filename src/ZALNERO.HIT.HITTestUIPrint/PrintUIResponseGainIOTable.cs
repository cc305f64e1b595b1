using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using ZALNERO.HIT.HITCommon;
using ZALNERO.HIT.HITTestUIPrint.Data;
using ZALNERO.HIT.HITTestUIPrint.UI;
using ZALNERO.HIT.HITTestUIPrint.Properties;
using ZenveNo.UI.Logic;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.HIT.TestData;
using ZALNERO.HIT.HITCommon.Properties;

namespace ZALNERO.HIT.HITTestUIPrint
{
    /// <summary>
    /// UI Class to print session information in a table
    /// </summary>
    public class PrintUIResponseGainIOTable : PrintElementBase, IPrintable
    {
        #region fields

        private const string defaultType = "default";
        private const string toggleBorder = "Border";
        private const string printElementName = "ResponseGainIOTable";
        private const string formatText = "FormatText";
        private const string rotateText = "Rotate";
        private const string selectColumns = "SelectColumns";
        private const string sequence = "Sequence";

        private readonly Guid id;
        private readonly System.ComponentModel.IContainer components;
        private NTableContainer tableContainer1;

        private readonly Dictionary<HITTestTypes, string> tagTestTypeDictionary = new Dictionary<HITTestTypes, string>();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a class with the specified session data
        /// </summary>
        /// <param name="currentSessions">List of sessions</param>
        public PrintUIResponseGainIOTable(IEnumerable<ISession> currentSessions)
            : this()
        {
            // Initialize UI components
            InitializeComponent();

            // Add the sessions to printing context
            PopulateSessions(currentSessions);

            // Initialize list of tests
            PopulateTestData();

            // Add rows to table
            PopulateTable();
        }

        /// <summary>
        /// Initializes the UI Class
        /// </summary>
        public PrintUIResponseGainIOTable()
        {
            // Fills the lookup that the empty-data branch of PopulateTable reads. Dictionary.Add
            // throws on a repeated key, so this must run only once per instance.
            InitDictionary();
            this.PrintName = printElementName;
            this.id = Guid.NewGuid();
            PrintDisplayName = ZALNERO.HIT.HITTestUIPrint.Properties.Resources.ResponseGainIOTable;
            SetPrintTypes = new PageElementTypeCollection(new[] {new PageElementType(defaultType, ZALNERO.HIT.HITTestUIPrint.Properties.Resources.HITTable, true),
                                                                 new PageElementType(selectColumns, ZALNERO.HIT.HITTestUIPrint.Properties.Resources.SelectColumns, false),
                                                                 new PageElementType(formatText, ZALNERO.HIT.HITTestUIPrint.Properties.Resources.FormatText, false),   
                                                                 new PageElementType(toggleBorder, ZALNERO.HIT.HITTestUIPrint.Properties.Resources.ToggleBorder, false),
                                                                 new PageElementType(rotateText, ZALNERO.HIT.HITTestUIPrint.Properties.Resources.Rotate, false),
                                                                 new PageElementType(sequence, ZALNERO.HIT.HITTestUIPrint.Properties.Resources.SelectSequence, false)});
            // The first type, defaultType, is the initial print type.
            base.PrintType = base.GetPrintTypes[0];
            // These defaults hold until GetData replaces ElementSettings from serialized settings.
            this.ElementSettings.TestTypes = HITTestTypes.ResponseGainInputOutput;
            this.ElementSettings.EarSide = EarSide.Both;
        }

        #endregion

        #region public properties

        /// <summary>
        /// Sets and gets the settings of the element
        /// </summary>
        public new string PrintSettings
        {
            get
            {
                return base.PrintSettings;
            }

            set
            {
                // Deserializing only on a real change avoids rebuilding settings and Font when the
                // same string is assigned again. The repopulation below still runs in every case,
                // so reassigning the same settings refreshes the table from the current sessions.
                // After a change the lists are built twice, once inside GetData.
                if (value != base.PrintSettings)
                {
                    base.PrintSettings = value;
                    // Initialize settings from the specified settings data
                    this.GetData();
                }

                // Don't make the function very long, but we need
                // To repopulate the information regarding this element...
                PopulateTestData();
                PopulateTable();
            }
        }

        /// <summary>
        /// Set the type of data to print
        /// </summary>
        public new PageElementType PrintType
        {
            get
            {
                return base.PrintType;
            }

            set
            {
                // The setter never stores the value, so base.PrintType stays at the first entry
                // set in the constructor. Each choice acts as a one-off command, and null is
                // ignored.
                if (value != null)
                {
                    // Now we need to perform specific actions
                    switch (value.Name)
                    {
                        case selectColumns:
                            this.DisplayColumnSelector();
                            break;
                        case toggleBorder:
                            // Toggle the border
                            this.ElementSettings.Border = !this.ElementSettings.Border;

                            // Set the settings data
                            this.SetData();
                            break;
                        case formatText:
                            this.DisplayFormatDialog();
                            this.PopulateTable();
                            break;
                        case rotateText:
                            // Increase current rotation by 90 degrees
                            this.ElementSettings.Rotation += 90;
                            // Rotation cycles 0, 90, 180, 270: 270 + 90 = 360 resets to 0. Any
                            // value reaching 360 or more also resets to 0 rather than wrapping,
                            // for example 300 + 90 = 390 becomes 0.
                            if (this.ElementSettings.Rotation >= 360)
                            {
                                this.ElementSettings.Rotation = 0;
                            }

                            // Set the settings data
                            this.SetData();
                            break;
                        case sequence:
                            this.DisplaySequenceDialog();
                            this.PopulateTable();
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        #endregion

        #region public methods

        /// <summary>
        /// Implementation of the Print method defined by the IPrintable interface.  This
        /// method is called by the PrintControl class and allow this object to
        /// send content to a Graphics object that will ultimately get rendered
        /// to a printer.
        /// </summary>
        /// <param name="content">Content to be rendered</param>
        /// <param name="controlRef">Control used to retrieve and set information necessary to render content</param>
        /// <param name="designMode">Indicates that we're in design mode</param>
        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Fractional bounds are truncated to whole pixels.
            Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);

            // Apply any rotation
            Shapes.Rotate(content, ref rect, this.ElementSettings.Rotation);

            // This compares against rect after Shapes.Rotate, which takes it by ref. Size is
            // assigned only on a change because resizing a control triggers layout.
            if (Size != rect.Size)// Make sure the test name and counter are shown while printing
            {
                Size = rect.Size;
            }

            this.Print(content, rect);

            // Draw the border
            if (ElementSettings.Border)
            {
                // The border is drawn after the content so it sits on top of the table.
                PrintElementBase.DrawBorder(content, rect);
            }
        }
      
        /// <summary>
        /// Display the sequence selector dialog
        /// </summary>
        private void DisplaySequenceDialog()
        {
            // InstanceId is the sequence number. Values above 1 make Print act as a continuation
            // of an earlier section.
            SequenceSelector sequenceSelector = new SequenceSelector()
            {
                Sequence = this.ElementSettings.InstanceId,
            };

            DialogResult result = sequenceSelector.ShowDialog(this);

            // Only OK applies the sequence; cancelling leaves InstanceId and the settings
            // unchanged.
            if (result == DialogResult.OK)
            {
                // Apply the selected sequence
                this.ElementSettings.InstanceId = sequenceSelector.Sequence;

                this.SetData();
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Populates the test data
        /// </summary>
        private void PopulateTestData()
        {
            #region Check if no ear
            // Returns before clearing, so with no sessions the previous lists and table are kept.
            if (SessionDataList == null)
                return;
            ResponseGainInputOutputCurveState lastState = ResponseGainInputOutputCurveState.None;

            // All four flags start true and are only ever cleared. Tests met before the first
            // ResponseCurve or InputOutput test get true flags.
            bool bPrintSPLLeft = true;
            bool bPrintSPLRight = true;
            bool bPrintGainLeft = true;
            bool bPrintGainRight = true;
            this.TestDataList.Clear();
            PrintSPL.Clear();
            PrintGain.Clear();
            #endregion

            #region Get data to popup the table
            foreach (ZALNERO.HIT.TestData.SessionData session in this.SessionDataList)
            {
                foreach (TestDataSet testDataSet in session.TestDataSets)
                {
                    // Only list this test if the current element settings include the test type
                    if ((testDataSet.TestType & this.ElementSettings.TestTypes) != HITTestTypes.Undefined)
                    {
                        foreach (ZALNERO.HIT.TestData.TestData testData in testDataSet.Tests)
                        {
                            // The print state is read from the first ResponseCurve or InputOutput
                            // test across all sessions, and later tests reuse the same four flags.
                            // While the state read is NotPrintState, the next such test is read
                            // again, and flags cleared by an earlier read stay cleared.
                            if (lastState == ResponseGainInputOutputCurveState.None)
                            {
                                if (testData.Settings.TestType == HITTestTypes.ResponseCurve ||
                                    testData.Settings.TestType == HITTestTypes.InputOutput)
                                {
                                    lastState = testDataSet.CurvePrintState;
                                    // A flag is cleared when its bit is absent from the state.
                                    if (((int)lastState & (int)ResponseGainInputOutputCurveState.fgSPL) <= 0)
                                    {
                                        bPrintSPLRight = false;
                                    }
                                    if (((int)lastState & (int)ResponseGainInputOutputCurveState.bg1SPL) <= 0)
                                    {
                                        bPrintSPLLeft = false;
                                    }
                                    if (((int)lastState & (int)ResponseGainInputOutputCurveState.fgGain) <= 0)
                                    {
                                        bPrintGainRight = false;
                                    }
                                    if (((int)lastState & (int)ResponseGainInputOutputCurveState.bg1Gain) <= 0)
                                    {

                                        bPrintGainLeft = false;
                                    }
                                }
                            }
                            bool bPrintSPL = false;
                            bool bPrintGain = false;
                            if (testData.Settings.TestType == HITTestTypes.InputOutput)
                            {
                                bPrintSPL = bPrintSPLLeft;
                                bPrintGain = bPrintGainLeft;
                            }
                            else
                            {
                                bPrintSPL = bPrintSPLRight;
                                bPrintGain = bPrintGainRight;
                            }
                            // TestDataList, PrintSPL and PrintGain grow together, so index i in
                            // each describes the same test. PopulateTable relies on this
                            // alignment.
                            if (this.ElementSettings.EarSide == EarSide.Both)
                            {
                                this.TestDataList.Add(testData);                                
                                PrintSPL.Add(bPrintSPL);
                                PrintGain.Add(bPrintGain);
                            }
                            else if (this.ElementSettings.EarSide == testData.EarSide)
                            {
                                this.TestDataList.Add(testData);
                                PrintSPL.Add(bPrintSPL);
                                PrintGain.Add(bPrintGain);
                            }

                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Popullate a test table
        /// </summary>
        private void PopulateTable()
        {
            // Without a test list the table is left as it is.
            if (TestDataList == null)
                return;
            tableContainer1.Colors.Clear();
            #region Read data to fill the table
            if (TestDataList.Count > 0)
            {
                List<string> header = null;
                List<string> testRows = new List<string>();

                List<string> rowInformation = null;

                int iIndex = 0;
                foreach (ZALNERO.HIT.TestData.TestData testData in TestDataList)
                {
                    if (testData is ResponseCurveTest)
                    {
                        // SPL is checked before gain, so a test with both flags set adds its rows
                        // only once. Hidden curves add nothing.
                        if (PrintSPL[iIndex] && !testData.HideCurve)
                        {
                            //Left output level
                            testData.GetCurveInformationForPrint(this.ElementSettings.SelectedColumns,
                                                                   out header, out rowInformation);
                            testRows.AddRange(rowInformation);
                            tableContainer1.Colors.Add(System.Drawing.Color.FromArgb(testData.CurveColor));
                            tableContainer1.Colors.Add(System.Drawing.Color.FromArgb(testData.CurveColor));
                        }
                        else if (PrintGain[iIndex] && !testData.HideCurve)
                        {
                            //Left output level
                            testData.GetCurveInformationForPrint(this.ElementSettings.SelectedColumns,
                                                                   out header, out rowInformation);
                            testRows.AddRange(rowInformation);
                            tableContainer1.Colors.Add(System.Drawing.Color.FromArgb(testData.CurveColor));
                            tableContainer1.Colors.Add(System.Drawing.Color.FromArgb(testData.CurveColor));
                        }
                    }
                    if (testData is InputOutputTest)
                    {
                        if (PrintSPL[iIndex] && !testData.HideCurve)
                        {
                            //Left output level
                            testData.GetCurveInformationForPrint(this.ElementSettings.SelectedColumns,
                                                                   out header, out rowInformation);
                            testRows.AddRange(rowInformation);

                            tableContainer1.Colors.Add(System.Drawing.Color.FromArgb(testData.CurveColor));
                            tableContainer1.Colors.Add(System.Drawing.Color.FromArgb(testData.CurveColor));
                        }
                        else if (PrintGain[iIndex] && !testData.HideCurve)
                        {
                            //Left output level
                            testData.GetCurveInformationForPrint(this.ElementSettings.SelectedColumns,
                                                                   out header, out rowInformation);
                            testRows.AddRange(rowInformation);
                            tableContainer1.Colors.Add(System.Drawing.Color.FromArgb(testData.CurveColor));
                            tableContainer1.Colors.Add(System.Drawing.Color.FromArgb(testData.CurveColor));
                        }
                    }
                    if (testData is GainCurveTest)
                    {
                        // GainCurveTest rows are added regardless of the SPL and gain flags and of
                        // HideCurve.
                        testData.GetCurveInformationForPrint(this.ElementSettings.SelectedColumns,
                                                                   out header, out rowInformation);
                        testRows.AddRange(rowInformation);
                        tableContainer1.Colors.Add(System.Drawing.Color.FromArgb(testData.CurveColor));
                        tableContainer1.Colors.Add(System.Drawing.Color.FromArgb(testData.CurveColor));
                    }
                    // Incremented for every test, including ones that add no rows, so it stays
                    // aligned with PrintSPL and PrintGain.
                    iIndex++;
                }

                // Now display the results to the table container
                if (header != null)
                {
                    // Each GetCurveInformationForPrint call overwrites header, so the last
                    // contributing test supplies it. When no test contributes, header stays null
                    // and the table keeps its previous contents.
                    tableContainer1.Header = header.ToArray();
                    tableContainer1.Rows = testRows.ToArray();
                }
            }
            else
            {
                // Display no data.  The strings here should never be displayed but 
                // they are provided as a last resort...
                tableContainer1.Header = new string[] 
                                        { 
                                            tagTestTypeDictionary[ElementSettings.TestTypes] 
                                        };
                // The dictionary lookup above throws when TestTypes is a value not listed in
                // tagTestTypeDictionary.
                tableContainer1.Rows = new string[] 
                                        { 
                                            ZALNERO.HIT.HITTestUIPrint.Properties.Resources.NoDataText 
                                        };
            }
            #endregion
        }
        /// <summary>
        /// Show the array of selected columns and update the display
        /// </summary>
        protected virtual void DisplayColumnSelector()
        {
            // Create a new ColumnSelector
            ColumnSelector columnSelector = new ColumnSelector
            {
                // Set the current list of columns
                Columns = this.ElementSettings.SelectedColumns
            };

            // Check for successful completion
            if (columnSelector.ShowDialog() == DialogResult.OK)
            {
                // Retrieve the list of selected columns
                this.ElementSettings.SelectedColumns = columnSelector.Columns | HITPrintTable.CurveType | HITPrintTable.CurveType;

                // Call to the update SettingsInformations...
                SetData();

                // Reprogram to show new columns
                this.PopulateTable();               
            }
        }
        /// <summary>
        /// Retrieve data that reflects the current settings 
        /// </summary>
        protected override void GetData()
        {
            // Retrieve current settings
            this.ElementSettings = (HITPrintSettings)Serializer.XmlDeserialize(this.PrintSettings, typeof(HITPrintSettings));

            // Without a stored font the current Font is kept.
            if (this.ElementSettings.Font != null)
            {
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(Font));
                this.Font = (Font)converter.ConvertFromString(this.ElementSettings.Font);
            }

            // Initialize list of tests
            PopulateTestData();

            // Add rows to table
            PopulateTable();
        }

        /// <summary>
        /// Print to the specified graphics object in the specified rectangular area on the page
        /// </summary>        
        /// <param name="content">Graphic object to draw</param>
        /// <param name="rect">Rectangle surrounding the object to draw</param>
        protected void Print(Graphics content, Rectangle rect)
        {
            // Set the literal area offset
            Point offset = new Point(0, 0);
            Int32 lastTableBottomPos = 0;

            // Set the object information
            ElementInstance.Item printItem = new ElementInstance.Item()
            {
                // Use this indentifier to match subsequent elements in future print section
                Guid = id,

                EarSide = (int)this.ElementSettings.EarSide,

                // Indicate that this item originates in this type
                ItemType = this.GetType(),

                // Instance number of this element
                InstanceNumber = this.ElementSettings.InstanceId,

                // The type of tests to print
                Settings = (int)this.ElementSettings.TestTypes,

                // The columns that should be printed
                Columns = (int)this.ElementSettings.SelectedColumns,

                // Set here so that the overflow will occur from the start
                Overflow = true,
            };

            // Search for a predecessor to this item
            ElementInstance.Item previousItem = ElementInstance.FindPredecessor(printItem);

            // An instance above 1 prints only as the continuation of a predecessor that
            // overflowed. Otherwise it records itself and draws nothing in this section.
            if (this.ElementSettings.InstanceId > 1)
            {
                if (previousItem == null || !previousItem.Overflow)
                {
                    // Nothing left to print in this section
                    ElementInstance.AddItem(printItem);
                    return;
                }
            }

            foreach (Control extractedControl in PrintElementBase.GetControls(tableContainer1))
            {
                // Non-Label controls are skipped without being counted.
                if (!(extractedControl is ZenveNo.UI.Label))
                {
                    continue;
                }

                // Increment control index
                printItem.ControlIndex++;

                if (previousItem != null)
                {
                    // The first Header.Length labels are treated as header cells and are drawn
                    // again in every section. Only the labels after them count as rows.
                    if (printItem.ControlIndex > tableContainer1.Header.Length)
                    {
                        // Row labels with an index below the one that stopped the previous section
                        // were already printed there and are skipped. The stored index is that of
                        // the label that did not fit, so that label is printed again here.
                        if (printItem.ControlIndex < previousItem.ControlIndex)
                        {
                            // Hide the rows that have already been printed in previous section
                            offset = new Point(0, -extractedControl.Location.Y);
                            continue;
                        }
                    }
                    else if (printItem.ControlIndex < tableContainer1.Header.Length)
                    {
                        // Determine maximum
                        lastTableBottomPos = Math.Max(lastTableBottomPos, extractedControl.Location.Y + extractedControl.Height + 3);
                    }
                }

                // Retrieve this control as a label object
                ZenveNo.UI.Label currentLabel = (ZenveNo.UI.Label)extractedControl;

                // Determine the controls actual x-y positions
                Point printPoint = currentLabel.Location;

                // Add table element's offset so that the element is printed at proper position
                printPoint.Offset(tableContainer1.Location);

                // Set its position relative to the printing area
                printPoint.Offset(rect.Location);

                // In an overflow condition, print this table after the last table
                if (previousItem != null && printItem.InstanceNumber > 1 &&
                    printItem.ControlIndex > tableContainer1.Header.Length &&
                    printPoint.Y + offset.Y < lastTableBottomPos)
                {
                    offset = new Point(0, lastTableBottomPos - printPoint.Y);
                }

                // The page position is the label location plus the table location, the rect
                // location and the offset.
                printPoint.Offset(offset);

                // Check for overflow, that is if we exceed the bounds of the passed rectangle
                if ((printPoint.Y + currentLabel.Size.Height) > rect.Bottom)
                {
                    // The index of the label that does not fit stays in printItem, so the next
                    // section resumes from that label. Nothing after it is drawn here.
                    printItem.Overflow = true;
                    break;
                }

                // Draw the background if it's not white
                if (currentLabel.BackColor != Color.White)
                {
                    // Any non-white background prints as light gray, not in the label's own color.
                    content.FillRectangle(Brushes.LightGray, new Rectangle(printPoint, currentLabel.Size));
                }

                // Calculate the bounds around the label
                Rectangle bounds = new Rectangle(printPoint, currentLabel.Size);
                // Margin.Left is used for both axes. With a margin of 3, a 100 x 20 label gets a
                // 106 x 26 frame starting 3 pixels up and left.
                bounds.Inflate(currentLabel.Margin.Left, currentLabel.Margin.Left);

                // Draw a border around the object
                content.DrawRectangle(Pens.LightGray, bounds);

                // Make bold font
                Font boldFont = new Font(this.Font, (currentLabel.Font.Bold || this.Font.Bold)
                                              ? this.Font.Style | FontStyle.Bold : this.Font.Style);

                // Draw text
                Shapes.DrawText(content, new Rectangle(printPoint, currentLabel.Size),
                                currentLabel.Text, boldFont, currentLabel.TextAlign, currentLabel.ForeColor,
                                System.Drawing.Text.HotkeyPrefix.None);
            }

            // Store the print item for following sections
            ElementInstance.AddItem(printItem);
        }

        /// <summary>
        /// Initizite the array of the tags names.
        /// The the name is uses in building a printing page instead the static name of the 
        /// object for protection against the target object modification
        /// </summary>
        private void InitDictionary()
        {
            tagTestTypeDictionary.Add(HITTestTypes.Undefined, Resource.textUndefined);
            tagTestTypeDictionary.Add(HITTestTypes.AttackRecoveryTime, Resource.textTestAttackRecoveryTime);
            tagTestTypeDictionary.Add(HITTestTypes.BatteryCurrentDrain, Resource.textTestBatteryDrain);
            tagTestTypeDictionary.Add(HITTestTypes.Directionality, Resource.textTestDirectionality);
            tagTestTypeDictionary.Add(HITTestTypes.EquivalentInputNoise, Resource.textTestEquivalentInputNoise);
            tagTestTypeDictionary.Add(HITTestTypes.GainCurve, Resource.textTestGainCurve);
            tagTestTypeDictionary.Add(HITTestTypes.HarmonicDistortion, Resource.textTestHarmonicDistortion);
            tagTestTypeDictionary.Add(HITTestTypes.InputOutput, Resource.textTestInputOutput);
            tagTestTypeDictionary.Add(HITTestTypes.IntermodulationDistortion, Resource.textTestIntermodulationDistortion);
            tagTestTypeDictionary.Add(HITTestTypes.Pause, Resource.textTestPause);
            tagTestTypeDictionary.Add(HITTestTypes.ReferenceTestGain, Resource.textTestReferenceTestGain);
            tagTestTypeDictionary.Add(HITTestTypes.ResponseCurve, Resource.textTestResponseCurve);
            tagTestTypeDictionary.Add(HITTestTypes.SingleFrequency, Resource.textTestSingleFrequency);
            tagTestTypeDictionary.Add(HITTestTypes.ResponseGainInputOutput, Resource.textResponseGainInputOutput);
            tagTestTypeDictionary.Add(HITTestTypes.FullOnGain, Resource.textFullOnGain);
            tagTestTypeDictionary.Add(HITTestTypes.CoilFullOnGain, Resource.textCoilFullOnGain);
            tagTestTypeDictionary.Add(HITTestTypes.CoilHarmonicDistortion, Resource.textCoilHarmonicDistortion);
            tagTestTypeDictionary.Add(HITTestTypes.OSPL90, Resource.textOSPL90);
            tagTestTypeDictionary.Add(HITTestTypes.CoilResponseCurve, Resource.textCoilResponseCurve);
            tagTestTypeDictionary.Add(HITTestTypes.Delay, Resource.textDelayCurve);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout resources are read from the PrintUITable resource set, so tableContainer1 takes
        /// its layout from there.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUITable));
            this.tableContainer1 = new NTableContainer();
            this.SuspendLayout();
            // 
            // tableContainer1
            // 
            resources.ApplyResources(this.tableContainer1, "tableContainer1");
            this.tableContainer1.Header = null;
            this.tableContainer1.Header2 = null;
            this.tableContainer1.Header3 = null;
            this.tableContainer1.Name = "tableContainer1";
            this.tableContainer1.Rows = null;
            this.tableContainer1.Rows2 = null;
            this.tableContainer1.Rows3 = null;
            // 
            // PrintUITable
            // 
            this.Controls.Add(this.tableContainer1);
            this.Name = "PrintUITable";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        #endregion
    }
}
