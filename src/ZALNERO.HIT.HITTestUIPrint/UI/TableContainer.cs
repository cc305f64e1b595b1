/*
 * Turns string arrays into a grid of fixed-size label controls. Setting Header or Rows, or
 * changing the font, calls LayoutTable, which removes all child controls and rebuilds them through
 * AddSection. Subclasses reuse ClearLabels and AddSection to stack more tables. AddSection
 * measures each column, places the header row and then the data rows, and returns the next free y.
 * Colors is read only during layout, so changing it shows up on the next rebuild.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.HIT.HITTestUIPrint.UI
{
    /// <summary>
    /// Lays a table out as labels: one header row (gray, bold) and the rows under it. Rows holds
    /// the cells row by row, Header.Length cells a row. Row r is written in Colors[2r] of the last
    /// colours added (two are added per row).
    /// </summary>
    public class TableContainer : UserControl
    {
        /// <summary>
        /// Each label is stepped by its width plus twice this value across, and by the row height
        /// plus twice this value down.
        /// </summary>
        private const int CellPadding = 3;

        private string[] header;
        private string[] rows;
        private readonly List<Color> colors = new List<Color>();

        public TableContainer()
        {
            this.BackColor = Color.White;
        }

        public string[] Header
        {
            get { return header; }
            set
            {
                header = value;
                LayoutTable();
            }
        }

        public string[] Rows
        {
            get { return rows; }
            set
            {
                rows = value;
                LayoutTable();
            }
        }

        /// <summary>
        /// The text colours, two a row.
        /// </summary>
        public List<Color> Colors
        {
            get { return colors; }
        }

        /// <summary>
        /// Column widths and row height are measured with Font, so a font change needs a new
        /// layout.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            LayoutTable();
        }

        /// <summary>
        /// Rebuilds the labels of the table.
        /// </summary>
        protected virtual void LayoutTable()
        {
            SuspendLayout();
            ClearLabels();
            AddSection(header, rows, 0);
            ResumeLayout(false);
        }

        /// <summary>
        /// Every child control is removed and disposed, not only the labels AddLabel created.
        /// </summary>
        protected void ClearLabels()
        {
            while (Controls.Count > 0)
            {
                Control control = Controls[0];
                Controls.RemoveAt(0);
                control.Dispose();
            }
        }

        /// <summary>
        /// Adds the labels of one table at the given height and returns the height below it.
        /// </summary>
        protected int AddSection(string[] sectionHeader, string[] sectionRows, int top)
        {
            if (sectionHeader == null || sectionHeader.Length == 0)
            {
                return top;
            }

            int columns = sectionHeader.Length;
            // The row count is a ceiling division. For example, 3 columns and 7 cells give (7+2)/3
            // = 3 rows.
            int rowCount = sectionRows == null ? 0 : (sectionRows.Length + columns - 1) / columns;
            Font boldFont = new Font(Font, FontStyle.Bold);

            // Column width: the widest cell of the column.
            int[] widths = new int[columns];
            for (int c = 0; c < columns; c++)
            {
                widths[c] = TextRenderer.MeasureText(sectionHeader[c] ?? string.Empty, boldFont).Width;
            }
            for (int i = 0; sectionRows != null && i < sectionRows.Length; i++)
            {
                // Cell i belongs to column i % columns. The column width is the widest of the bold
                // header and every cell in that column.
                widths[i % columns] = Math.Max(widths[i % columns], TextRenderer.MeasureText(sectionRows[i] ?? string.Empty, Font).Width);
            }
            // Every row, header included, gets the same height: the taller of the bold sample text
            // and the regular font, plus padding.
            int height = Math.Max(TextRenderer.MeasureText("Xg", boldFont).Height, Font.Height) + CellPadding;

            int left = CellPadding;
            for (int c = 0; c < columns; c++)
            {
                AddLabel(sectionHeader[c], left, top + CellPadding, widths[c], height, Color.LightGray, Color.Black, boldFont);
                left += widths[c] + 2 * CellPadding;
            }
            top += height + 2 * CellPadding;

            // The section reads the last 2*rowCount colours. With 10 colours and 3 rows, the
            // offset is 4 and the rows use colors[4], [6] and [8]. With 3 colours and 3 rows, the
            // offset is 0, rows 0 and 1 use colors[0] and [2], and row 2 falls back to black.
            int colorOffset = Math.Max(0, colors.Count - 2 * rowCount);
            for (int r = 0; r < rowCount; r++)
            {
                Color textColor = colorOffset + 2 * r < colors.Count ? colors[colorOffset + 2 * r] : Color.Black;
                left = CellPadding;
                for (int c = 0; c < columns; c++)
                {
                    int index = r * columns + c;
                    // A short last row is filled with empty labels. In the 7-cell example, the
                    // third row gets one text cell and two blank ones.
                    string text = index < sectionRows.Length ? sectionRows[index] : string.Empty;
                    AddLabel(text, left, top + CellPadding, widths[c], height, Color.White, textColor, Font);
                    left += widths[c] + 2 * CellPadding;
                }
                top += height + 2 * CellPadding;
            }
            return top;
        }

        private void AddLabel(string text, int left, int top, int width, int height, Color backColor, Color foreColor, Font font)
        {
            ZenveNo.UI.Label label = new ZenveNo.UI.Label();
            label.AutoSize = false;
            label.Text = text;
            label.Font = font;
            label.BackColor = backColor;
            label.ForeColor = foreColor;
            label.TextAlign = ContentAlignment.MiddleLeft;
            label.Margin = new Padding(CellPadding);
            label.Location = new Point(left, top);
            label.Size = new Size(width, height);
            Controls.Add(label);
        }
    }
}
