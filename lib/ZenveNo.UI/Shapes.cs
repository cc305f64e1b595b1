using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// Drawing helpers shared by the controls and the print elements: rounded rectangles,
    /// gradients, text, images, arrows and rotation.
    /// </summary>
    public static class Shapes
    {
        /// <summary>
        /// The outline of a rectangle whose given corners are rounded with the radius.
        /// </summary>
        public static GraphicsPath GetRectanglePath(Rectangle rect, Corners corners, int radius)
        {
            GraphicsPath path = new GraphicsPath();
            int d = Math.Min(radius * 2, Math.Min(rect.Width, rect.Height));
            if (d <= 0 || corners == Corners.None)
            {
                path.AddRectangle(rect);
                return path;
            }

            if ((corners & Corners.TopLeft) != 0)
                path.AddArc(rect.X, rect.Y, d, d, 180, 90);
            else
                path.AddLine(rect.X, rect.Y, rect.X, rect.Y);

            if ((corners & Corners.TopRight) != 0)
                path.AddArc(rect.Right - d, rect.Y, d, d, 270, 90);
            else
                path.AddLine(rect.Right, rect.Y, rect.Right, rect.Y);

            if ((corners & Corners.BottomRight) != 0)
                path.AddArc(rect.Right - d, rect.Bottom - d, d, d, 0, 90);
            else
                path.AddLine(rect.Right, rect.Bottom, rect.Right, rect.Bottom);

            if ((corners & Corners.BottomLeft) != 0)
                path.AddArc(rect.X, rect.Bottom - d, d, d, 90, 90);
            else
                path.AddLine(rect.X, rect.Bottom, rect.X, rect.Bottom);

            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Fills a rectangle with the colour, the given corners rounded.
        /// </summary>
        public static void DrawRectangle(Graphics g, Rectangle rect, Corners corners, int radius, Color color)
        {
            using (GraphicsPath path = GetRectanglePath(rect, corners, radius))
            using (SolidBrush brush = new SolidBrush(color))
            {
                SmoothingMode old = g.SmoothingMode;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.FillPath(brush, path);
                g.SmoothingMode = old;
            }
        }

        /// <summary>
        /// Fills a rectangle with all corners rounded with a linear gradient from color1 to color2
        /// at the angle (degrees, 90 is top to bottom).
        /// </summary>
        public static void DrawGradientRectangle(Graphics g, Rectangle rect, int radius, Color color1, Color color2, int angle)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
                return;
            using (GraphicsPath path = GetRectanglePath(rect, Corners.All, radius))
            using (LinearGradientBrush brush = new LinearGradientBrush(rect, color1, color2, angle))
            {
                SmoothingMode old = g.SmoothingMode;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.FillPath(brush, path);
                g.SmoothingMode = old;
            }
        }

        /// <summary>
        /// Draws the glossy reflex over the upper half of a rounded rectangle: a gradient from
        /// color1 to color2 at the angle.
        /// </summary>
        public static void DrawMediumReflex(Graphics g, Rectangle rect, int radius, Color color1, Color color2, int angle)
        {
            Rectangle upper = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height / 2);
            if (upper.Width <= 0 || upper.Height <= 0)
                return;
            using (GraphicsPath path = GetRectanglePath(upper, Corners.Top, radius))
            using (LinearGradientBrush brush = new LinearGradientBrush(upper, color1, color2, angle))
            {
                SmoothingMode old = g.SmoothingMode;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.FillPath(brush, path);
                g.SmoothingMode = old;
            }
        }

        /// <summary>
        /// Draws a cross from corner to corner of the rectangle.
        /// </summary>
        public static void DrawX(Graphics g, Rectangle rect, Color color)
        {
            using (Pen pen = new Pen(color, 2f))
            {
                g.DrawLine(pen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                g.DrawLine(pen, rect.Left, rect.Bottom, rect.Right, rect.Top);
            }
        }

        /// <summary>
        /// Fills a triangle pointing in the direction, centred in the rectangle.
        /// </summary>
        public static void DrawArrow(Graphics g, Rectangle rect, ArrowDirection direction, Color color)
        {
            Point[] points;
            int cx = rect.X + rect.Width / 2, cy = rect.Y + rect.Height / 2;
            switch (direction)
            {
                case ArrowDirection.Up:
                    points = new[] { new Point(rect.Left, rect.Bottom), new Point(rect.Right, rect.Bottom), new Point(cx, rect.Top) };
                    break;
                case ArrowDirection.Down:
                    points = new[] { new Point(rect.Left, rect.Top), new Point(rect.Right, rect.Top), new Point(cx, rect.Bottom) };
                    break;
                case ArrowDirection.Left:
                    points = new[] { new Point(rect.Right, rect.Top), new Point(rect.Right, rect.Bottom), new Point(rect.Left, cy) };
                    break;
                default:
                    points = new[] { new Point(rect.Left, rect.Top), new Point(rect.Left, rect.Bottom), new Point(rect.Right, cy) };
                    break;
            }
            using (SolidBrush brush = new SolidBrush(color))
            {
                SmoothingMode old = g.SmoothingMode;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.FillPolygon(brush, points);
                g.SmoothingMode = old;
            }
        }

        /// <summary>
        /// Draws the image at its own size, placed in the rectangle by the alignment.
        /// </summary>
        public static void DrawImage(Graphics g, Rectangle rect, Image image, ContentAlignment alignment)
        {
            if (image == null)
                return;
            int x, y;
            switch (alignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    x = rect.Left;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    x = rect.Right - image.Width;
                    break;
                default:
                    x = rect.Left + (rect.Width - image.Width) / 2;
                    break;
            }
            switch (alignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    y = rect.Top;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    y = rect.Bottom - image.Height;
                    break;
                default:
                    y = rect.Top + (rect.Height - image.Height) / 2;
                    break;
            }
            g.DrawImage(image, x, y, image.Width, image.Height);
        }

        /// <summary>
        /// Draws text in the rectangle, placed by the alignment, on one line (clipped).
        /// </summary>
        public static void DrawText(Graphics g, Rectangle rect, string text, Font font, ContentAlignment alignment, Color color)
        {
            DrawText(g, rect, text, font, alignment, color, HotkeyPrefix.None, false);
        }

        /// <summary>
        /// Draws text in the rectangle, placed by the alignment; the hotkey prefix decides how an
        /// ampersand shows.
        /// </summary>
        public static void DrawText(Graphics g, Rectangle rect, string text, Font font, ContentAlignment alignment, Color color, HotkeyPrefix hotkey)
        {
            DrawText(g, rect, text, font, alignment, color, hotkey, false);
        }

        /// <summary>
        /// Draws text in the rectangle, placed by the alignment, wrapped at words when wordWrap is
        /// set.
        /// </summary>
        public static void DrawText(Graphics g, Rectangle rect, string text, Font font, ContentAlignment alignment, Color color, HotkeyPrefix hotkey, bool wordWrap)
        {
            using (StringFormat format = CreateFormat(alignment))
            {
                format.HotkeyPrefix = hotkey;
                if (!wordWrap)
                    format.FormatFlags |= StringFormatFlags.NoWrap;
                DrawString(g, rect, text, font, color, format);
            }
        }

        /// <summary>
        /// Draws text in the rectangle with the given format; its alignments are replaced by the
        /// content alignment.
        /// </summary>
        public static void DrawText(Graphics g, Rectangle rect, string text, Font font, ContentAlignment alignment, Color color, StringFormat format)
        {
            using (StringFormat f = new StringFormat(format ?? StringFormat.GenericDefault))
            {
                using (StringFormat a = CreateFormat(alignment))
                {
                    f.Alignment = a.Alignment;
                    f.LineAlignment = a.LineAlignment;
                }
                DrawString(g, rect, text, font, color, f);
            }
        }

        /// <summary>
        /// Draws one line of text in the rectangle, vertically centred, placed horizontally by the
        /// alignment.
        /// </summary>
        public static void DrawText(Graphics g, Rectangle rect, string text, Font font, HorizontalAlignment alignment, Color color, HotkeyPrefix hotkey)
        {
            DrawText(g, rect, text, font, ToContent(alignment, true), color, hotkey, false);
        }

        /// <summary>
        /// Draws text in the rectangle placed horizontally by the alignment, wrapped at words when
        /// wordWrap is set, vertically centred when centerVertically is set (else at the top).
        /// </summary>
        public static void DrawText(Graphics g, Rectangle rect, string text, Font font, HorizontalAlignment alignment, Color color, bool wordWrap, bool centerVertically)
        {
            DrawText(g, rect, text, font, ToContent(alignment, centerVertically), color, HotkeyPrefix.None, wordWrap);
        }

        /// <summary>
        /// Turns the graphics by the angle (degrees) about the centre of the rectangle and gives
        /// back the rectangle to draw into in the turned coordinates (width and height swapped at
        /// 90 and 270 degrees).
        /// </summary>
        public static void Rotate(Graphics g, ref Rectangle rect, int angle)
        {
            angle %= 360;
            if (angle == 0)
                return;
            float cx = rect.X + rect.Width / 2f, cy = rect.Y + rect.Height / 2f;
            g.TranslateTransform(cx, cy);
            g.RotateTransform(angle);
            int w = rect.Width, h = rect.Height;
            if (Math.Abs(angle) == 90 || Math.Abs(angle) == 270)
            {
                w = rect.Height;
                h = rect.Width;
            }
            rect = new Rectangle(-w / 2, -h / 2, w, h);
        }

        /// <summary>
        /// The font of the given family and style whose size (between min and max points) makes
        /// the text fill the size as far as it fits.
        /// </summary>
        public static Font ScaleFont(Graphics g, float min, float max, Size size, string text, Font font, StringFormat format)
        {
            if (font == null || string.IsNullOrEmpty(text) || size.Width <= 0 || size.Height <= 0)
                return font;
            float lo = min, hi = max;
            while (hi - lo > 0.5f)
            {
                float mid = (lo + hi) / 2f;
                using (Font f = new Font(font.FontFamily, mid, font.Style, GraphicsUnit.Point))
                {
                    SizeF needed = g.MeasureString(text, f, new SizeF(size.Width, 100000f), format);
                    if (needed.Width <= size.Width && needed.Height <= size.Height)
                        lo = mid;
                    else
                        hi = mid;
                }
            }
            return new Font(font.FontFamily, lo, font.Style, GraphicsUnit.Point);
        }

        private static void DrawString(Graphics g, Rectangle rect, string text, Font font, Color color, StringFormat format)
        {
            if (string.IsNullOrEmpty(text) || font == null)
                return;
            format.Trimming = StringTrimming.EllipsisCharacter;
            using (SolidBrush brush = new SolidBrush(color))
                g.DrawString(text, font, brush, rect, format);
        }

        internal static StringFormat CreateFormat(ContentAlignment alignment)
        {
            StringFormat format = new StringFormat();
            switch (alignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    format.Alignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    format.Alignment = StringAlignment.Far;
                    break;
                default:
                    format.Alignment = StringAlignment.Center;
                    break;
            }
            switch (alignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    format.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    format.LineAlignment = StringAlignment.Far;
                    break;
                default:
                    format.LineAlignment = StringAlignment.Center;
                    break;
            }
            return format;
        }

        internal static ContentAlignment ToContent(HorizontalAlignment alignment, bool middle)
        {
            switch (alignment)
            {
                case HorizontalAlignment.Left:
                    return middle ? ContentAlignment.MiddleLeft : ContentAlignment.TopLeft;
                case HorizontalAlignment.Right:
                    return middle ? ContentAlignment.MiddleRight : ContentAlignment.TopRight;
                default:
                    return middle ? ContentAlignment.MiddleCenter : ContentAlignment.TopCenter;
            }
        }

        /// <summary>
        /// Paints the parent's background behind a control, so its own painting shows the parent
        /// where it leaves the area empty (transparent look, rounded corners). The control passes
        /// its InvokePaintBackground.
        /// </summary>
        internal static void PaintParentBackground(Control control, PaintEventArgs e, Action<Control, PaintEventArgs> invokePaintBackground)
        {
            Control parent = control.Parent;
            if (parent == null)
            {
                e.Graphics.Clear(SystemColors.Control);
                return;
            }
            GraphicsState state = e.Graphics.Save();
            e.Graphics.TranslateTransform(-control.Left, -control.Top);
            Rectangle clip = e.ClipRectangle;
            clip.Offset(control.Location);
            using (PaintEventArgs pe = new PaintEventArgs(e.Graphics, clip))
                invokePaintBackground(parent, pe);
            e.Graphics.Restore(state);
        }
    }
}
