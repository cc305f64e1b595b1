/*
 * Draws small coloured badges with a centred white caption for the Pass, Refer and Incomplete
 * results. RenderBitmap builds each badge: it sizes a new bitmap to the text, then paints the
 * shadow, the gradient background and the text in that order, so each layer covers the one before.
 */
#region

using System.Drawing;
using System.Windows.Forms;

using ZenveNo.UI;

#endregion

namespace ZALNERO.DPOAE.UI.DPTestUI
{
    public class StatusBitmap
    {
        private const TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter;

        /// <summary>
        /// Used for both measuring and drawing, so the measured size fits the drawn text.
        /// </summary>
        private static readonly Font font = new Font("Tahoma", 18.0f, FontStyle.Bold, GraphicsUnit.Pixel);

        public static Bitmap Pass()
        {
            return RenderBitmap(Properties.Resources.Pass, Color.FromArgb(60, 200, 60));
        }
        public static Bitmap Refer()
        {
            return RenderBitmap(Properties.Resources.Refer, Color.FromArgb(255, 190, 0));
        }

        public static Bitmap Incomplete()
        {
            return RenderBitmap(Properties.Resources.Incomplete, Color.FromArgb(255, 190, 0));
        }


        public static Bitmap RenderBitmap(string text, Color backgroundColor)
        {
            // The proposed size of 64 x 24 only guides the measurement; the result is the text's
            // own size.
            Size size = TextRenderer.MeasureText(text, font, new Size(64, 24), flags);

            // The extra 24 x 12 pixels hold the padding and the shadow offset; the caller receives
            // the bitmap.
            Bitmap bitmap = new Bitmap(size.Width + 24, size.Height + 12);
            var g = Graphics.FromImage(bitmap);
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            DrawShadow(g, size);
            DrawBackground(g, size, backgroundColor);
            DrawText(g, size, text);

            return bitmap;
        }

        private static void DrawShadow(Graphics g, Size size)
        {
            Rectangle bounds = new Rectangle(new Point(0, 0), size);
            // Inflating by 10,4 and then shifting by 14,8 puts the shadow at (4,4), sized width+20
            // by height+8, so it ends exactly at the bitmap's right and bottom edges.
            bounds.Inflate(10, 4);
            bounds.Offset(14, 8);
            Shapes.DrawRectangle(g, bounds, Corners.All, 5, Color.FromArgb(60, Color.Black));
        }

        private static void DrawBackground(Graphics g, Size size, Color color)
        {
            Rectangle bounds = new Rectangle(new Point(0, 0), size);
            bounds.Inflate(10, 4);
            // After the same inflate, an offset of 10,4 puts the background at (0,0), leaving a
            // 4-pixel strip on the right and below where the shadow shows.
            bounds.Offset(10, 4);
            // The gradient's end colour is each channel minus 30, taken as an absolute value:
            // (60,200,60) gives (30,170,30), while a channel of 0 gives 30.
            Shapes.DrawGradientRectangle(g, bounds, 5, color, Color.FromArgb(System.Math.Abs(color.R - 30), System.Math.Abs(color.G - 30), System.Math.Abs(color.B - 30)), 90);
            Shapes.DrawMediumReflex(g, bounds, 5, Color.FromArgb(30, Color.White), Color.Transparent, -90);
        }

        private static void DrawText(Graphics g, Size size, string text)
        {
            Rectangle bounds = new Rectangle(new Point(0, 0), size);
            // The text box at (9,3) sits roughly centred on the background, whose padded content
            // starts at (10,4).
            bounds.Offset(9, 3);
            TextRenderer.DrawText(g, text, font, bounds, Color.White, flags);
        }
    }
}
