/*
 * Renders a table of test curve information as a print element: test sets from the inherited
 * session data are filtered by test type, ear side and a per-type index into TestDataList, and
 * tableContainer1 is then built from that list. Setting PrintType acts as a menu command. It opens
 * a dialog or changes a setting in ElementSettings, then refreshes the data or the table. Print
 * paints the container's labels onto a Graphics. It records an ElementInstance item so that a
 * later instance can continue from the label where an earlier one ran out of space.
 * PopulateTestData must run before PopulateTable, since the table reads only TestDataList.
 */
namespace ZALNERO.REM.REMTestUIPrint
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Drawing;
    using ZenveNo.GeneralSuiteAndModuleInterface;
    using ZenveNo.PrintWizard;
    using ZenveNo.DatabaseInterface;
    using ZenveNo.UI;
    using ZALNERO.REM.REMTestUIPrint.UI;
    using ZALNERO.REM.TestData;
    using REMCommon;

    /// <summary>
    /// The print user interface table.
    /// </summary>
    public class PrintUITable : PrintElementBase, IPrintable
    {
        /// <summary>
        /// The default type.
        /// </summary>
        private const string defaultType = "Curve Infomation";

        /// <summary>
        /// The format text.
        /// </summary>
        private const string formatText = "FormatText";

        /// <summary>
        /// The print element name.
        /// </summary>
        private const string printElementName = "Table";
        
        /// <summary>
        /// The rotate text.
        /// </summary>
        private const string rotateText = "Rotate";

        /// <summary>
        /// The select types.
        /// </summary>
        private const string selectTypes = "SelectTypes";

        /// <summary>
        /// The select columns.
        /// </summary>
        private const string selectColumns = "SelectColumns";

        /// <summary>
        /// The toggle border.
        /// </summary>
        private const string toggleBorder = "Border";

        /// <summary>
        /// The sequence.
        /// </summary>
        private const string sequence = "Sequence";

        /// <summary>
        /// The id.
        /// </summary>
        private readonly Guid id = Guid.NewGuid();

        /// <summary>
        /// The components.
        /// </summary>
        private readonly System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintUITable"/> class.
        /// </summary>
        public PrintUITable(IEnumerable<ISession> currentSessions)
            : this()
        {
            // InitializeComponent has to come first because PopulateTable writes to
            // tableContainer1, which is only created there; the chained parameterless constructor
            // has already set up the print types.
            this.InitializeComponent();
            // The order is sessions, then test data filtered from them, then the table rows built
            // from that filtered data.
            PopulateSessions(currentSessions);
            PopulateTestData();
            PopulateTable();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintUITable"/> class.
        /// </summary>
        public PrintUITable()
        {
            this.PrintName = printElementName;            
            this.PrintDisplayName = Properties.Resources.REMTable;

            // The setter of PrintType below handles every name here except defaultType; selecting
            // any of the others runs an action.
            this.SetPrintTypes = new PageElementTypeCollection(
                new[]
                {
                    new PageElementType(defaultType, Properties.Resources.REMTable, true),                    
                    new PageElementType(selectTypes, Properties.Resources.SelectTypes, false),                    
                    new PageElementType(selectColumns, Properties.Resources.SelectColumns, false),
                    new PageElementType(formatText, Properties.Resources.FormatText, false),                    
                    new PageElementType(toggleBorder, Properties.Resources.Border, false),
                    new PageElementType(rotateText, Properties.Resources.Rotate, false),
                    new PageElementType(sequence, Properties.Resources.SelectSequence, false),
                });

            // The value is assigned through base rather than through this class's PrintType
            // setter, so no dialog or setting change runs during construction.
            base.PrintType = this.GetPrintTypes[0];            
        }

        /// <summary>
        /// Gets or sets the print settings.
        /// </summary>
        public new string PrintSettings
        {
            get
            {
                return base.PrintSettings;
            }

            set
            {
                // GetData is only called when the settings text actually changes, but the test
                // data and table are rebuilt on every assignment, even of the same value.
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
        /// Gets or sets the print type.
        /// </summary>
        public new PageElementType PrintType
        {
            get
            {
                return base.PrintType;
            }

            set
            {
                if (value != null)
                {
                    // The chosen type is never stored, so base.PrintType keeps its value. A null
                    // value, defaultType or any unlisted name does nothing.
                    switch (value.Name)
                    {
                        case selectTypes:
                            // The type dialog changes the filter settings, so the test list must
                            // be re-filtered before the table is rebuilt from it.
                            this.DisplayTypeSelector();
                            this.PopulateTestData();
                            this.PopulateTable();
                            break;
                        case selectColumns:
                            // No rebuild is needed here because DisplayColumnSelector rebuilds the
                            // table itself, and only when the dialog is confirmed.
                            this.DisplayColumnSelector();
                            break;
                        case toggleBorder:
                            this.ElementSettings.Border = !this.ElementSettings.Border;
                            this.SetData();
                            break;
                        case formatText:
                            this.DisplayFormatDialog();
                            this.PopulateTable();
                            break;
                        case rotateText:
                            // Rotation cycles in quarter turns: 0, 90, 180, 270, then 270 + 90 =
                            // 360, which resets to 0.
                            this.ElementSettings.Rotation += 90;
                            if (this.ElementSettings.Rotation >= 360)
                            {
                                this.ElementSettings.Rotation = 0;
                            }

                            this.SetData();
                            break;
                        case sequence:
                            this.DisplaySequenceDialog();
                            this.PopulateTable();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The print.
        /// </summary>
        /// <param name="content">
        /// The content.
        /// </param>
        /// <param name="controlRef">
        /// The control ref.
        /// </param>
        /// <param name="designMode">
        /// The design mode.
        /// </param>
        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            // Anti-aliasing is set for both text and shapes before anything is drawn, so table
            // text and cell outlines are smoothed.
            content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // The rectangle is passed by reference to Shapes.Rotate, so the size compared below is
            // whatever that call leaves in it.
            var rect = Rectangle.Truncate(controlRef.PrintBounds);
            Shapes.Rotate(content, ref rect, this.ElementSettings.Rotation);
            // The control is resized only when its size differs from the print area, which avoids
            // a redundant assignment on repeated prints.
            if (this.Size != rect.Size)
            {
                this.Size = rect.Size;
            }

            this.Print(content, rect);

            // The border is drawn after the cells so that it sits on top of them.
            if (this.ElementSettings.Border)
            {
                PrintElementBase.DrawBorder(content, rect);
            }
        }

        /// <summary>
        /// The display sequence dialog.
        /// </summary>
        private void DisplaySequenceDialog()
        {
            // The dialog starts from the current InstanceId, which Print uses to decide whether
            // this element continues an earlier instance.
            var dlg = new ZALNERO.HIT.HITTestUIPrint.UI.SequenceSelector { Sequence = this.ElementSettings.InstanceId };

            var result = dlg.ShowDialog(this);

            if (result == DialogResult.OK)
            {
                // On cancel the instance number and the stored settings are left untouched.
                this.ElementSettings.InstanceId = dlg.Sequence;
                this.SetData();
            }
        }

        /// <summary>
        /// The populate test data.
        /// </summary>
        private void PopulateTestData()
        {
            // With no session data the method returns without clearing TestDataList, so any
            // earlier contents stay in place.
            if (this.SessionDataList == null)
            {
                return;
            }

            this.TestDataList.Clear();

            var countREOR = 0;
            var countREAR = 0;
            var countREIG = 0;
            var countREOL = 0;
            var countDIR = 0;
            var countREFL = 0;
            foreach (var sessionData in this.SessionDataList)
            {
                foreach (var testSet in sessionData.TestDataSets)
                {
                    // TestTypes acts as a bit mask, so a set passes when its type shares at least
                    // one bit with the selected types.
                    if ((testSet.TestType & this.ElementSettings.TestTypes) != REMTestType.Undef)
                    {
                        var skip = false;
                        // A TestIndex of 0 keeps every set of that type. A value of n keeps only
                        // the n-th set of that type, counted across all sessions in order. For
                        // example, TestIndexREAR = 2 keeps only the second REAR set. Only sets
                        // that pass the type filter are counted. InputOutput uses the input/output index,
                        // Directionality the directionality index and SpeechMap the speechmap index.
                        switch (testSet.TestType)
                        {
                            case REMTestType.REOR:
                                countREOR += 1;
                                if (this.elementSettings.TestIndexREOR != 0 && this.elementSettings.TestIndexREOR != countREOR)
                                {
                                    skip = true;
                                }

                                break;
                            case REMTestType.REAR:
                                countREAR += 1;
                                if (this.elementSettings.TestIndexREAR != 0 && this.elementSettings.TestIndexREAR != countREAR)
                                {
                                    skip = true;
                                }

                                break;
                            case REMTestType.REIG:
                                countREIG += 1;
                                if (this.elementSettings.TestIndexREIG != 0 && this.elementSettings.TestIndexREIG != countREIG)
                                {
                                    skip = true;
                                }

                                break;
                            case REMTestType.InputOutput:
                                countREOL += 1;
                                if (this.elementSettings.TestIndexInputOutput != 0 && this.elementSettings.TestIndexInputOutput != countREOL)
                                {
                                    skip = true;
                                }

                                break;
                            case REMTestType.Directionality:
                                countDIR += 1;
                                if (this.elementSettings.TestIndexDirectionality != 0 && this.elementSettings.TestIndexDirectionality != countDIR)
                                {
                                    skip = true;
                                }

                                break;
                            case REMTestType.SpeechMap:
                                countREFL += 1;
                                if (this.elementSettings.TestIndexSpeechmap != 0 && this.elementSettings.TestIndexSpeechmap != countREFL)
                                {
                                    skip = true;
                                }

                                break;
                        }

                        // Sets whose type matches none of the six cases above are never skipped by
                        // index.
                        if (!skip)
                        {
                            foreach (var test in testSet.Tests)
                            {
                                // EarSide.Both keeps every test in the set; any other setting
                                // keeps only tests recorded for that same side.
                                if (this.ElementSettings.EarSide == EarSide.Both)
                                {
                                    this.TestDataList.Add(test);
                                }
                                else if (this.ElementSettings.EarSide == test.EarSide)
                                {
                                    this.TestDataList.Add(test);
                                }
                            }
                        }
                    }
                }
            }   
        }

        /// <summary>
        /// The populate table.
        /// </summary>
        private void PopulateTable()
        {
            // When the list is empty rather than null, a placeholder header and a single
            // NoDataText row are shown instead.
            if (this.TestDataList == null)
            {
                return;
            }

            if (this.TestDataList.Count > 0)
            {
                // Each call below overwrites header through its out parameter, so the table uses
                // the header of the last visible test. If every test is hidden, both header and
                // rows stay empty.
                var header = new List<string>();
                var rows = new List<string>();
                this.tableContainer1.Colors.Clear();

                foreach (var test in this.TestDataList)
                {
                    if (!test.HideCurve)
                    {
                        test.GetCurveInformationForPrint(this.ElementSettings.SelectedColumns, out header, out var row);
                        rows.AddRange(row);

                        // Colours are added only for tests that are not hidden, two entries per
                        // test, so the colour list follows the same tests that contributed rows.
                        this.tableContainer1.Colors.Add(Color.FromArgb(test.CurveColor));
                        this.tableContainer1.Colors.Add(Color.FromArgb(test.CurveColor));
                    }
                }

                this.tableContainer1.Header = header.ToArray();
                this.tableContainer1.Rows = rows.ToArray();
            }
            else
            {
                this.tableContainer1.Header = new[] { Properties.Resources.REMTable };
                this.tableContainer1.Rows = new[] { Properties.Resources.NoDataText };
            }
        }

        /// <summary>
        /// The display column selector.
        /// </summary>
        protected virtual void DisplayColumnSelector()
        {
            // The dialog starts from the currently selected columns.
            var columnSelector = new ColumnSelector
            {
                Columns = this.ElementSettings.SelectedColumns
            };

            // A cancelled dialog leaves the column selection and the table unchanged.
            if (columnSelector.ShowDialog() == DialogResult.OK)
            {
                // Frequency and Name are always added back, so the user cannot remove them.
                this.ElementSettings.SelectedColumns = columnSelector.Columns | REMPrintTable.Frequency | REMPrintTable.Name;
                this.SetData();
                this.PopulateTable();
            }
        }

        /// <summary>
        /// The display type selector.
        /// </summary>
        protected override void DisplayTypeSelector()
        {
            // The dialog is preloaded with all nine filter settings so that the user edits the
            // current state rather than defaults.
            var graphSelector = new GraphType(true, false, false) { TestTypes = this.elementSettings.TestTypes, EarSide = this.elementSettings.EarSide, CurveView = this.elementSettings.CurveView, TestIndexDirectionality = this.elementSettings.TestIndexDirectionality, TestIndexInputOutput = this.elementSettings.TestIndexInputOutput, TestIndexREAR = this.elementSettings.TestIndexREAR, TestIndexREIG = this.elementSettings.TestIndexREIG, TestIndexREOR = this.elementSettings.TestIndexREOR, TestIndexSpeechmap = this.elementSettings.TestIndexSpeechmap };
            // The settings are copied back only on OK. The table is not rebuilt here: the
            // PrintType setter re-filters the test data and rebuilds the table after this call
            // returns.
            if (graphSelector.ShowDialog() == DialogResult.OK)
            {
                this.elementSettings.TestTypes = graphSelector.TestTypes;
                this.elementSettings.EarSide = graphSelector.EarSide;
                this.elementSettings.CurveView = graphSelector.CurveView;
                this.elementSettings.TestIndexDirectionality = graphSelector.TestIndexDirectionality;
                this.elementSettings.TestIndexInputOutput = graphSelector.TestIndexInputOutput;
                this.elementSettings.TestIndexREAR = graphSelector.TestIndexREAR;
                this.elementSettings.TestIndexREIG = graphSelector.TestIndexREIG;
                this.elementSettings.TestIndexREOR = graphSelector.TestIndexREOR;
                this.elementSettings.TestIndexSpeechmap = graphSelector.TestIndexSpeechmap;
                this.SetData();
            }
        }

        /// <summary>
        /// The print.
        /// </summary>
        /// <param name="content">
        /// The content.
        /// </param>
        /// <param name="rect">
        /// The rect.
        /// </param>
        protected void Print(Graphics content, Rectangle rect)
        {
            // offset shifts labels vertically when an earlier instance has already printed some
            // rows. pos tracks the lowest header bottom plus a 3-pixel gap, below which continued
            // rows must start.
            var offset = new Point(0, 0);

            var pos = 0;

            // ControlIndex is incremented once per label below, so after the loop it holds the
            // index of the last label reached. Together with the overflow flag, it tells a later
            // instance where to resume.
            var item = new ElementInstance.Item
                           {
                               Guid = this.id,
                               EarSide = (int)this.ElementSettings.EarSide,
                               ItemType = this.GetType(),
                               InstanceNumber = this.ElementSettings.InstanceId,
                               Settings = (int)this.ElementSettings.TestTypes,
                               Columns = (int)this.ElementSettings.SelectedColumns,
                               Overflow = true,
                           };
            // An earlier recorded item for this element is looked up here. Its ControlIndex marks
            // the label at which that instance stopped.
            var predecessor = ElementInstance.FindPredecessor(item);

            // Instances numbered above 1 draw nothing unless an earlier instance exists and
            // overflowed. They still record their item so that any later instance can find it.
            if (this.ElementSettings.InstanceId > 1)
            {
                if (predecessor == null || !predecessor.Overflow)
                {
                    ElementInstance.AddItem(item);
                    return;
                }
            }

            // Labels are counted from 1. Indices up to Header.Length are treated as header cells
            // and are redrawn by every instance.
            foreach (var control in PrintElementBase.GetControls(this.tableContainer1))
            {
                if (control is ZenveNo.UI.Label)
                {
                    item.ControlIndex += 1;

                    // Data labels below the predecessor's stop index were already printed and are
                    // skipped. offset is set to minus the skipped label's Y, so the next label
                    // moves up into its place; for example, a skipped label at Y = 200 makes a
                    // following label at Y = 220 draw 20 pixels from the top.
                    if (predecessor != null && item.ControlIndex > this.tableContainer1.Header.Length)
                    {
                        if (item.ControlIndex < predecessor.ControlIndex)
                        {
                            offset = new Point(0, -control.Location.Y);
                            continue;
                        }
                    }

                    // Only header labels with an index strictly below Header.Length push pos down
                    // to their bottom edge plus 3 pixels.
                    if (predecessor != null && item.ControlIndex < this.tableContainer1.Header.Length)
                    {
                        pos = Math.Max(pos, control.Location.Y + control.Height + 3);
                    }

                    var label = (ZenveNo.UI.Label)control;

                    var start = label.Location;
                    start.Offset(this.tableContainer1.Location);
                    start.Offset(rect.Location);

                    // When a continued data row would land above pos, offset pushes it down to
                    // pos; for example, pos = 40 and start.Y = 25 give an offset of 15.
                    if (predecessor != null && item.InstanceNumber > 1 && item.ControlIndex > this.tableContainer1.Header.Length && start.Y + offset.Y < pos)
                    {
                        offset = new Point(0, pos - start.Y);
                    }

                    start.Offset(offset);

                    // The first label that would cross the bottom edge stops drawing, and its
                    // index stays in ControlIndex. If it is label 12, the next instance redraws
                    // the header, skips data labels below 12 and starts again at label 12.
                    if (start.Y + label.Size.Height > rect.Bottom)
                    {
                        item.Overflow = true;
                        break;
                    }

                    // Cells whose background is not white are shaded light gray.
                    if (label.BackColor != Color.White)
                    {
                        content.FillRectangle(Brushes.LightGray, new Rectangle(start, label.Size));
                    }

                    var paddingRect = new Rectangle(start, label.Size);

                    var padding = label.Margin;

                    // The outline grows by the label's left margin on every side; a margin of 2
                    // turns a 100×20 cell into a 104×24 outline.
                    paddingRect.Inflate(padding.Left, label.Margin.Left);

                    content.DrawRectangle(Pens.LightGray, paddingRect);
                    // Text uses the element's font family and size, and is bold if either the
                    // label's font or the element's font is bold.
                    var font = new Font(this.Font, (label.Font.Bold || this.Font.Bold) ? this.Font.Style | FontStyle.Bold : this.Font.Style);
                    Shapes.DrawText(content, new Rectangle(start, label.Size), label.Text, font, label.TextAlign, label.ForeColor, System.Drawing.Text.HotkeyPrefix.None);
                }
            }

            // The item is recorded whether or not the table overflowed, so any following instance
            // can find where this one stopped.
            ElementInstance.AddItem(item);
        }

        #region Component Designer generated code
        /// <summary>
        /// The dispose.
        /// </summary>
        /// <param name="disposing">
        /// The disposing.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, not when called from a
            // finalizer.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            // The base class is always given the chance to release its own resources, whichever
            // path was taken above.
            base.Dispose(disposing);
        }

        /// <summary>
        /// The initialize component.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUITable));
            this.tableContainer1 = new ZALNERO.REM.REMTestUIPrint.UI.TableContainer();
            this.SuspendLayout();
            // 
            // tableContainer1
            // 
            resources.ApplyResources(this.tableContainer1, "tableContainer1");
            this.tableContainer1.Header = null;
            this.tableContainer1.Name = "tableContainer1";
            this.tableContainer1.Rows = null;
            // 
            // PrintUITable
            // 
            this.Controls.Add(this.tableContainer1);
            this.Name = "PrintUITable";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The tables.
        /// </summary>
        private ZALNERO.REM.REMTestUIPrint.UI.TableContainer tableContainer1;
        #endregion
    }
}
