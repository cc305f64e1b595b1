/*
 * Rebuilds all child labels from scratch whenever Header, Data or the font changes, so what is
 * drawn always reflects the current values. LayoutTable disposes the old labels, measures every
 * cell with TextRenderer to size the columns and rows, then places one label per cell at absolute
 * coordinates through AddLabel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.REM.REMTestUIPrint.UI
{
    /// <summary>
    /// A table of a title row over rows of cells (Data[row][column]), laid out as labels for the
    /// print element to draw: the title spans the table, every column is as wide as its widest
    /// cell.
    /// </summary>
    public class TableContainerVertical : UserControl
    {
        /// <summary>
        /// Gap around every label; neighbouring rows and columns are separated by twice this value.
        /// </summary>
        private const int CellPadding = 3;

        private string header;
        private string[][] data;

        public TableContainerVertical()
        {
            this.BackColor = Color.White;
        }

        public string Header
        {
            get { return header; }
            set
            {
                header = value;
                LayoutTable();
            }
        }

        public string[][] Data
        {
            get { return data; }
            set
            {
                data = value;
                LayoutTable();
            }
        }

        /// <summary>
        /// Text measurements depend on Font, so a font change re-lays out the whole table.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            LayoutTable();
        }

        private void LayoutTable()
        {
            // Old labels are removed and disposed before new ones are added; ResumeLayout(false)
            // skips a layout pass because every label gets an explicit position.
            SuspendLayout();
            while (Controls.Count > 0)
            {
                Control control = Controls[0];
                Controls.RemoveAt(0);
                control.Dispose();
            }

            Font boldFont = new Font(Font, FontStyle.Bold);
            // Rows may differ in length: the column count is the longest row, and shorter rows are
            // padded with empty cells further down. Null data gives zero columns, so only the
            // header, if any, is shown.
            int columns = 0;
            for (int r = 0; data != null && r < data.Length; r++)
            {
                columns = Math.Max(columns, data[r].Length);
            }
            int[] widths = new int[columns];
            for (int r = 0; data != null && r < data.Length; r++)
            {
                for (int c = 0; c < data[r].Length; c++)
                {
                    widths[c] = Math.Max(widths[c], TextRenderer.MeasureText(data[r][c] ?? string.Empty, Font).Width);
                }
            }
            // Row height is the taller of a bold sample text and the regular font height, plus
            // CellPadding, so the header and the cells share one height.
            int height = Math.Max(TextRenderer.MeasureText("Xg", boldFont).Height, Font.Height) + CellPadding;
            int tableWidth = 0;
            foreach (int width in widths)
            {
                tableWidth += width + 2 * CellPadding;
            }

            int top = CellPadding;
            if (!string.IsNullOrEmpty(header))
            {
                // Example: column widths 40 and 60 give tableWidth 40+6+60+6 = 112, so the header
                // spans 106, from the first cell's left edge to the last cell's right edge, unless
                // the header text is wider.
                int headerWidth = Math.Max(tableWidth - 2 * CellPadding, TextRenderer.MeasureText(header, boldFont).Width);
                AddLabel(header, CellPadding, top, headerWidth, height, Color.LightGray, boldFont);
                top += height + 2 * CellPadding;
            }
            for (int r = 0; data != null && r < data.Length; r++)
            {
                int left = CellPadding;
                for (int c = 0; c < columns; c++)
                {
                    string text = c < data[r].Length ? data[r][c] : string.Empty;
                    AddLabel(text, left, top, widths[c], height, Color.White, Font);
                    // With widths 40 and 60 the cells start at x = 3 and x = 49.
                    left += widths[c] + 2 * CellPadding;
                }
                top += height + 2 * CellPadding;
            }
            ResumeLayout(false);
        }

        private void AddLabel(string text, int left, int top, int width, int height, Color backColor, Font font)
        {
            // AutoSize is off so the label keeps the measured column width instead of resizing to
            // its text.
            ZenveNo.UI.Label label = new ZenveNo.UI.Label();
            label.AutoSize = false;
            label.Text = text;
            label.Font = font;
            label.BackColor = backColor;
            label.ForeColor = Color.Black;
            label.TextAlign = ContentAlignment.MiddleLeft;
            label.Margin = new Padding(CellPadding);
            label.Location = new Point(left, top);
            label.Size = new Size(width, height);
            Controls.Add(label);
        }
    }
}
