using System;
using ZenveNo.PrintWizard;
using System.Collections.Generic;
using ZenveNo.DatabaseInterface;
using System.Windows.Forms;
using ZenveNo.UI;
using System.Drawing;
using ZenveNo.UI.Logic;
using System.ComponentModel;
using ZALNERO.HIT.HITCommon;
using ZALNERO.HIT.HITTestUIPrint.UI;
using ZALNERO.HIT.HITTestUIPrint.Data;
using ZALNERO.HIT.HITTestUIPrint.Properties;
using ZALNERO.HIT.TestData;

namespace ZALNERO.HIT.HITTestUIPrint
{
    /// <summary>
    /// An object to represent a print table
    /// </summary>
    public class PrintUITable : PrintElementBase
    {
        /// <summary>
        /// Constant for the default print element type
        /// </summary>
        private const string defaultType = "HIT Table";

        /// <summary>
        /// Constant for the print element type SelectTypes
        /// </summary>
        private const string selectTypes = "SelectTypes";

        /// <summary>
        /// Constant for the TAGTable print elemennt type toggleBorder
        /// </summary>
        private const string toggleBorder = "Border";

        /// <summary>
        /// Constant for the TAGTable print elemennt name Table
        /// </summary>
        private const string printElementName = "Table";

        /// <summary>
        /// Constant for the TAGTable print elemennt type fomatText
        /// </summary>
        private const string formatText = "FormatText";

        /// <summary>
        /// Constant for the TAGTable print elemennt type rotateText
        /// </summary>
        private const string rotateText = "Rotate";

        /// <summary>
        /// Constant for the print element type SelectColumns
        /// </summary>
        private const string selectColumns = "SelectColumns";

        /// <summary>
        /// A Constant with the Sequence type
        /// </summary>
        private const string sequence = "Sequence";

        /// <summary>
        /// The Element id of the table element
        /// </summary>
        private readonly Guid id;

        /// <summary>
        /// A List that stores all the test data the user has selected
        /// </summary>
        private readonly List<ZALNERO.HIT.TestData.TestData> testDataList;

        /// <summary>
        /// A Dictionary that translates an enum into a user readable string
        /// </summary>
        private readonly Dictionary<HITTestTypes, string> tagTestTypeDictionary = new Dictionary<ZALNERO.HIT.HITCommon.HITTestTypes, string>();

        /// <summary>
        /// Initializes a new instance of the PrintUITable class.
        /// </summary>
        /// <param name="currentSessions">
        /// Session data to print.
        /// </param>
        public PrintUITable(IEnumerable<ZenveNo.DatabaseInterface.ISession> currentSessions)
            : this()
        {
            this.PopulateSessions(currentSessions);
            this.testDataList = new List<ZALNERO.HIT.TestData.TestData>();
            this.PopulateTestData();
            this.PopulateTable();
        }

        /// <summary>
        /// Initializes a new instance of the PrintUITable class.
        /// </summary>
        public PrintUITable()
        {
            InitializeComponent();
            this.InitDictionary();
            this.PrintName = PrintUITable.printElementName;
            this.id = System.Guid.NewGuid();
            this.PrintDisplayName = Resources.HITTable;
            this.SetPrintTypes = new PageElementTypeCollection(
                new PageElementType[]
                    {
                    new PageElementType(PrintUITable.defaultType, Resources.HITTable, true),
                    new PageElementType(PrintUITable.selectTypes, Resources.SelectTypes),
                    new PageElementType(PrintUITable.selectColumns, Resources.SelectColumns),
                    new PageElementType(PrintUITable.formatText, Resources.FormatText),
                    new PageElementType(PrintUITable.toggleBorder, Resources.ToggleBorder),
                    new PageElementType(PrintUITable.rotateText, Resources.Rotate),
                    new PageElementType(PrintUITable.sequence, Resources.SelectSequence),
                    });
            base.PrintType = this.GetPrintTypes[0];
        }

        /// <summary>
        /// Gets or sets the settings for the Table element.
        /// </summary>
        public override string PrintSettings
        {
            get
            { return base.PrintSettings; }
            set
            {
                if (value != base.PrintSettings)
                {
                    base.PrintSettings = value;
                    this.GetData();
                }
                this.PopulateTestData();
                this.PopulateTable();
            }
        }

        /// <summary>
        /// Provides the main selector for the Print method.
        /// </summary>
        public override PageElementType PrintType
        {
            get
            { return base.PrintType; }
            set
            {
                if (value == null)
                    return;
                switch (value.Name)
                {
                    case PrintUITable.selectTypes:
                        this.DisplayTypeSelector();
                        break;

                    case PrintUITable.selectColumns:
                        this.DisplayColumnSelector();
                        break;

                    case PrintUITable.toggleBorder:
                        this.ElementSettings.Border = !this.ElementSettings.Border;
                        this.SetData();
                        break;

                    case PrintUITable.formatText:
                        this.DisplayFormatDialog();
                        this.PopulateTable();
                        break;

                    case PrintUITable.rotateText:
                        this.ElementSettings.Rotation += 90;
                        if (this.ElementSettings.Rotation >= 360)
                        { this.ElementSettings.Rotation = 0; }
                        this.SetData();
                        break;
                    case PrintUITable.sequence:
                        this.DisplaySequenceDialog();
                        this.PopulateTable();
                        break;
                }
            }
        }

        /// <summary>
        /// Prints the contents of the TAGTable to the specified graphics surface.
        /// </summary>
        /// <param name="content">
        /// Defines the context to be printed on.
        /// </param>
        /// <param name="controlRef">Defines a reference to the control object
        /// making the request. This reference can be used to access the
        /// printable bounds, control container, etc.</param>
        /// <param name="designMode">Defines the designMode. If not set, the content is only
        /// stretched to the width of the page.</param>
        public override void Print(Graphics content, ZenveNo.PrintWizard.IControl controlRef, bool designMode)
        {
            content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            Rectangle rectangle = Rectangle.Truncate(controlRef.PrintBounds);
            ZenveNo.UI.Shapes.Rotate(content, ref rectangle, ElementSettings.Rotation);
            if (this.Size != rectangle.Size)
                this.Size = rectangle.Size;
            this.Print(content, rectangle);
            if (this.ElementSettings.Border)
            { DrawBorder(content, rectangle); }
        }

        private void DisplaySequenceDialog()
        {
            var sequence = new SequenceSelector
            {
                Sequence = ElementSettings.InstanceId
            };
            var result = sequence.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                ElementSettings.InstanceId = sequence.Sequence;
                SetData();
            }
        }

        /// <summary>
        /// Display form to select the units.
        /// </summary>
        protected override void DisplayTypeSelector()
        {
            var typeSelector = new TableType
            {
                TestTypes = ElementSettings.TestTypes,
                EarSide = ElementSettings.EarSide
            };
            if (typeSelector.ShowDialog() == DialogResult.OK)
            {
                ElementSettings.TestTypes = typeSelector.TestTypes;
                ElementSettings.EarSide = typeSelector.EarSide;
                SetData();
                this.PopulateTestData();
                this.PopulateTable();
            }
        }

        /// <summary>
        /// Populate testDataList with data from the selected sessions and
        /// test types and ear sides.
        /// </summary>
        private void PopulateTestData()
        {
            if (this.SessionDataList == null)
                return;
            this.testDataList.Clear();
            foreach (var currentTest in this.SessionDataList)
            {
                foreach (TestDataSet testData in currentTest.TestDataSets)
                {
                    if ((testData.TestType & this.ElementSettings.TestTypes) != 0)
                    {
                        foreach (ZALNERO.HIT.TestData.TestData currentDataset in testData.Tests)
                        {
                            if (ElementSettings.EarSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Both)
                            {
                                this.testDataList.Add(currentDataset);
                            }
                            else if (ElementSettings.EarSide == currentDataset.EarSide)
                            {
                                this.testDataList.Add(currentDataset);
                            }
                        }
                    }
                } // End of for each currentDataSet
            } // End of for each currentSession
        }

        /// <summary>
        /// Populate the test data to the display.
        /// </summary>
        private void PopulateTable()
        {
            if (this.testDataList == null)
                return;
            if (this.testDataList.Count > 0)
            {
                List<string> headerData = new List<string>();
                List<string> rowDataList = new List<string>();
                List<string> rowData;
                this.tableContainer1.Colors.Clear();
                foreach (ZALNERO.HIT.TestData.TestData currentData in this.testDataList)
                {
                    if (!currentData.HideCurve)
                    {
                        currentData.GetCurveInformationForPrint((ElementSettings.SelectedColumns), out headerData, out rowData);
                        rowDataList.AddRange(rowData);
                        this.tableContainer1.Header = headerData.ToArray();
                        this.tableContainer1.Colors.Add(System.Drawing.Color.FromArgb(currentData.CurveColor));
                        this.tableContainer1.Colors.Add(System.Drawing.Color.FromArgb(currentData.CurveColor));
                    }
                }
                this.tableContainer1.Header = headerData.ToArray();
                this.tableContainer1.Rows = rowDataList.ToArray();
            }
            else
            {
                string typeHeader;
                if (!this.tagTestTypeDictionary.TryGetValue(this.ElementSettings.TestTypes, out typeHeader))
                    typeHeader = this.ElementSettings.TestTypes.ToString();
                this.tableContainer1.Header = new[] { typeHeader };
                this.tableContainer1.Rows = new[] {Resources.NoDataText};
            }
        }

        /// <summary>
        /// Display a form for the user to select which columns to print.
        /// </summary>
        protected virtual void DisplayColumnSelector()
        {
            var columnSelector = new ColumnSelector
            {
                Columns = ElementSettings.SelectedColumns
            };
            if (columnSelector.ShowDialog() == DialogResult.OK)
            {
                ElementSettings.SelectedColumns = columnSelector.Columns | HITPrintTable.Frequency | HITPrintTable.CurveType;
                SetData();
                this.PopulateTable();
            }
        }

        /// <summary>
        /// Reads the element settings from the print settings and refreshes the table.
        /// </summary>
        protected override void GetData()
        {
            this.ElementSettings = (HITPrintSettings)Serializer.XmlDeserialize(this.PrintSettings, typeof(HITPrintSettings));
            if (ElementSettings.Font != null)
            {
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(System.Drawing.Font));
                this.Font = (System.Drawing.Font)converter.ConvertFromString(ElementSettings.Font);
            }
            this.PopulateTestData();
            this.PopulateTable();
        }

        /// <summary>
        /// Executes all necessary instructions for creating a printed representation
        /// of the print object.
        /// </summary>
        protected void Print(Graphics content, Rectangle rect)
        {
            Point pivot = new Point(0, 0);
            int moved = 0;
            ZenveNo.PrintWizard.ElementInstance.Item item = new ElementInstance.Item
            {
                Guid = this.id,
                EarSide = (int)this.ElementSettings.EarSide,
                ItemType = this.GetType(),
                InstanceNumber = this.ElementSettings.InstanceId,
                Settings = (int)this.ElementSettings.TestTypes,
                Columns = (int)this.ElementSettings.SelectedColumns,
                Overflow = true
            };
            ZenveNo.PrintWizard.ElementInstance.Item previous = ZenveNo.PrintWizard.ElementInstance.FindPredecessor(item);

            ///Cancels the method if the item was moved to the new page
            if (this.ElementSettings.InstanceId > 1)
            {
                if (previous == null || previous.Overflow == false)
                {
                    ZenveNo.PrintWizard.ElementInstance.AddItem(item);
                    return;
                }
            }

            foreach (Control control in GetControls(this.tableContainer1))
            {
                if (control is ZenveNo.UI.Label)
                {
                    item.ControlIndex++;

                    /// Checks if the item should be skipped, since it belongs to the previous printout.
                    /// Only for table headers, since for the last column the headers are double and the
                    /// following part does not work.
                    if (previous != null && item.ControlIndex > this.tableContainer1.Header.Length)
                    {
                        if (item.ControlIndex < previous.ControlIndex)
                        {
                            pivot = new Point(0, -control.Location.Y);
                            continue;
                        }
                    }

                    ///Calsulates the quiet space which is used for the new page
                    else if (previous != null && item.ControlIndex < this.tableContainer1.Header.Length)
                    {
                        moved = Math.Max(moved, control.Location.Y + control.Height + 3);
                    }
                    ZenveNo.UI.Label l = (ZenveNo.UI.Label)control;
                    Point pt = l.Location;
                    pt.Offset(tableContainer1.Location);
                    pt.Offset(rect.Location);
                    if (previous != null && item.InstanceNumber > 1 && item.ControlIndex > this.tableContainer1.Header.Length && pt.Y + pivot.Y < moved)
                        pivot = new Point(0, moved - pt.Y);
                    pt.Offset(pivot);
                    if (pt.Y + l.Size.Height > rect.Bottom)
                    {
                        item.Overflow = true;
                        break;
                    }
                    if (l.BackColor != Color.White)
                        content.FillRectangle(Brushes.LightGray, new Rectangle(pt, l.Size));
                    Rectangle border = new Rectangle(pt, l.Size);
                    border.Inflate(l.Margin.Left, l.Margin.Left);
                    content.DrawRectangle(Pens.LightGray, border);
                    Font fnt = new Font(Font, l.Font.Bold || Font.Bold ? Font.Style | FontStyle.Bold : Font.Style);
                    ZenveNo.UI.Shapes.DrawText(content, new Rectangle(pt, l.Size), l.Text, fnt, l.TextAlign, l.ForeColor, System.Drawing.Text.HotkeyPrefix.None);
                    continue;
                }
            }
            ///To add the item to the database
            ZenveNo.PrintWizard.ElementInstance.AddItem(item);
        }

        /// <summary>
        /// Method to initialize the Dictionary
        /// </summary>
        private void InitDictionary()
        {
            tagTestTypeDictionary.Add(HITTestTypes.Undefined, HITCommon.Properties.Resource.textUndefined);
            tagTestTypeDictionary.Add(HITTestTypes.AttackRecoveryTime, HITCommon.Properties.Resource.textTestAttackRecoveryTime);
            tagTestTypeDictionary.Add(HITTestTypes.BatteryCurrentDrain, HITCommon.Properties.Resource.textTestBatteryDrain);
            tagTestTypeDictionary.Add(HITTestTypes.Directionality, HITCommon.Properties.Resource.textTestDirectionality);
            tagTestTypeDictionary.Add(HITTestTypes.EquivalentInputNoise, HITCommon.Properties.Resource.textTestEquivalentInputNoise);
            tagTestTypeDictionary.Add(HITTestTypes.GainCurve, HITCommon.Properties.Resource.textTestGainCurve);
            tagTestTypeDictionary.Add(HITTestTypes.HarmonicDistortion, HITCommon.Properties.Resource.textTestHarmonicDistortion);
            tagTestTypeDictionary.Add(HITTestTypes.InputOutput, HITCommon.Properties.Resource.textTestInputOutput);
            tagTestTypeDictionary.Add(HITTestTypes.IntermodulationDistortion, HITCommon.Properties.Resource.textTestIntermodulationDistortion);
            tagTestTypeDictionary.Add(HITTestTypes.Pause, HITCommon.Properties.Resource.textTestPause);
            tagTestTypeDictionary.Add(HITTestTypes.ReferenceTestGain, HITCommon.Properties.Resource.textTestReferenceTestGain);
            tagTestTypeDictionary.Add(HITTestTypes.ResponseCurve, HITCommon.Properties.Resource.textTestResponseCurve);
            tagTestTypeDictionary.Add(HITTestTypes.SingleFrequency, HITCommon.Properties.Resource.textTestSingleFrequency);
            tagTestTypeDictionary.Add(HITTestTypes.ResponseGainInputOutput, HITCommon.Properties.Resource.textResponseGainInputOutput);
            tagTestTypeDictionary.Add(HITTestTypes.FullOnGain, HITCommon.Properties.Resource.textFullOnGain);
            tagTestTypeDictionary.Add(HITTestTypes.CoilFullOnGain, HITCommon.Properties.Resource.textCoilFullOnGain);
            tagTestTypeDictionary.Add(HITTestTypes.CoilHarmonicDistortion, HITCommon.Properties.Resource.textCoilHarmonicDistortion);
            tagTestTypeDictionary.Add(HITTestTypes.OSPL90, HITCommon.Properties.Resource.textOSPL90);
            tagTestTypeDictionary.Add(HITTestTypes.CoilResponseCurve, HITCommon.Properties.Resource.textCoilResponseCurve);
            tagTestTypeDictionary.Add(HITTestTypes.Delay, HITCommon.Properties.Resource.textDelayCurve);
        }

        #region Designer Code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private readonly System.ComponentModel.IContainer components;

        /// <summary>
        /// The container that lays out the table cells
        /// </summary>
        private ZALNERO.HIT.HITTestUIPrint.UI.TableContainer tableContainer1;

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUITable));
            this.tableContainer1 = new ZALNERO.HIT.HITTestUIPrint.UI.TableContainer();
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
