/*
 * Builds and prints the curve information of the combined test type as two stacked text tables.
 * PopulateTable fills both tables from the sessions when sessions, settings, columns or the text
 * format change. Print only draws what was filled, putting the input/output table below the
 * response table. The shown columns come from the element settings, and each test adds its curve
 * colour to its table.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using REMCommon;
using ZALNERO.REM.REMTestUIPrint.Properties;
using ZALNERO.REM.REMTestUIPrint.UI;
using ZALNERO.REM.TestData;

namespace ZALNERO.REM.REMTestUIPrint
{
    /// <summary>
    /// Prints the curve information of the combined response/gain/input-output tests: one row
    /// per shown curve (the chosen columns), in the curve's colour; the response curves in one
    /// table and the input/output curves, which have other columns, in a second one below.
    /// </summary>
    public class PrintUIResponseGainIOTable : PrintElementBase, IPrintable
    {
        private const string defaultType = "ResponseGainIOTable";
        private const string formatText = "FormatText";
        private const string printElementName = "Table";
        private const string rotateText = "Rotate";
        private const string selectColumns = "SelectColumns";
        private const string toggleBorder = "Border";

        /// <summary>
        /// Both tables are child controls filling the element. Print draws their contents itself,
        /// one below the other.
        /// </summary>
        private readonly TableContainer tableResponse = new TableContainer();
        private readonly TableContainer tableInputOutput = new TableContainer();

        public PrintUIResponseGainIOTable()
        {
            PrintName = printElementName;
            PrintDisplayName = Resources.ResponseGainIOTable;
            SetPrintTypes = new PageElementTypeCollection(
                new PageElementType(defaultType, Resources.ResponseGainIOTable, true),
                new PageElementType(selectColumns, Resources.SelectColumns, false),
                new PageElementType(formatText, Resources.FormatText, false),
                new PageElementType(toggleBorder, Resources.Border, false),
                new PageElementType(rotateText, Resources.Rotate, false));
            // Limits the element to the combined test type. Assigning base.PrintType skips the
            // setter's actions.
            ElementSettings.TestTypes = REMTestType.ResponseGainInputOutput;
            base.PrintType = GetPrintTypes[0];
            tableResponse.Dock = DockStyle.Fill;
            tableInputOutput.Dock = DockStyle.Fill;
            Controls.Add(tableResponse);
            Controls.Add(tableInputOutput);
        }

        public PrintUIResponseGainIOTable(IEnumerable<ISession> currentSessions)
            : this()
        {
            // The sessions must be loaded before the tables are filled from them.
            PopulateSessions(currentSessions);
            PopulateTable();
        }

        public new string PrintSettings
        {
            get { return base.PrintSettings; }
            set
            {
                // Loaded settings can change the columns or the font, so the tables are rebuilt
                // after the base stores them.
                base.PrintSettings = value;
                PopulateTable();
            }
        }

        public new PageElementType PrintType
        {
            get { return base.PrintType; }
            set
            {
                if (value == null)
                {
                    return;
                }
                switch (value.Name)
                {
                    case selectColumns:
                        // The dialog starts from the current columns, and on Cancel nothing
                        // changes.
                        ColumnSelector columnSelector = new ColumnSelector { Columns = ElementSettings.SelectedColumns };
                        if (columnSelector.ShowDialog(this) == DialogResult.OK)
                        {
                            // The Name column is always added back, so it can't be deselected.
                            ElementSettings.SelectedColumns = columnSelector.Columns | REMPrintTable.Name;
                            SetData();
                            PopulateTable();
                        }
                        break;
                    case formatText:
                        // The tables are refilled after the dialog even if nothing changed, which
                        // also picks up a new Font.
                        DisplayFormatDialog();
                        PopulateTable();
                        break;
                    case toggleBorder:
                        ElementSettings.Border = !ElementSettings.Border;
                        SetData();
                        break;
                    case rotateText:
                        RotateElement();
                        break;
                }
            }
        }

        public new void Print(Graphics content, IControl controlRef, bool designMode)
        {
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);
            Shapes.Rotate(content, ref rect, ElementSettings.Rotation);
            // The control takes the print rectangle's size before the tables are drawn.
            if (Size != rect.Size)
            {
                Size = rect.Size;
            }

            // Each table starts where the previous one ended, plus a gap of two text lines. With a
            // font height of 15 and a first table returning 120, the second starts 150 below the
            // top.
            int top = rect.Y;
            foreach (TableContainer table in new[] { tableResponse, tableInputOutput })
            {
                top += DrawTableLabels(content, table, new Point(rect.X, top), rect.Bottom) + 2 * Font.Height;
            }

            if (ElementSettings.Border)
            {
                DrawBorder(content, rect);
            }
        }

        /// <summary>
        /// The rows of the visible curves of the combined tests of the chosen ear: the response
        /// curves into the first table, the input/output curves into the second. Without curves
        /// the first table says there is no data.
        /// </summary>
        private void PopulateTable()
        {
            tableResponse.Font = Font;
            tableInputOutput.Font = Font;
            Fill(tableResponse, false);
            Fill(tableInputOutput, true);
            // The response table shows the no-data row only when both tables are empty. If only
            // input/output rows exist, the response table stays empty.
            if (tableResponse.Rows.Length == 0 && tableInputOutput.Rows.Length == 0)
            {
                tableResponse.Header = new[] { Resources.ResponseGainIOTable };
                tableResponse.Rows = new[] { Resources.NoDataText };
            }
        }

        /// <summary>
        /// The rows of the input/output curves or of the others; the header is that of the curves'
        /// columns.
        /// </summary>
        private void Fill(TableContainer table, bool inputOutput)
        {
            // header stays empty when no test matches, so an empty table has no header.
            List<string> header = new List<string>();
            List<string> rows = new List<string>();
            // The colours are cleared first so that a refill doesn't append to the old ones.
            table.Colors.Clear();
            // A null session list is treated as empty.
            foreach (SessionData session in SessionDataList ?? new List<SessionData>())
            {
                foreach (TestDataSet testSet in session.TestDataSets)
                {
                    if (testSet.TestType != REMTestType.ResponseGainInputOutput)
                    {
                        continue;
                    }
                    foreach (ZALNERO.REM.TestData.TestData test in testSet.Tests)
                    {
                        // A test enters this table only if it is visible, its InputOutputTest type
                        // matches the table, and it is on the chosen ear or Both is chosen.
                        if (test.HideCurve || (test is InputOutputTest) != inputOutput ||
                            (ElementSettings.EarSide != EarSide.Both && ElementSettings.EarSide != test.EarSide))
                        {
                            continue;
                        }
                        List<string> values;
                        // header is replaced by every test, so the last matching test sets the
                        // table's header.
                        test.GetCurveInformationForPrint(ElementSettings.SelectedColumns, out header, out values);
                        rows.AddRange(values);
                        // One colour is added per test, in the same order as its rows.
                        table.Colors.Add(Color.FromArgb(test.CurveColor));
                    }
                }
            }
            table.Header = header.ToArray();
            table.Rows = rows.ToArray();
        }
    }
}
