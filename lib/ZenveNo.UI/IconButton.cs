/*
 * Draws a flat button entirely itself over the parent's background. The mouse handlers set the
 * hover and pressed flags and invalidate, and OnPaint reads those flags, together with focus, to
 * draw a translucent white highlight. It then draws the image centred in the space above the text,
 * shifted a pixel while pressed, and draws the text in a strip along the bottom.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A flat button showing its image (and its text, if any, under the image) over the parent's
    /// background, lit up when the mouse is over it or it is pressed.
    /// </summary>
    public class IconButton : Button
    {
        /// <summary>
        /// By default an ampersand marks the next letter as the mnemonic and is shown underlined.
        /// </summary>
        private HotkeyPrefix hotkey = HotkeyPrefix.Show;
        private bool hover;
        private bool pressed;

        public IconButton()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
            FlatStyle = FlatStyle.Flat;
            // The flat, borderless base settings matter little, because OnPaint never calls the
            // base painting.
            FlatAppearance.BorderSize = 0;
        }

        /// <summary>
        /// How an ampersand in the text shows.
        /// </summary>
        [DefaultValue(HotkeyPrefix.Show)]
        public HotkeyPrefix Hotkey
        {
            get { return hotkey; }
            set { hotkey = value; Invalidate(); }
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            hover = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            hover = false;
            // Leaving the button also clears the pressed state, so dragging out with the button
            // held drops the pressed look.
            pressed = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only the left button shows the pressed look; any other button clears it.
            pressed = e.Button == MouseButtons.Left;
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            pressed = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Shapes.PaintParentBackground(this, e, InvokePaintBackground);
            g.SmoothingMode = SmoothingMode.AntiAlias;

            Rectangle rect = new Rectangle(0, 0, Width - 1, Height - 1);
            // The highlight appears only while the button is enabled and is hovered, pressed, or
            // focused with focus cues showing.
            if (Enabled && (hover || pressed || Focused && ShowFocusCues))
            {
                // Pressing raises the fill alpha from 50 to 90, so the button shows brighter while
                // held.
                Color light = Color.FromArgb(pressed ? 90 : 50, Color.White);
                Shapes.DrawRectangle(g, rect, Corners.All, 4, light);
                using (GraphicsPath path = Shapes.GetRectanglePath(rect, Corners.All, 4))
                using (Pen pen = new Pen(Color.FromArgb(120, Color.White)))
                    g.DrawPath(pen, path);
            }

            Image image = Image;
            bool hasText = !string.IsNullOrEmpty(Text);
            int textHeight = hasText ? Font.Height : 0;
            if (image != null)
            {
                // The image is centred in the height left above the text line. For example, a
                // height of 48, an image 32 high and a font 13 high give a y of 1; pressing adds a
                // pixel to both x and y.
                int x = (Width - image.Width) / 2 + (pressed ? 1 : 0);
                int y = (Height - image.Height - textHeight) / 2 + (pressed ? 1 : 0);
                if (Enabled)
                    g.DrawImage(image, x, y, image.Width, image.Height);
                else
                    ControlPaint.DrawImageDisabled(g, image, x, y, Color.Transparent);
            }
            if (hasText)
            {
                // With an image, the text gets a strip one font height plus 2 high at the bottom;
                // without one, it is centred in the whole client area.
                Rectangle textRect = image != null
                    ? new Rectangle(0, Height - textHeight - 2, Width, textHeight + 2)
                    : ClientRectangle;
                // Passes the Hotkey setting on, so ampersands show as that setting says.
                Shapes.DrawText(g, textRect, Text, Font, ContentAlignment.MiddleCenter,
                    Enabled ? ForeColor : SystemColors.GrayText, hotkey);
            }
        }
    }
}
