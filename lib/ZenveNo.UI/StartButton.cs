/*
 * Paints a button as a green gradient rounded rectangle with a reflection, an outline and centred
 * text. Two flags follow the mouse and pick the gradient colours: hover lightens the top and
 * pressed lightens the bottom. Every mouse state change repaints the button.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// The large green button that starts (and stops) a test; its text says which.
    /// </summary>
    public class StartButton : Button
    {
        private bool hover;
        private bool pressed;

        public StartButton()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
            Font = new Font("Tahoma", 12f, FontStyle.Bold);
            ForeColor = Color.White;
        }

        protected override void OnMouseEnter(System.EventArgs e) { hover = true; Invalidate(); base.OnMouseEnter(e); }

        /// <summary>
        /// Leaving clears pressed as well, so the pressed look does not remain when the pointer is
        /// dragged off the button.
        /// </summary>
        protected override void OnMouseLeave(System.EventArgs e) { hover = pressed = false; Invalidate(); base.OnMouseLeave(e); }

        protected override void OnMouseDown(MouseEventArgs e) { pressed = true; Invalidate(); base.OnMouseDown(e); }

        protected override void OnMouseUp(MouseEventArgs e) { pressed = false; Invalidate(); base.OnMouseUp(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Called first, since everything below is drawn over it.
            Shapes.PaintParentBackground(this, e, InvokePaintBackground);
            // Inset by one pixel with a width and height of size minus 3, so the one-pixel outline
            // fits inside the client area.
            Rectangle rect = new Rectangle(1, 1, Width - 3, Height - 3);
            Color top = Enabled ? (hover ? Colors.GreenLight : Colors.GreenMedium) : Color.Silver;
            Color bottom = Enabled ? (pressed ? Colors.GreenMedium : Colors.GreenDark) : Color.Gray;
            Shapes.DrawGradientRectangle(g, rect, 8, top, bottom, 90);
            Shapes.DrawMediumReflex(g, rect, 8, Color.FromArgb(60, Color.White), Color.Transparent, 90);
            using (GraphicsPath path = Shapes.GetRectanglePath(rect, Corners.All, 8))
            using (Pen pen = new Pen(Enabled ? Colors.GreenDarkB : Color.DimGray))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.DrawPath(pen, path);
            }
            // HotkeyPrefix.Show turns an ampersand in Text into an underline under the following
            // character.
            Shapes.DrawText(g, rect, Text, Font, ContentAlignment.MiddleCenter, Enabled ? ForeColor : Color.Gainsboro,
                System.Drawing.Text.HotkeyPrefix.Show);
        }
    }
}
