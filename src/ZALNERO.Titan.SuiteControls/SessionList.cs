/*
 * Draws and hit-tests a scrolling list of sessions itself, with no child controls. Each row is a
 * fixed 20 pixels high, so row index, scroll extent and drawing position are all computed from
 * that one height. Add and Clear keep the scroll extent in step with the item count, and
 * SelectedIndex keeps each item's Selected flag in step with the selection. Mouse clicks are split
 * by x position into ticking the box or selecting the row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Titan.SuiteControls
{
    /// <summary>
    /// A scrolling list of sessions, one row each with a tick box: clicking the box ticks the
    /// session, clicking the row selects it.
    /// </summary>
    public class SessionList : UserControl
    {
        /// <summary>
        /// Every row position used for painting, scrolling and hit-testing is a multiple of this
        /// height, so changing it moves them all together.
        /// </summary>
        private const int RowHeight = 20;
        private const int BoxSize = 13;

        private readonly List<SessionListItem> items = new List<SessionListItem>();
        /// <summary>
        /// -1 means no row is selected; it is also the value after Clear.
        /// </summary>
        private int selectedIndex = -1;

        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Raised with the item as sender when the user ticks or unticks it.
        /// </summary>
        public event EventHandler CheckedChanged;

        public SessionList()
        {
            // OnPaint draws everything, double buffering avoids flicker, and ResizeRedraw repaints
            // on resize so row widths follow the client width.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw, true);
            AutoScroll = true;
            Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
        }

        public List<SessionListItem> Items
        {
            get { return items; }
        }

        public int Count
        {
            get { return items.Count; }
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                // Any index outside 0..Count-1 other than -1 becomes -1: setting 5 on a list of 3
                // rows selects nothing.
                if (value < -1 || value >= items.Count)
                {
                    value = -1;
                }
                bool changed = value != selectedIndex;
                selectedIndex = value;
                // Every item's Selected flag is rewritten, so only the selected row has it set, or
                // no row at all.
                for (int i = 0; i < items.Count; i++)
                {
                    items[i].Selected = i == selectedIndex;
                }
                Invalidate();
                // The list repaints on every set, but the event is raised only when the index
                // actually changed.
                if (changed && SelectedIndexChanged != null)
                {
                    SelectedIndexChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Adds a session; its Tag is its position.
        /// </summary>
        public void Add(string text)
        {
            // Tag is read before the item is added, so it equals the new item's index: the third
            // session added gets Tag 2.
            items.Add(new SessionListItem(text) { Tag = items.Count });
            // The scroll extent grows by one row per item: 3 sessions give a virtual height of 60
            // pixels.
            AutoScrollMinSize = new Size(0, items.Count * RowHeight);
            Invalidate();
        }

        public void Clear()
        {
            items.Clear();
            // The selection is reset directly, so SelectedIndexChanged is not raised.
            selectedIndex = -1;
            AutoScrollMinSize = Size.Empty;
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // AutoScrollPosition.Y is zero or negative when scrolled, so subtracting it maps the
            // click into list coordinates: scrolled down by 40, a click at y 5 gives (5 + 40) / 20
            // = row 2.
            int index = (e.Y - AutoScrollPosition.Y) / RowHeight;
            if (index < 0 || index >= items.Count)
            {
                return;
            }
            SessionListItem item = items[index];
            // Clicks left of x 21 (box size plus 8) count as the tick box and never change the
            // selection; a disabled item ignores them entirely.
            if (e.X < BoxSize + 8)
            {
                if (!item.Enable)
                {
                    return;
                }
                item.Checked = !item.Checked;
                Invalidate();
                if (CheckedChanged != null)
                {
                    CheckedChanged(item, EventArgs.Empty);
                }
                return;
            }
            SelectedIndex = index;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            for (int i = 0; i < items.Count; i++)
            {
                SessionListItem item = items[i];
                // Rows are shifted by the scroll offset, so rows above the view get negative y and
                // fall outside the visible area.
                var row = new Rectangle(0, i * RowHeight + AutoScrollPosition.Y, ClientSize.Width, RowHeight);
                if (i == selectedIndex)
                {
                    using (var brush = new SolidBrush(SystemColors.Highlight))
                        g.FillRectangle(brush, row);
                }
                // The box sits 4 pixels in from the left and is centred vertically, (20 - 13) / 2
                // = 3 pixels below the row top.
                var box = new Rectangle(row.X + 4, row.Y + (RowHeight - BoxSize) / 2, BoxSize, BoxSize);
                ControlPaint.DrawCheckBox(g, box, (item.Checked ? ButtonState.Checked : ButtonState.Normal)
                    | (item.Enable ? ButtonState.Flat : ButtonState.Inactive | ButtonState.Flat));
                // Text starts 4 pixels after the box, at x 21, and is cut with an ellipsis when it
                // is too long for the row.
                var textArea = new Rectangle(box.Right + 4, row.Y, row.Width - box.Right - 4, RowHeight);
                Color color = i == selectedIndex ? SystemColors.HighlightText : item.ForeColor;
                TextRenderer.DrawText(g, item.Text, Font, textArea, color, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }
    }
}
