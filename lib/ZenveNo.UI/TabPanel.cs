/*
 * Lays out one tab per item from left to right, each as wide as its measured text plus padding,
 * and paints them over the parent's background. The selected tab is drawn in TabColor and the
 * others translucent. Painting and hit-testing both take their geometry from TabRectangles, so the
 * clickable areas always match the drawn tabs. Mouse moves track the hovered tab, and a left click
 * goes through Select. Select lets SelectedItemChanging cancel before the selection changes, then
 * raises SelectedItemChanged. Changes to Items clear a selection that is no longer in the
 * collection.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A row of tab buttons, one for each item (its text is the item's ToString()); clicking a tab
    /// selects its item.
    /// </summary>
    public class TabPanel : System.Windows.Forms.Panel
    {
        private const int TabSpacing = 2;
        /// <summary>
        /// Space added on each side of a tab's text; TabSpacing is the gap between neighbouring
        /// tabs.
        /// </summary>
        private const int TabPadding = 14;

        private readonly ObservableCollection<object> items = new ObservableCollection<object>();
        private object selectedItem;
        private Color tabColor = Color.White;
        /// <summary>
        /// Index of the tab under the mouse, or -1 when there is none.
        /// </summary>
        private int hoverIndex = -1;

        public TabPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            // Every add, remove, replace or clear of Items reaches Items_CollectionChanged, which
            // repaints the row.
            items.CollectionChanged += Items_CollectionChanged;
        }

        /// <summary>
        /// Raised before the user selects another item by its tab, with that item as sender;
        /// setting Cancel keeps the selection.
        /// </summary>
        public event CancelEventHandler SelectedItemChanging;

        /// <summary>
        /// Raised after the user has selected another item by its tab.
        /// </summary>
        public event EventHandler SelectedItemChanged;

        /// <summary>
        /// The items shown as tabs.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Collection<object> Items
        {
            get { return items; }
        }

        /// <summary>
        /// The item whose tab is selected. Setting it selects the tab without raising the events.
        /// </summary>
        [Browsable(false), DefaultValue(null)]
        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                // Tabs are matched by reference, so an equal but different object leaves no tab
                // drawn as selected.
                selectedItem = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The colour of the selected tab; the others are drawn lighter.
        /// </summary>
        public Color TabColor
        {
            get { return tabColor; }
            set { tabColor = value; Invalidate(); }
        }

        /// <summary>
        /// Redraws the tabs after their items changed what they show.
        /// </summary>
        public void TriggerTabButtonsChanged()
        {
            Invalidate();
        }

        private void Select(object item)
        {
            // Clicking the tab that is already selected does nothing and raises no events.
            if (ReferenceEquals(item, selectedItem))
                return;
            // A null entry in Items is selected without the chance to cancel, because the event is
            // skipped for null.
            if (item != null && SelectedItemChanging != null)
            {
                CancelEventArgs e = new CancelEventArgs();
                SelectedItemChanging(item, e);
                if (e.Cancel)
                    return;
            }
            selectedItem = item;
            Invalidate();
            if (SelectedItemChanged != null)
                SelectedItemChanged(this, EventArgs.Empty);
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A selected item removed from Items is cleared quietly, without raising
            // SelectedItemChanged.
            if (selectedItem != null && !items.Contains(selectedItem))
                selectedItem = null;
            Invalidate();
        }

        private Rectangle[] TabRectangles(Graphics g)
        {
            Rectangle[] rects = new Rectangle[items.Count];
            int x = 0;
            for (int i = 0; i < items.Count; i++)
            {
                string text = items[i] == null ? string.Empty : items[i].ToString();
                // Each tab is its text width plus 14 on each side. For example, text 40 pixels
                // wide gives a tab 68 wide, and the next tab starts at 70.
                int width = TextRenderer.MeasureText(g, text, Font).Width + 2 * TabPadding;
                rects[i] = new Rectangle(x, 0, width, Height - 1);
                x += width + TabSpacing;
            }
            return rects;
        }

        private int IndexAt(Point point)
        {
            // Measuring text needs a Graphics, so every mouse move or click rebuilds all the
            // rectangles.
            using (Graphics g = CreateGraphics())
            {
                Rectangle[] rects = TabRectangles(g);
                for (int i = 0; i < rects.Length; i++)
                    if (rects[i].Contains(point))
                        return i;
            }
            return -1;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int index = IndexAt(e.Location);
            // The panel repaints only when the hovered tab changes, not on every mouse move.
            if (index != hoverIndex)
            {
                hoverIndex = index;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hoverIndex = -1;
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left)
                return;
            int index = IndexAt(e.Location);
            if (index >= 0)
                Select(items[index]);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The parent's background is painted first so that the translucent unselected tabs and
            // the gaps show what lies behind the panel.
            Shapes.PaintParentBackground(this, e, InvokePaintBackground);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle[] rects = TabRectangles(g);
            for (int i = 0; i < rects.Length; i++)
            {
                bool selected = ReferenceEquals(items[i], selectedItem);
                // Unselected tabs use TabColor at alpha 90, or 160 under the mouse, so the hovered
                // tab stands out more.
                Color back = selected ? tabColor : Color.FromArgb(i == hoverIndex ? 160 : 90, tabColor);
                Shapes.DrawRectangle(g, rects[i], Corners.Top, 5, back);
                // The selected tab's caption is always black; the others use ForeColor.
                Color fore = selected ? Color.Black : ForeColor;
                TextRenderer.DrawText(g, items[i] == null ? string.Empty : items[i].ToString(), Font, rects[i], fore,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
            }
            base.OnPaint(e);
        }
    }
}
