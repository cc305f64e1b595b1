/*
 * Builds and prints a table of real-ear test results, with one row per curve and one column for
 * each of eleven standard frequencies. PopulateTestData filters session data by the element's
 * settings into TestDataList. PopulateTable then samples each chosen curve at the standard
 * frequencies and loads the header, rows and colors into tableContainer1. Print redraws that
 * container's labels onto the page graphics and records an ElementInstance item, so that a later
 * instance of the element can continue after an overflowing one. The PrintType setter works as a
 * menu: each option edits ElementSettings and then saves the settings or rebuilds the table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using ZALNERO.REM.TestData;
using ZALNERO.REM.REMTestUIPrint.UI;

using ZALNERO.REM;

using Label = ZenveNo.UI.Label;

namespace ZALNERO.REM.REMTestUIPrint
{
    /// <summary>
    /// Print-wizard element; the five PageElementType entries set in the parameterless constructor
    /// are the options the PrintType setter reacts to, with the first as the default.
    /// </summary>
    public class PrintUIDataTable : PrintElementBase, IPrintable
    {
        #region Constant
        /// <summary>
        /// Option names; the PrintType setter matches value.Name against these, so each must stay
        /// equal to the name passed to its PageElementType.
        /// </summary>
        private const string defaultType = "REM Table";
        private const string formatText = "FormatText";
        private const string printElementName = "Table";
        private const string rotateText = "Rotate";
        private const string selectTypes = "SelectTypes";
        #endregion

        private const string selectColumns = "SelectColumns";

        private const string sequence = "Sequence";

        private const string toggleBorder = "Border";

        #region Fields (2) 

        /// <summary>
        /// Created fresh for every instance and stored as the Guid of each ElementInstance item
        /// this element records.
        /// </summary>
        private readonly System.Guid id;

        private readonly System.ComponentModel.IContainer components;

        /// <summary>
        /// Laid-out table whose Label controls Print walks and redraws; it is assigned only in
        /// InitializeComponent.
        /// </summary>
        private ZALNERO.REM.REMTestUIPrint.UI.TableContainer tableContainer1;

        /// <summary>
        /// Column values in ascending order. PopulateTable makes one header cell per entry after a
        /// blank first cell and one value cell per entry in each row, so header and rows both have
        /// 12 cells.
        /// </summary>
        private static readonly int[] StandardFrequencies = new[] { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000 };

        #endregion Fields 

        #region Constructors (3) 

        /// <summary>
        /// The call to this() runs first and sets name, id and print types, then
        /// InitializeComponent creates tableContainer1. PopulateTestData reads SessionDataList and
        /// PopulateTable reads the TestDataList that PopulateTestData fills, so these calls keep
        /// this order.
        /// </summary>
        public PrintUIDataTable(IEnumerable<ISession> currentSessions)
            : this()
        {
            InitializeComponent();
            PopulateSessions(currentSessions);
            PopulateTestData();
            PopulateTable();
        }

        /// <summary>
        /// Starts as (CurveViewType)(-1); ShowAsGain compares it with Gain only when
        /// ElementSettings.CurveView is None or -1.
        /// </summary>
        private REMCommon.CurveViewType curveViewType = (REMCommon.CurveViewType)(-1);

        /// <summary>
        /// Sets identity and print options without building controls; the first print type, the
        /// table itself, becomes the current type.
        /// </summary>
        public PrintUIDataTable()
        {
            PrintName = printElementName;
            id = Guid.NewGuid();
            PrintDisplayName = Properties.Resources.REMDataTable;

            #region Set print types
            SetPrintTypes = new PageElementTypeCollection( 
                                    new[]
                                    {
                                        new PageElementType(defaultType,Properties.Resources.REMDataTable,true),
                                        new PageElementType(selectTypes, Properties.Resources.SelectTypes,false),
                                        new PageElementType(formatText, Properties.Resources.FormatText,false),
                                        new PageElementType(toggleBorder,Properties.Resources.Border,false), 
                                        new PageElementType(rotateText, Properties.Resources.Rotate,false) 
                                   }
            );
            #endregion

            base.PrintType = GetPrintTypes[0];
        }

        #endregion Constructors 
        #region Properties (3)

        public string PrintSettings
        {
            get
            {
                //Gets the selected selected sessions from the back end in
                //string format
                return base.PrintSettings;
            }
            set
            {
                //Sets the sessions from string format
                if (value != base.PrintSettings)
                {
                    base.PrintSettings = value;
                    GetData();
                }

                // Runs even when the value is unchanged and GetData was skipped, so assigning the
                // same settings still rebuilds the list and table from the current session data.
                PopulateTestData();
                PopulateTable();
            }
        }

        public PageElementType PrintType
        {
            get
            {
                //Gets the object print type
                return base.PrintType;
            }
            set
            {
                //Sets the print type and figures out how to render the object
                //onto the preview window
                if (value != null)
                {
                    // Each choice edits settings rather than storing value; base.PrintType keeps
                    // the constructor's default, and the default type name matches no case, so
                    // choosing it does nothing.
                    switch (value.Name)
                    {                        
                        case selectTypes:
                            // The test list and table are rebuilt whether the dialog was accepted
                            // or cancelled.
                            DisplayTypeSelector();
                            PopulateTestData();
                            PopulateTable();
                            break;                                                    
                        case toggleBorder:
                            // Border only affects the last step of the public Print, so the table
                            // is not rebuilt.
                            ElementSettings.Border = !ElementSettings.Border;
                            SetData();
                            break;
                        case formatText:
                            DisplayFormatDialog();
                            PopulateTable();
                            break;
                        case rotateText:
                            // Steps through 0, 90, 180 and 270, then back to 0; a stored 300 would
                            // become 390 and reset to 0.
                            ElementSettings.Rotation += 90;
                            if (ElementSettings.Rotation >= 360)
                            {
                                ElementSettings.Rotation = 0;
                            }
                            SetData();
                            break;                         
                    }
                }
            }
        }

        #endregion Properties 

        #region Methods (17)

        // Public Methods (2) 

        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // PrintBounds is cut to whole units, and Shapes.Rotate receives rect by ref for the
            // current rotation; all later drawing uses that adjusted rect.
            Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);

            Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

            // Keeps the control's Size equal to the rectangle it is drawn into; the assignment is
            // skipped when the two already match.
            if (Size != rect.Size)
            {
                Size = rect.Size;
            }

            Print(content, rect);

            // Drawn after the cells so the border sits on top of their outlines.
            if (ElementSettings.Border)
            {
                DrawBorder(content, rect);
            }
        }

        // Private Methods (3) 

        private void DisplaySequenceDialog()
        {
            ZALNERO.HIT.HITTestUIPrint.UI.SequenceSelector selector = new ZALNERO.HIT.HITTestUIPrint.UI.SequenceSelector() { Sequence = ElementSettings.InstanceId };

            if (selector.ShowDialog(this) == DialogResult.OK)
            {
                ElementSettings.InstanceId = selector.Sequence;
                SetData();
            }
        }

        /// <summary>
        /// Refills TestDataList from every session's test sets. A set is used when its TestType
        /// shares a bit with ElementSettings.TestTypes and it passes the per-type index check. Each
        /// of its tests is then kept if Both is chosen or its ear side matches. The counters run
        /// across all sessions, so with two sessions of one REAR set each, TestIndexREAR 2 picks
        /// the second session's set.
        /// </summary>
        private void PopulateTestData()
        {
            // With no session list, the previous TestDataList stays as it is.
            if (SessionDataList == null)
            {
                return;
            }

            TestDataList.Clear();

            int pureToneCount = 0;
            int pbCount = 0;
            int receiverRealEarCount = 0;
            int ioCount = 0;
            int dCount = 0;
            int sCount = 0;

            bool isValid;

            foreach (SessionData session in SessionDataList)
            {
                foreach (TestDataSet testSet in session.TestDataSets)
                {
                    // TestTypes is tested as flags, so several test types can be chosen at once.
                    if ((testSet.TestType & ElementSettings.TestTypes) != 0)
                    {
                        isValid = false;

                        // An index of 0 keeps every set of that type. A nonzero index N keeps only
                        // the Nth set; the others get isValid and are skipped. With TestIndexREAR
                        // 2 and three REAR sets, only the second is kept. Types without a case
                        // here, such as RECD, are never skipped by index.
                        switch (testSet.TestType)
                        {
                            case REMCommon.REMTestType.REOR:
                                ++receiverRealEarCount;
                                if (elementSettings.TestIndexREOR != 0 && elementSettings.TestIndexREOR != receiverRealEarCount)
                                {
                                    isValid = true;
                                }
                                break;
                            case REMCommon.REMTestType.REAR:
                                ++pureToneCount;
                                if (elementSettings.TestIndexREAR != 0 && elementSettings.TestIndexREAR != pureToneCount)
                                {
                                    isValid = true;
                                }
                                break;
                            case REMCommon.REMTestType.REIG:
                                ++pbCount;
                                if (elementSettings.TestIndexREIG != 0 && elementSettings.TestIndexREIG != pbCount)
                                {
                                    isValid = true;
                                }
                                break;
                            case REMCommon.REMTestType.InputOutput:
                                ++ioCount;
                                if (elementSettings.TestIndexInputOutput != 0 && elementSettings.TestIndexInputOutput != ioCount)
                                {
                                    isValid = true;
                                }
                                break;
                            case REMCommon.REMTestType.Directionality:
                                ++dCount;
                                if (elementSettings.TestIndexDirectionality != 0 && elementSettings.TestIndexDirectionality != dCount)
                                {
                                    isValid = true;
                                }
                                break;
                            case REMCommon.REMTestType.SpeechMap:
                                ++sCount;
                                if (elementSettings.TestIndexSpeechmap != 0 && elementSettings.TestIndexSpeechmap != sCount)
                                {
                                    isValid = true;
                                }
                                break;
                        }

                        // A set flagged by the index check above adds none of its tests.
                        if (isValid)
                        {
                            continue;
                        }

                        foreach (var test in testSet.Tests)
                        {
                            // Both keeps left and right tests alike; otherwise only tests whose
                            // EarSide equals the chosen side are kept.
                            if (ElementSettings.EarSide == EarSide.Both)
                            {
                                TestDataList.Add(test);
                            }
                            else if (ElementSettings.EarSide == test.EarSide)
                            {
                                TestDataList.Add(test);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when ElementSettings.CurveView is Gain. When CurveView is None or -1, the result
        /// depends instead on the curveViewType field being Gain. Any other view gives false, so
        /// PopulateTable falls back to raw measurement data.
        /// </summary>
        private bool ShowAsGain
        {
            get
            {
                bool result = false;
                bool userForceGain = false;

                if (ElementSettings.CurveView == REMCommon.CurveViewType.None || (int)ElementSettings.CurveView == -1)
                {
                    result = true;
                }

                if (result)
                {
                    if (curveViewType == REMCommon.CurveViewType.Gain)
                    {
                        userForceGain = true;
                    }
                }
                else if (ElementSettings.CurveView == REMCommon.CurveViewType.Gain)
                {
                    userForceGain = true;
                }

                return userForceGain;
            }
        }

        /// <summary>
        /// Rebuilds tableContainer1 from TestDataList. Each visible, non-empty curve adds 12
        /// strings to the flat tableData list (the test name, then one value per standard
        /// frequency) and one entry to Colors, so rows and colors stay in the same order. An empty
        /// list gives a single title cell with the no-data text.
        /// </summary>
        private void PopulateTable()
        {
            // A null list leaves the table unchanged.
            if (TestDataList == null)
            {
                return;
            }
    
            if (TestDataList.Count > 0)
            {
                List<string> tableData = new List<string>();
                tableContainer1.Colors.Clear();

                List<string> header = new List<string>();
                header.Add("");

                foreach (int freq in StandardFrequencies)
                {
                    header.Add(freq.ToString());
                }

                foreach (var test in TestDataList)
                {

                    // Curves to tabulate for this test; one test can yield several rows, each
                    // labelled with the same test name.
                    List<IList<XYPoint>> graphDataSet = new List<IList<XYPoint>>();
                    

                    // Front and back curves of a directionality test each go in as a separate
                    // curve.
                    if (test.Settings.TestType == REMCommon.REMTestType.Directionality)
                    {
                        DirectionalityTest d = (DirectionalityTest)test;
                        graphDataSet.Add(d.MeasurementDataFront);
                        graphDataSet.Add(d.MeasurementDataBack);
                    }
                    
                    // RECD tests use their measured and predicted curves, each only when
                    // non-empty, and bypass the gain choice.
                    if (test.Settings.TestType == REMCommon.REMTestType.RECD)
                    {
                        RECDTest r = (RECDTest)test;

                        if (r.MeasurementData.Count > 0)
                        {
                            graphDataSet.Add(r.MeasurementData);
                        }
                        if(r.PredictedCurve.Count > 0)
                        {
                            graphDataSet.Add(r.PredictedCurve);
                        }
                    }
                    else if (ShowAsGain)
                    {
                        // A test that does not implement ISupportsGainData, or whose gain data is
                        // empty, adds no curve here.
                        ISupportsGainData gainGraph = test as ISupportsGainData;

                        if (gainGraph != null && gainGraph.GainData.Count > 0)
                        {
                            graphDataSet.Add(gainGraph.GainData);
                        }
                    }
                    else
                    {
                        // Uses the raw measurement curve even if it is empty; the yItems.Count
                        // check below drops empty curves.
                        graphDataSet.Add(test.MeasurementData);
                    }

                    for (int graphSet = 0; graphSet < graphDataSet.Count; graphSet++)
                    {
                        // Hidden curves produce neither a row nor a color.
                        if (!test.HideCurve)
                        {
                            List<double> xItems = new List<double>();
                            List<double> yItems = new List<double>();
                            // BinarySearch below needs these X values in ascending order.
                            foreach (XYPoint xy in graphDataSet[graphSet])
                            {
                                xItems.Add(xy.X);
                                yItems.Add(xy.Y);
                            }

                            if (yItems.Count > 0)
                            {
                                List<string> freqstrings;
                                List<string> levelstrings;

                                test.GetCurveInformationForPrint(REMCommon.REMPrintTable.None, out freqstrings, out levelstrings);

                                tableData.Add(test.Settings.TestName);

                                foreach (int requestedFreq in StandardFrequencies)
                                {
                                    // BinarySearch returns the index of an exact match or the
                                    // complement of the insertion point. Between two points the
                                    // nearer one wins and ties go to the upper point: for 250 with
                                    // points 240 and 260, both differences are 10, so 260 is used.
                                    // Before the first point or past the last one, the end point
                                    // is used only within 50: a request of 8000 with a last point
                                    // at 7900 gives an empty cell. Between two points there is no
                                    // distance limit.
                                    int binarrayIndex = xItems.BinarySearch(requestedFreq);
                                    if (binarrayIndex < 0)
                                    {
                                        binarrayIndex = ~binarrayIndex;

                                        if (binarrayIndex == 0 && xItems.Count > 0)
                                        {
                                            if (Math.Abs(requestedFreq - xItems[0]) > 50)
                                            {
                                                tableData.Add("");
                                                continue;
                                            }
                                        }
                                        else if (binarrayIndex == xItems.Count && xItems.Count > 0)
                                        {
                                            if (Math.Abs(requestedFreq - xItems[--binarrayIndex]) > 50)
                                            {
                                                tableData.Add("");
                                                continue;
                                            }
                                        }
                                        else if (binarrayIndex > 0 && binarrayIndex < xItems.Count)
                                        {
                                            double lower = xItems[binarrayIndex - 1];
                                            double upper = xItems[binarrayIndex];

                                            double lowerDiff = requestedFreq - lower;
                                            double upperDiff = upper - requestedFreq;

                                            if (lowerDiff < upperDiff)
                                            {
                                                --binarrayIndex;
                                            }
                                        }
                                    }

                                    // Format "0" rounds the level to a whole number, with no
                                    // decimals.
                                    tableData.Add(yItems[binarrayIndex].ToString("0"));
                                }

                                // One color per row, added after that row's cells.
                                tableContainer1.Colors.Add(Color.FromArgb(test.CurveColor));
                            }
                        }
                    }
                }

                // The 12 header entries match the 12 cells each row contributes to the flat Rows
                // array.
                tableContainer1.ShowCommentRow = false;
                tableContainer1.Header = header.ToArray();
                tableContainer1.Rows = tableData.ToArray();
                tableContainer1.SetAutoSizeOnFirstColumn = true;
            }
            else
            {
                // Placeholder table with one column: a title header and the no-data row.
                tableContainer1.Header = new[] { Properties.Resources.REMDataTable };
                tableContainer1.Rows = new[] { Properties.Resources.NoDataText };
            }
        }

        /// <summary>
        /// Edits SelectedColumns. On OK the settings are saved and the table is rebuilt; on cancel
        /// nothing changes.
        /// </summary>
        protected virtual void DisplayColumnSelector()
        {
            ColumnSelector columnSelector = new ColumnSelector { Columns = ElementSettings.SelectedColumns };

            if (columnSelector.ShowDialog() == DialogResult.OK)
            {
                // InputLevel and RecordedMethod are always added to whatever columns were chosen.
                ElementSettings.SelectedColumns = columnSelector.Columns | REMCommon.REMPrintTable.InputLevel | REMCommon.REMPrintTable.RecordedMethod;
                SetData();
                
                PopulateTable();
            }
        }

        /// <summary>
        /// Draws tableContainer1's labels at their laid-out positions inside rect and records an
        /// ElementInstance item for this piece. An instance number above 1 makes this a
        /// continuation. It draws only if a predecessor item exists and is marked Overflow. Body
        /// labels numbered below the predecessor's ControlIndex are then skipped, so drawing
        /// resumes where the last piece stopped.
        /// </summary>
        protected void Print(Graphics content, Rectangle rect)
        {
            Point titleOffset = new Point(0, 0);
            int minHeight = 0;

            // ControlIndex starts at 0 and counts labels as they are visited; after a break it
            // holds the number of the first label that did not fit.
            ElementInstance.Item currentItemDescriptor = new ElementInstance.Item()
            {
                Guid = this.id,
                EarSide = (int)ElementSettings.EarSide,
                ItemType = this.GetType(),
                InstanceNumber = ElementSettings.InstanceId,
                Settings = (int)ElementSettings.TestTypes,
                Columns = (int)ElementSettings.SelectedColumns,
                Overflow = true
            };

            ElementInstance.Item previousItemDescriptor = ElementInstance.FindPredecessor(currentItemDescriptor);

            // if this isn't the first for this instance, and we've split rows and not overflowed
            if (ElementSettings.InstanceId > 1 && (previousItemDescriptor == null || !previousItemDescriptor.Overflow))
            {
                ElementInstance.AddItem(currentItemDescriptor);
                return; // no point drawing this item
            }

            foreach (Control c in GetControls(tableContainer1))
            {
                if (c is Label)
                {
                    // Example with a 12-cell header: if the first piece stopped at label 40, a
                    // continuation draws labels 1 to 12, skips 13 to 39 and draws from 40 on, in
                    // GetControls order.
                    currentItemDescriptor.ControlIndex += 1;

                    if (previousItemDescriptor != null && currentItemDescriptor.ControlIndex > tableContainer1.Header.Length)
                    {
                        if (currentItemDescriptor.ControlIndex < previousItemDescriptor.ControlIndex)
                        {
                            // The offset becomes minus the skipped label's Y, which lifts the next
                            // drawn body label toward the top of the area.
                            titleOffset = new Point(0, -c.Location.Y);
                            continue;
                        }
                    }
                    else if (previousItemDescriptor != null && currentItemDescriptor.ControlIndex < tableContainer1.Header.Length)
                    {
                        // Tracks the lowest header bottom plus 3 as the line that body rows must
                        // not rise above.
                        minHeight = Math.Max(minHeight, (c.Location.Y + c.Height + 3));
                    }

                    Label l = (Label)c;
                    Point pt = l.Location;
                    pt.Offset(tableContainer1.Location);
                    pt.Offset(rect.Location);

                    if (previousItemDescriptor != null && currentItemDescriptor.InstanceNumber > 1 && currentItemDescriptor.ControlIndex > tableContainer1.Header.Length)
                    {
                        // Body labels lifted by the skip offset are pushed back down to start at
                        // minHeight, below the redrawn header.
                        if ((pt.Y + titleOffset.Y) < minHeight)
                        {
                            titleOffset = new Point(0, minHeight - pt.Y);
                        }
                    }

                    pt.Offset(titleOffset);

                    // The first label whose bottom passes rect.Bottom ends the loop; it and all
                    // later labels are left for a following instance.
                    if ((pt.Y + l.Size.Height) > rect.Bottom)
                    {
                        currentItemDescriptor.Overflow = true;
                        break;
                    }

                    // Any label background other than white prints as light gray.
                    if (l.BackColor != Color.White)
                    {
                        content.FillRectangle(Brushes.LightGray, new Rectangle(pt, l.Size));
                    }

                    Rectangle r = new Rectangle(pt, l.Size);
                    // The outline grows on all four sides by the label's left margin.
                    r.Inflate(l.Margin.Left, l.Margin.Left);
                    content.DrawRectangle(Pens.LightGray, r);

                    // Uses the element's Font, with bold added when either the label's font or the
                    // element's font is bold; the label's own size and family are not used.
                    Font f = new Font(Font, ((l.Font.Bold || Font.Bold) ? Font.Style | FontStyle.Bold : Font.Style));
                    Shapes.DrawText(content, new Rectangle(pt, l.Size), l.Text, f, l.TextAlign, l.ForeColor);
                }
            }

            // Recorded even when every label fit, so that a later instance can find it as its
            // predecessor.
            ElementInstance.AddItem(currentItemDescriptor);
        }

        /// <summary>
        /// Copies the current filter settings into the dialog and copies them back only on OK, then
        /// saves them with SetData; the PrintType setter rebuilds the table in either case.
        /// </summary>
        protected override void DisplayTypeSelector()
        {
            GraphType typeSelector = new GraphType(false, true,false);
            typeSelector.TestTypes = elementSettings.TestTypes;
            typeSelector.EarSide = elementSettings.EarSide;
            typeSelector.CurveView = elementSettings.CurveView;
            typeSelector.TestIndexDirectionality = elementSettings.TestIndexDirectionality;
            typeSelector.TestIndexInputOutput = elementSettings.TestIndexInputOutput;
            typeSelector.TestIndexREAR = elementSettings.TestIndexREAR;
            typeSelector.TestIndexREIG = elementSettings.TestIndexREIG;
            typeSelector.TestIndexREOR = elementSettings.TestIndexREOR;
            typeSelector.TestIndexSpeechmap = elementSettings.TestIndexSpeechmap;

            if (typeSelector.ShowDialog() == DialogResult.OK)
            {
                elementSettings.TestTypes = typeSelector.TestTypes;
                elementSettings.EarSide = typeSelector.EarSide;
                elementSettings.CurveView = typeSelector.CurveView;
                elementSettings.TestIndexDirectionality = typeSelector.TestIndexDirectionality;
                elementSettings.TestIndexInputOutput = typeSelector.TestIndexInputOutput;
                elementSettings.TestIndexREAR = typeSelector.TestIndexREAR;
                elementSettings.TestIndexREIG = typeSelector.TestIndexREIG;
                elementSettings.TestIndexREOR = typeSelector.TestIndexREOR;
                elementSettings.TestIndexSpeechmap = typeSelector.TestIndexSpeechmap;
                SetData();                
            }
        }


        #endregion Methods 
        #region Overrides - free dispose

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components only on an explicit Dispose, then always lets the
            // base class clean up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Component Designer generated code

        //<summary> 
        //Required method for Designer support - do not modify 
        //the contents of this method with the code editor.
        //</summary> 
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUIDataTable));
            this.tableContainer1 = new ZALNERO.REM.REMTestUIPrint.UI.TableContainer();
            this.SuspendLayout();
            // 
            // tableContainer1
            // 
            resources.ApplyResources(this.tableContainer1, "tableContainer1");
            this.tableContainer1.Header = null;
            this.tableContainer1.Name = "tableContainer1";
            this.tableContainer1.Rows = null;
            this.Controls.Add(this.tableContainer1);
            // 
            // PrintUITable
            // 
            this.Name = "PrintUITable";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion
    }
}
