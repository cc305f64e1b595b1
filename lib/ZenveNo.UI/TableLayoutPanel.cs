using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A table layout panel whose cells are filled with a colour, set apart by a spacing and
    /// optionally rounded.
    /// </summary>
    public class TableLayoutPanel : System.Windows.Forms.TableLayoutPanel
    {
        private Color cellColor = Color.Empty;
        private float cellSpacing;
        private bool roundedCorners;

        public TableLayoutPanel()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// The colour the cells are filled with; Empty leaves them in the back colour.
        /// </summary>
        public Color CellColor
        {
            get { return cellColor; }
            set { cellColor = value; Invalidate(); }
        }

        /// <summary>
        /// The gap left between filled cells.
        /// </summary>
        [DefaultValue(0f)]
        public float CellSpacing
        {
            get { return cellSpacing; }
            set { cellSpacing = value; Invalidate(); }
        }

        /// <summary>
        /// Draws the filled cells with rounded corners.
        /// </summary>
        [DefaultValue(false)]
        public bool RoundedCorners
        {
            get { return roundedCorners; }
            set { roundedCorners = value; Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (cellColor.IsEmpty || cellColor.A == 0)
                return;
            int[] widths = GetColumnWidths();
            int[] heights = GetRowHeights();
            int gap = (int)System.Math.Round(cellSpacing / 2f);
            int y = DisplayRectangle.Y;
            for (int row = 0; row < heights.Length; row++)
            {
                int x = DisplayRectangle.X;
                for (int column = 0; column < widths.Length; column++)
                {
                    Rectangle cell = new Rectangle(x, y, widths[column], heights[row]);
                    cell.Inflate(-gap, -gap);
                    if (cell.Width > 0 && cell.Height > 0)
                        Shapes.DrawRectangle(e.Graphics, cell, roundedCorners ? Corners.All : Corners.None, 4, cellColor);
                    x += widths[column];
                }
                y += heights[row];
            }
        }
    }
}
