/*
 * Extends the Windows Forms panel with rounded corners, a drop shadow and a dotted border, all
 * drawn in OnPaintBackground. When none of these is set, the base background painting runs
 * unchanged. Otherwise it paints the parent's background first, then the shadow, the face colour,
 * the background image and the dotted border. FaceRectangle takes the shadow's pixels from the
 * right and bottom, and every setter invalidates so the panel repaints with the new look.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A panel with rounded corners, an optional drop shadow and a dotted border.
    /// </summary>
    public class Panel : System.Windows.Forms.Panel
    {
        /// <summary>
        /// The border styles: those of Windows Forms and a dotted line.
        /// </summary>
        public enum Style
        {
            None,
            FixedSingle,
            Fixed3D,
            Dotted
        }

        /// <summary>
        /// Pixels the shadow is offset by and taken from the face's width and height.
        /// </summary>
        private const int ShadowSize = 3;

        private Corners roundCorners = Corners.None;
        private int cornerRadius = 6;
        private bool dropShadow;
        private Style borderStyle = Style.None;

        public Panel()
        {
            // ResizeRedraw repaints corners and shadow at every size; SupportsTransparentBackColor
            // allows a BackColor with alpha below 255.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// The corners drawn rounded.
        /// </summary>
        [DefaultValue(Corners.None)]
        public Corners RoundCorners
        {
            get { return roundCorners; }
            set { roundCorners = value; Invalidate(); }
        }

        /// <summary>
        /// The radius of the rounded corners.
        /// </summary>
        [DefaultValue(6)]
        public int CornerRadius
        {
            get { return cornerRadius; }
            set { cornerRadius = value; Invalidate(); }
        }

        /// <summary>
        /// Draws a shadow at the lower right of the panel.
        /// </summary>
        [DefaultValue(false)]
        public bool DropShadow
        {
            get { return dropShadow; }
            set { dropShadow = value; Invalidate(); }
        }

        /// <summary>
        /// The border of the panel.
        /// </summary>
        [DefaultValue(Style.None)]
        public new Style BorderStyle
        {
            get { return borderStyle; }
            set
            {
                // Dotted maps to the base border None below, so the base draws no frame and
                // OnPaintBackground draws the dotted line.
                borderStyle = value;
                switch (value)
                {
                    case Style.FixedSingle:
                        base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                        break;
                    case Style.Fixed3D:
                        base.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                        break;
                    default:
                        base.BorderStyle = System.Windows.Forms.BorderStyle.None;
                        break;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// The rectangle the panel's own colour fills (less the shadow).
        /// </summary>
        protected Rectangle FaceRectangle
        {
            get
            {
                Rectangle rect = ClientRectangle;
                if (dropShadow)
                {
                    // Example: a 100×50 client area with a shadow gives a 97×47 face, and the
                    // shadow is the same size moved to (3,3).
                    rect.Width -= ShadowSize;
                    rect.Height -= ShadowSize;
                }
                return rect;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (roundCorners == Corners.None && !dropShadow && borderStyle != Style.Dotted)
            {
                base.OnPaintBackground(e);
                return;
            }
            // The parent is painted first so the areas outside the rounded corners and beside the
            // shadow show the parent, not a square of BackColor.
            Shapes.PaintParentBackground(this, e, InvokePaintBackground);
            Graphics g = e.Graphics;
            Rectangle face = FaceRectangle;
            if (dropShadow)
            {
                Rectangle shadow = face;
                shadow.Offset(ShadowSize, ShadowSize);
                Shapes.DrawRectangle(g, shadow, roundCorners, cornerRadius, Colors.Shadow);
            }
            // A fully transparent BackColor leaves the parent's background showing through the
            // face.
            if (BackColor.A > 0)
                Shapes.DrawRectangle(g, face, roundCorners, cornerRadius, BackColor);
            // The image is stretched to fill the face rectangle.
            if (BackgroundImage != null)
                g.DrawImage(BackgroundImage, face);
            if (borderStyle == Style.Dotted)
            {
                // One pixel less width and height keeps the pen's right and bottom edges inside
                // the face: a 97×47 face gives a 96×46 outline.
                Rectangle border = new Rectangle(face.X, face.Y, face.Width - 1, face.Height - 1);
                using (GraphicsPath path = Shapes.GetRectanglePath(border, roundCorners, cornerRadius))
                using (Pen pen = new Pen(ForeColor) { DashStyle = DashStyle.Dot })
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.DrawPath(pen, path);
                }
            }
        }
    }
}
