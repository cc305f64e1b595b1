/*
 * Draws a round button itself: the parent's background, a disc sized to the control's smaller
 * side, then its image or text. The disc is filled with semi-transparent white when checked or
 * hovered and always gets an outline. Checked swaps Image between the two images given to
 * Initialize. The image is centred at its own size and greyed when the button is disabled.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A round button with an image; checked, it shows its checked image on a lit disc.
    /// </summary>
    public class RoundButton : Button
    {
        /// <summary>
        /// The button's own selected flag; the base Button has no checked state.
        /// </summary>
        private bool isChecked;
        private bool hover;
        private Image checkedImage;
        private Image uncheckedImage;

        public RoundButton()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
        }

        /// <summary>
        /// Whether the button shows as selected.
        /// </summary>
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                // Without images from Initialize, Checked leaves Image alone, so an image assigned
                // directly stays.
                if (checkedImage != null || uncheckedImage != null)
                    Image = value ? checkedImage : uncheckedImage;
                Invalidate();
            }
        }

        /// <summary>
        /// Sets the images shown checked and unchecked.
        /// </summary>
        public void Initialize(Image checkedImage, Image uncheckedImage)
        {
            this.checkedImage = checkedImage;
            this.uncheckedImage = uncheckedImage;
            // Works before or after Checked is set, picking the image for the current state.
            Image = isChecked ? checkedImage : uncheckedImage;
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
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Shapes.PaintParentBackground(this, e, InvokePaintBackground);
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Example: a 40×30 button gives d = 28 and the circle at (6,1), one pixel in from the
            // shorter side.
            int d = System.Math.Min(Width, Height) - 2;
            Rectangle circle = new Rectangle((Width - d) / 2, (Height - d) / 2, d, d);
            if (isChecked || hover)
            {
                // Alpha 110 when checked and 50 when only hovered, so selection stands out over
                // hover.
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(isChecked ? 110 : 50, Color.White)))
                    g.FillEllipse(brush, circle);
            }
            // The outline is stronger when checked.
            using (Pen pen = new Pen(Color.FromArgb(isChecked ? 200 : 110, Color.White), 1.5f))
                g.DrawEllipse(pen, circle);

            Image image = Image;
            if (image != null)
            {
                // The image is centred on the control at its own size, not scaled to the circle.
                int x = (Width - image.Width) / 2, y = (Height - image.Height) / 2;
                if (Enabled)
                    g.DrawImage(image, x, y, image.Width, image.Height);
                else
                    ControlPaint.DrawImageDisabled(g, image, x, y, Color.Transparent);
            }
            else if (!string.IsNullOrEmpty(Text))
            {
                // Text is shown only when there is no image, centred in the circle.
                Shapes.DrawText(g, circle, Text, Font, ContentAlignment.MiddleCenter, Enabled ? ForeColor : SystemColors.GrayText);
            }
        }
    }
}
