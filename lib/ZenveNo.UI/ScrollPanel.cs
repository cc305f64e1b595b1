/*
 * Scrolls a panel's child controls with its own two scroll bars, added first in the constructor
 * and docked so they never move. The offset holds the scroll position: a child's location is its
 * content position minus the offset. UpdateScrollBars measures the undocked visible children in
 * content coordinates and decides which bars show and their ranges. ScrollTo moves every undocked
 * child by the change in offset. Adding, removing, moving or resizing a child and resizing the
 * panel all call UpdateScrollBars; the updating flag stops the LocationChanged events of moved
 * children from re-entering it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A panel that scrolls its content with scroll bars of its own: its first two controls are
    /// the horizontal and the vertical scroll bar, shown only while the content does not fit, and
    /// the content follows them.
    /// </summary>
    public class ScrollPanel : Panel
    {
        /// <summary>
        /// Bar thickness in pixels, taken from the view on the other axis while a bar shows.
        /// </summary>
        private const int ScrollBarSize = 12;

        private readonly System.Windows.Forms.HScrollBar hScrollBar;
        private readonly System.Windows.Forms.VScrollBar vScrollBar;
        private HScrollBar.PaintTypes scrollPaintType = HScrollBar.PaintTypes.Normal;
        /// <summary>
        /// Content point at the panel's top left: a child at content (0,500) with offset (0,200)
        /// sits at location (0,300).
        /// </summary>
        private Point offset;
        /// <summary>
        /// Set during UpdateScrollBars and ScrollTo so events from children they move do not start
        /// another update.
        /// </summary>
        private bool updating;

        public ScrollPanel()
        {
            // Docked, so the Dock checks skip them and they stay in place while the content moves;
            // hidden until the content overflows.
            hScrollBar = new System.Windows.Forms.HScrollBar { Dock = DockStyle.Bottom, Height = ScrollBarSize, Visible = false };
            vScrollBar = new System.Windows.Forms.VScrollBar { Dock = DockStyle.Right, Width = ScrollBarSize, Visible = false };
            // A bar's ValueChanged scrolls its own axis and keeps the other.
            hScrollBar.ValueChanged += (sender, e) => ScrollTo(new Point(hScrollBar.Value, offset.Y));
            vScrollBar.ValueChanged += (sender, e) => ScrollTo(new Point(offset.X, vScrollBar.Value));
            Controls.Add(hScrollBar);
            Controls.Add(vScrollBar);
        }

        /// <summary>
        /// The style of the panel's scroll bars.
        /// </summary>
        [DefaultValue(HScrollBar.PaintTypes.Normal)]
        public HScrollBar.PaintTypes ScrollPaintType
        {
            get { return scrollPaintType; }
            set { scrollPaintType = value; Invalidate(); }
        }

        /// <summary>
        /// Removes the content of the panel, as Controls.Clear does (not disposed: a control can be
        /// shown again); the scroll bars stay.
        /// </summary>
        public void Clear()
        {
            SuspendLayout();
            // Runs backwards so RemoveAt does not shift the indexes still to visit.
            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                if (IsScrollBar(Controls[i]))
                    continue;
                Controls.RemoveAt(i);
            }
            // The offset is reset first, so the ValueChanged raised by the zero values finds no
            // change and moves nothing.
            offset = Point.Empty;
            hScrollBar.Value = 0;
            vScrollBar.Value = 0;
            ResumeLayout();
            UpdateScrollBars();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (IsScrollBar(e.Control))
                return;
            // A new child's location is taken as a content position: added at (10,400) while
            // scrolled to (0,300), it lands at (10,100).
            e.Control.Location = new Point(e.Control.Left - offset.X, e.Control.Top - offset.Y);
            // Moving or resizing a child recomputes the ranges.
            e.Control.SizeChanged += OnContentChanged;
            e.Control.LocationChanged += OnContentChanged;
            UpdateScrollBars();
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            if (IsScrollBar(e.Control))
                return;
            // Unhooked so a removed control no longer triggers updates.
            e.Control.SizeChanged -= OnContentChanged;
            e.Control.LocationChanged -= OnContentChanged;
            UpdateScrollBars();
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            UpdateScrollBars();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!vScrollBar.Visible)
                return;
            // A positive Delta (wheel rolled away) scrolls up; each event moves one SmallChange,
            // whatever the size of Delta.
            int value = vScrollBar.Value - Math.Sign(e.Delta) * vScrollBar.SmallChange;
            // Clamps to Maximum - LargeChange + 1, the highest value the thumb reaches: extent 500
            // and view 200 give 499 - 200 + 1 = 300.
            vScrollBar.Value = Math.Max(vScrollBar.Minimum, Math.Min(value, vScrollBar.Maximum - vScrollBar.LargeChange + 1));
        }

        private bool IsScrollBar(Control control)
        {
            return control == hScrollBar || control == vScrollBar;
        }

        private void OnContentChanged(object sender, EventArgs e)
        {
            UpdateScrollBars();
        }

        /// <summary>
        /// Shows a scroll bar while the content reaches past the panel, its range the content's
        /// extent.
        /// </summary>
        private void UpdateScrollBars()
        {
            // Also returns for calls arriving before the constructor body has created the scroll
            // bars.
            if (updating || hScrollBar == null)
                return;
            updating = true;
            try
            {
                int right = 0, bottom = 0;
                foreach (Control control in Controls)
                {
                    // Hidden and docked children do not count, and docked ones never scroll.
                    if (IsScrollBar(control) || !control.Visible || control.Dock != DockStyle.None)
                        continue;
                    // Adding the offset turns locations back into content positions, so the extent
                    // does not depend on the scroll position.
                    right = Math.Max(right, control.Right + offset.X);
                    bottom = Math.Max(bottom, control.Bottom + offset.Y);
                }

                // A vertical bar narrows the width, which can call for a horizontal bar, which
                // lowers the height; example: client 200×200, content 195×250 gives vertical,
                // width 188, then horizontal too, and height 188.
                bool vertical = bottom > ClientSize.Height;
                int width = ClientSize.Width - (vertical ? ScrollBarSize : 0);
                bool horizontal = right > width;
                int height = ClientSize.Height - (horizontal ? ScrollBarSize : 0);
                vertical = bottom > height;

                SetRange(vScrollBar, vertical, bottom, height);
                SetRange(hScrollBar, horizontal, right, width);
                // A hidden bar scrolls its axis back to 0; a shown one reapplies any value
                // SetRange clamped.
                ScrollTo(new Point(horizontal ? hScrollBar.Value : 0, vertical ? vScrollBar.Value : 0));
            }
            finally
            {
                updating = false;
            }
        }

        private static void SetRange(ScrollBar scrollBar, bool visible, int extent, int view)
        {
            scrollBar.Visible = visible;
            if (!visible)
            {
                // A hidden bar goes back to 0 so its axis is unscrolled.
                scrollBar.Value = 0;
                return;
            }
            scrollBar.Minimum = 0;
            // With LargeChange equal to the view and Maximum extent - 1, the value runs from 0 to
            // extent - view: extent 500 and view 200 give 0 to 300.
            scrollBar.LargeChange = Math.Max(1, view);
            scrollBar.SmallChange = Math.Max(1, view / 10);
            scrollBar.Maximum = Math.Max(0, extent - 1);
            // Pulls the value back when the content shrinks or the panel grows.
            if (scrollBar.Value > extent - view)
                scrollBar.Value = Math.Max(0, extent - view);
        }

        /// <summary>
        /// Moves the content so the given point of it is at the panel's top left.
        /// </summary>
        private void ScrollTo(Point newOffset)
        {
            int dx = newOffset.X - offset.X, dy = newOffset.Y - offset.Y;
            // No change returns at once, which also ends the chain from a bar's ValueChanged.
            if (dx == 0 && dy == 0)
                return;
            offset = newOffset;
            // Saved and restored, not cleared, because UpdateScrollBars calls ScrollTo while
            // already holding the flag.
            bool wasUpdating = updating;
            updating = true;
            SuspendLayout();
            foreach (Control control in Controls)
            {
                if (IsScrollBar(control) || control.Dock != DockStyle.None)
                    continue;
                // Hidden children move too, so they keep their place when shown.
                control.Location = new Point(control.Left - dx, control.Top - dy);
            }
            ResumeLayout();
            updating = wasUpdating;
        }
    }
}
