/*
 * Draws a pause button itself: the parent's background, an orange gradient body with a gloss over
 * its upper half, two bars and the text. Mouse enter and leave set a hover flag that lightens the
 * top colour, and a disabled button turns grey. The layout puts the bars beside the text, or above
 * it when the text does not fit beside them.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// The button that pauses (and resumes) a running test: two bars beside its text.
    /// </summary>
    public class PauseButton : Button
    {
        /// <summary>
        /// Set by mouse enter and leave and read only while painting.
        /// </summary>
        private bool hover;

        public PauseButton()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
            ForeColor = Color.White;
        }

        protected override void OnMouseEnter(System.EventArgs e) { hover = true; Invalidate(); base.OnMouseEnter(e); }

        protected override void OnMouseLeave(System.EventArgs e) { hover = false; Invalidate(); base.OnMouseLeave(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Shapes.PaintParentBackground(this, e, InvokePaintBackground);
            // Leaves one pixel at the left and top and two at the right and bottom around the
            // body.
            Rectangle rect = new Rectangle(1, 1, Width - 3, Height - 3);
            Color top = Enabled ? (hover ? Colors.LightOrange : Color.Orange) : Color.Silver;
            Color bottom = Enabled ? Color.DarkOrange : Color.Gray;
            Shapes.DrawGradientRectangle(g, rect, 8, top, bottom, 90);
            Shapes.DrawMediumReflex(g, rect, 8, Color.FromArgb(60, Color.White), Color.Transparent, 90);

            // The bars stand beside the text, or above it where the button is too narrow for both.
            Size textSize = TextRenderer.MeasureText(g, Text, Font);
            // The text starts 26 pixels in, right of the bars, which span x+10 to x+21 (two
            // 4-pixel bars 3 pixels apart).
            Rectangle textRect = new Rectangle(rect.X + 26, rect.Y, rect.Width - 28, rect.Height);
            // The bars are 10 pixels shorter than the body, at most 16.
            int barHeight = System.Math.Min(rect.Height - 10, 16);
            int x = rect.X + 10;
            int y = rect.Y + (rect.Height - barHeight) / 2;
            // Example: an 80-wide body gives a 52-wide text area; text 60 wide switches to the
            // stacked layout with the bars at x = 1 + (80 - 11) / 2 = 35.
            if (textSize.Width > textRect.Width)
            {
                barHeight = System.Math.Min(rect.Height - textSize.Height - 8, 12);
                x = rect.X + (rect.Width - 11) / 2;
                // Centres the bars and the text below them as one block.
                y = rect.Y + (rect.Height - barHeight - textSize.Height) / 2;
                textRect = new Rectangle(rect.X, y + barHeight, rect.Width, textSize.Height);
            }
            using (SolidBrush brush = new SolidBrush(Enabled ? ForeColor : Color.Gainsboro))
            {
                g.FillRectangle(brush, x, y, 4, barHeight);
                g.FillRectangle(brush, x + 7, y, 4, barHeight);
            }
            // HotkeyPrefix.Show underlines the character after an ampersand.
            Shapes.DrawText(g, textRect, Text, Font, ContentAlignment.MiddleCenter, Enabled ? ForeColor : Color.Gainsboro,
                System.Drawing.Text.HotkeyPrefix.Show);
        }
    }
}
