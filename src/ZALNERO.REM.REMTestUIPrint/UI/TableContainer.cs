using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.REM.REMTestUIPrint.UI
{
    /// <summary>
    /// A table laid out as labels for the print elements to draw: a header row (gray, bold) over
    /// the rows, the cells of Rows filling the rows column by column. Every column is as wide as
    /// its widest cell. The curve comment column (headed by the curve comment label) is shown as
    /// a row of its own under each row (ShowCommentRow).
    /// </summary>
    public class TableContainer : UserControl
    {
        private const int CellPadding = 3;

        private string[] header;
        private string[] rows;
        private bool showCommentRow = true;
        private bool autoSizeOnFirstColumn;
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

        /// <summary>
        /// The cells, row after row (as many per row as Header has).
        /// </summary>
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
        /// The text colours of the rows, spread evenly over them (one per row, or the same number
        /// per row).
        /// </summary>
        public List<Color> Colors
        {
            get { return colors; }
        }

        /// <summary>
        /// Whether the curve comment column is shown as a row under each row (true) or stays a
        /// column.
        /// </summary>
        public bool ShowCommentRow
        {
            get { return showCommentRow; }
            set
            {
                showCommentRow = value;
                LayoutTable();
            }
        }

        /// <summary>
        /// Whether only the first column takes the width of its cells and the others share one
        /// width (the widest of them), so that they line up evenly.
        /// </summary>
        public bool SetAutoSizeOnFirstColumn
        {
            get { return autoSizeOnFirstColumn; }
            set
            {
                autoSizeOnFirstColumn = value;
                LayoutTable();
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            LayoutTable();
        }

        private void LayoutTable()
        {
            SuspendLayout();
            while (Controls.Count > 0)
            {
                Control control = Controls[0];
                Controls.RemoveAt(0);
                control.Dispose();
            }
            if (header == null || header.Length == 0)
            {
                ResumeLayout(false);
                return;
            }

            int columns = header.Length;
            int rowCount = rows == null ? 0 : (rows.Length + columns - 1) / columns;
            bool commentRow = showCommentRow && columns > 1 && header[columns - 1] == REMCommon.Properties.Resource.textCurveComment;
            int shownColumns = commentRow ? columns - 1 : columns;
            Font boldFont = new Font(Font, FontStyle.Bold);

            int[] widths = new int[shownColumns];
            for (int c = 0; c < shownColumns; c++)
            {
                widths[c] = TextRenderer.MeasureText(header[c] ?? string.Empty, boldFont).Width;
            }
            for (int i = 0; rows != null && i < rows.Length; i++)
            {
                if (i % columns < shownColumns)
                {
                    widths[i % columns] = Math.Max(widths[i % columns], TextRenderer.MeasureText(rows[i] ?? string.Empty, Font).Width);
                }
            }
            if (autoSizeOnFirstColumn)
            {
                int common = 0;
                for (int c = 1; c < shownColumns; c++)
                {
                    common = Math.Max(common, widths[c]);
                }
                for (int c = 1; c < shownColumns; c++)
                {
                    widths[c] = common;
                }
            }
            int tableWidth = -2 * CellPadding;
            foreach (int width in widths)
            {
                tableWidth += width + 2 * CellPadding;
            }
            int height = Math.Max(TextRenderer.MeasureText("Xg", boldFont).Height, Font.Height) + CellPadding;

            int top = CellPadding;
            int left = CellPadding;
            for (int c = 0; c < shownColumns; c++)
            {
                AddLabel(header[c], left, top, widths[c], height, Color.LightGray, Color.Black, boldFont);
                left += widths[c] + 2 * CellPadding;
            }
            top += height + 2 * CellPadding;

            for (int r = 0; r < rowCount; r++)
            {
                Color textColor = colors.Count > 0 ? colors[r * colors.Count / rowCount] : Color.Black;
                left = CellPadding;
                for (int c = 0; c < shownColumns; c++)
                {
                    AddLabel(Cell(r, c, columns), left, top, widths[c], height, Color.White, textColor, Font);
                    left += widths[c] + 2 * CellPadding;
                }
                top += height + 2 * CellPadding;
                if (commentRow && Cell(r, columns - 1, columns).Length > 0)
                {
                    AddLabel(Cell(r, columns - 1, columns), CellPadding, top, tableWidth, height, Color.White, textColor, Font);
                    top += height + 2 * CellPadding;
                }
            }
            ResumeLayout(false);
        }

        private string Cell(int row, int column, int columns)
        {
            int index = row * columns + column;
            return index < rows.Length && rows[index] != null ? rows[index] : string.Empty;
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
