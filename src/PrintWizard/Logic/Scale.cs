using System.Drawing;
using System.Windows.Forms;

namespace ZenveNo.PrintWizard.Logic
{
    /// <summary>
    /// Multiplies sizes, paddings and rectangles by a ratio; integer results truncate each product
    /// toward zero.
    /// </summary>
    public static class Scale
    {
        /// <summary>
        /// Screen DPI at which one DIP is one pixel; public and writable, and every DPI overload
        /// divides by it.
        /// </summary>
        public static float Dip = 96.0f;

        /// <summary>
        /// Size をスケーリングする。（Round-Tripping用）
        /// </summary>
        /// <param name="size"></param>
        /// <param name="ratio"></param>
        /// <returns></returns>
        public static SizeF Size(SizeF size, double ratio)
        {
            return new SizeF((float)(size.Width * ratio), (float)(size.Height * ratio));
        }

        /// <summary>
        /// Size をスケーリング（Windows.Forms.Control.Scale と互換性はない）
        /// </summary>
        /// <param name="size"></param>
        /// <param name="ratio"></param>
        /// <returns></returns>
        public static System.Drawing.Size Size(System.Drawing.Size size, double ratio)
        {
            // Example: 101 x 33 at ratio 0.5 gives 50 x 16.
            return new System.Drawing.Size((int)(size.Width * ratio), (int)(size.Height * ratio));
        }

        /// <summary>
        /// Size をスケーリング。(Drawing.Contorl.Scale とはスケール比の計算が異なる）
        /// </summary>
        /// <param name="size"></param>
        /// <param name="ratio"></param>
        /// <param name="dpiX"></param>
        /// <param name="dpiY"></param>
        /// <returns></returns>
        public static System.Drawing.Size Size(System.Drawing.Size size, double ratio, float dpiX, float dpiY)
        {
            // The DPI factor goes first, then the ratio, then truncation: 794 x 1122 at 144 DPI
            // and ratio 1 gives 1191 x 1683.
            SizeF newSize = new SizeF((dpiX / Dip) * size.Width, (dpiY / Dip) * size.Height);
            return System.Drawing.Size.Truncate(Size(newSize, ratio));
        }

        /// <summary>
        /// Padding をスケーリングする。
        /// </summary>
        /// <param name="padding"></param>
        /// <param name="ratio"></param>
        /// <returns></returns>
        public static System.Windows.Forms.Padding Padding(System.Windows.Forms.Padding padding, double ratio)
        {
            // Each side truncates on its own, so a side of 1 at ratio 0.5 becomes 0.
            return new System.Windows.Forms.Padding((int)(padding.Left * ratio), (int)(padding.Top * ratio), (int)(padding.Right * ratio), (int)(padding.Bottom * ratio));
        }

        /// <summary>
        /// Rectangleをスケーリングする。(Drawing.Control.Scaleとはスケール比の計算が異なる）
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="ratio"></param>
        /// <returns></returns>
        public static System.Drawing.Rectangle Rectangle(System.Drawing.Rectangle rect, double ratio)
        {
            // Position and size truncate separately, so the right edge can fall one pixel short: X
            // 3, width 3 at ratio 0.5 gives X 1, width 1.
            return new Rectangle((int)(rect.X * ratio), (int)(rect.Y * ratio), (int)(rect.Width * ratio), (int)(rect.Height * ratio));
        }

        /// <summary>
        /// Rectangleをスケーリングする。(Drawing.Control.Scaleとはスケール比の計算が異なる）
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="ratio"></param>
        /// <returns></returns>
        public static RectangleF Rectangle(RectangleF rect, double ratio)
        {
            return new RectangleF((float)(rect.X * ratio), (float)(rect.Y * ratio), (float)(rect.Width * ratio), (float)(rect.Height * ratio));
        }

        /// <summary>
        /// Rectangle をスケーリング。（Drawing.Control.Scaleとはスケール比の計算が異なる）
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="ratio"></param>
        /// <param name="dpiX"></param>
        /// <param name="dpiY"></param>
        /// <returns></returns>
        public static System.Drawing.Rectangle Rectangle(System.Drawing.RectangleF rect, double ratio, float dpiX, float dpiY)
        {
            // Same order as the Size overload: each value is multiplied by dpi / Dip, then by
            // ratio, then truncated.
            System.Drawing.RectangleF newRect = new System.Drawing.RectangleF(rect.X * (dpiX / Scale.Dip), rect.Y * (dpiY / Scale.Dip), rect.Width * (dpiX / Scale.Dip), rect.Height * (dpiY / Scale.Dip));
            return System.Drawing.Rectangle.Truncate(Rectangle(newRect, ratio));
        }
    }
}
