/*
 * Renders pass, refer and incomplete status badges as bitmaps: white centered text on a rounded
 * coloured rectangle with a drop shadow. Each public factory first sets the shared static font, 18
 * pixel bold for the simple-view badge and 14 pixel bold for the compact one, then calls the
 * matching renderer, which reads that font; a renderer called directly uses whatever font the last
 * factory set. The compact badge sizes itself to the measured text, while the simple-view badge is
 * always 181 by 38 pixels.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using ZenveNo.UI;
using ZALNERO.TEOAE.TECommonTestUI.Properties;

namespace ZALNERO.TEOAE.TECommonTestUI {
    public class StatusBitmap {
        /// <summary>
        /// Centers text both ways in its rectangle; used both for measuring and for drawing the
        /// compact badge.
        /// </summary>
        private const TextFormatFlags flags = TextFormatFlags.Default | TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter;

        private static Font font;

        public static Bitmap PassForSimpleView() {
            font = new Font("Tahoma", 18, FontStyle.Bold, GraphicsUnit.Pixel);
            return RenderBitmapForSimpleView(Resources.Str_PASS, Color.LimeGreen);
        }
        public static Bitmap ReferForSimpleView() {
            font = new Font("Tahoma", 18, FontStyle.Bold, GraphicsUnit.Pixel);
            return RenderBitmapForSimpleView(Resources.Str_REFER, Color.FromArgb(255, 190, 0));
        }
        public static Bitmap IncompleteForSimpleView() {
            font = new Font("Tahoma", 18, FontStyle.Bold, GraphicsUnit.Pixel);
            return RenderBitmapForSimpleView(Resources.Str_INCOMPLETE, Color.FromArgb(255, 190, 0));
        }

        /// <summary>
        /// Shadow and background are both the bitmap inset by 4 pixels, 173 by 30 at (4,4); the
        /// shadow is shifted to (6,6) and drawn first, so the background covers all but its lower
        /// right edge.
        /// </summary>
        public static Bitmap RenderBitmapForSimpleView(string text, Color backgroundColor) {
            var size = new Size(181, 38);
            var bitmap = new Bitmap(size.Width, size.Height);
            var graphics = Graphics.FromImage(bitmap);
            graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            
            Rectangle shadow = new Rectangle(new Point(0, 0), size);
            shadow.Inflate(-4, -4);
            shadow.Offset(2, 2);
            Shapes.DrawRectangle(graphics, shadow, Corners.All, 5, Colors.Shadow);

            Rectangle background = new Rectangle(new Point(0, 0), size);
            background.Inflate(-4, -4);
            Shapes.DrawRectangle(graphics, background, Corners.All, 5, backgroundColor);
            TextRenderer.DrawText(graphics, text, font, background, Color.White, flags);
            return bitmap; 
        }


        public static Bitmap Pass() {
            font = new Font("Tahoma", 14, FontStyle.Bold, GraphicsUnit.Pixel);
            return RenderBitmap(Resources.Str_PASS, Color.LimeGreen);
        }
        public static Bitmap Refer() {
            font = new Font("Tahoma", 14, FontStyle.Bold, GraphicsUnit.Pixel);
            return RenderBitmap(Resources.Str_REFER, Color.FromArgb(255, 190, 0));
        }
        public static Bitmap Incomplete() {
            font = new Font("Tahoma", 14, FontStyle.Bold, GraphicsUnit.Pixel);
            return RenderBitmap(Resources.Str_INCOMPLETE, Color.FromArgb(255, 190, 0));
        }

        public static Bitmap RenderBitmap(string text, Color backgroundColor) {
            // The measured text size drives every rectangle below; the bitmap adds 24 pixels of
            // width and 12 of height, so a 50 by 17 measure gives a 74 by 29 bitmap.
            Size size = TextRenderer.MeasureText(text, font, new Size(64, 24), flags);
            Bitmap bitmap = new Bitmap(size.Width + 24, size.Height + 12);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            graphics.SmoothingMode = SmoothingMode.HighQuality;

            DrawShadow(graphics, size);
            DrawBackground(graphics, size, backgroundColor);
            DrawText(graphics, size, text);

            return bitmap;
        }

        /// <summary>
        /// Grows the text rectangle by 10 on each side horizontally and 4 vertically, then shifts
        /// it by (14,8); for a w by h measure this gives (4,4) with size w+20 by h+8, reaching
        /// exactly the bitmap's right and bottom edges.
        /// </summary>
        private static void DrawShadow(Graphics graphics, Size size) {
            Rectangle shadow = new Rectangle(new Point(0, 0), size);
            shadow.Inflate(5 * 2, 2 * 2);
            shadow.Offset(7 * 2, 4 * 2);
            Shapes.DrawRectangle(graphics, shadow, Corners.All, 5, Color.FromArgb(60, Color.Black));
        }

        /// <summary>
        /// The same growth shifted by (10,4) lands at (0,0) with size w+20 by h+8, so the shadow
        /// shows 4 pixels right and below. The second gradient colour takes 30 off each channel as
        /// an absolute difference: LimeGreen (50,205,50) gives (20,175,20) and (255,190,0) gives
        /// (225,160,30).
        /// </summary>
        private static void DrawBackground(Graphics graphics, Size size, Color color) {
            Rectangle background = new Rectangle(new Point(0,0), size);
            background.Inflate(5 * 2, 2 * 2);
            background.Offset(5 * 2, 2 * 2);
            Shapes.DrawGradientRectangle(graphics, background, 5, color, Color.FromArgb(System.Math.Abs(color.R - 30), System.Math.Abs(color.G - 30), System.Math.Abs(color.B - 30)), 90);
            Shapes.DrawMediumReflex(graphics, background, 5, Color.FromArgb(30, Color.White), Color.Transparent, -90);
        }

        /// <summary>
        /// Places the measured text rectangle at (9,3), which keeps it inside the background drawn
        /// at (0,0) with size w+20 by h+8.
        /// </summary>
        private static void DrawText(Graphics graphics, Size size, string text) {
            Rectangle statusArea = new Rectangle(new Point(0, 0), size);
            statusArea.Offset(4 * 2 + 1, 1 * 2 + 1);
            TextRenderer.DrawText(graphics, text, font, statusArea, Color.White, flags);
        }
    }
}
