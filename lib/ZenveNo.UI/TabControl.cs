using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A tab control whose tabs are drawn in a colour, optionally each with a close box.
    /// </summary>
    public class TabControl : System.Windows.Forms.TabControl
    {
        /// <summary>
        /// The tab styles: the standard look, or tabs drawn in TabColor.
        /// </summary>
        public enum PaintTypes
        {
            Standard,
            Custom,
            OfficeXp
        }

        private const int CloseBoxSize = 9;

        private PaintTypes paintType = PaintTypes.Standard;
        private Color tabColor = Color.Empty;
        private bool closeableTabs;

        /// <summary>
        /// The style the tabs are drawn in.
        /// </summary>
        [DefaultValue(PaintTypes.Standard)]
        public PaintTypes PaintType
        {
            get { return paintType; }
            set
            {
                paintType = value;
                UpdateDrawMode();
            }
        }

        /// <summary>
        /// The colour of the tabs.
        /// </summary>
        public Color TabColor
        {
            get { return tabColor; }
            set
            {
                tabColor = value;
                UpdateDrawMode();
            }
        }

        /// <summary>
        /// Draws a close box on each tab; clicking it removes the tab page.
        /// </summary>
        [DefaultValue(false)]
        public bool CloseableTabs
        {
            get { return closeableTabs; }
            set
            {
                closeableTabs = value;
                if (value)
                    Padding = new Point(System.Math.Max(Padding.X, CloseBoxSize + 4), Padding.Y);
                UpdateDrawMode();
            }
        }

        private void UpdateDrawMode()
        {
            DrawMode = paintType != PaintTypes.Standard || !tabColor.IsEmpty || closeableTabs
                ? TabDrawMode.OwnerDrawFixed : TabDrawMode.Normal;
            Invalidate();
        }

        private Rectangle CloseBox(int index)
        {
            Rectangle tab = GetTabRect(index);
            return new Rectangle(tab.Right - CloseBoxSize - 4, tab.Y + (tab.Height - CloseBoxSize) / 2, CloseBoxSize, CloseBoxSize);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle tab = GetTabRect(e.Index);
            bool selected = e.Index == SelectedIndex;
            Color back = tabColor.IsEmpty ? SystemColors.Control : tabColor;
            if (!selected)
                back = paintType == PaintTypes.OfficeXp ? ControlPaint.Dark(back, 0.05f) : Color.FromArgb(back.A / 2, back);
            Shapes.DrawRectangle(g, tab, paintType == PaintTypes.OfficeXp ? Corners.None : Corners.Top, 4, back);

            // The strip under the tabs is drawn in the system colour, so the captions take the
            // system's text colour; the darker face marks the tabs not chosen.
            Rectangle textRect = tab;
            if (closeableTabs)
            {
                textRect.Width -= CloseBoxSize + 4;
                Shapes.DrawX(g, Rectangle.Inflate(CloseBox(e.Index), -1, -1), SystemColors.ControlText);
            }
            TextRenderer.DrawText(g, TabPages[e.Index].Text, Font, textRect, SystemColors.ControlText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            base.OnDrawItem(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!closeableTabs || e.Button != MouseButtons.Left)
                return;
            for (int i = 0; i < TabCount; i++)
            {
                if (CloseBox(i).Contains(e.Location))
                {
                    TabPages.RemoveAt(i);
                    return;
                }
            }
        }
    }
}
