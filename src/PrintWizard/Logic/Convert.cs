/*
 * Converts lengths between millimetres, inches, hundredths of an inch and device-independent
 * pixels, and turns a Bitmap into a Base64 PNG string and back. The ToDips overloads share one
 * formula. When the metric is Millimeters the value is used as is; any other metric divides it by
 * 25.4 through ToInch. The result is then multiplied by the DPI and divided by 96. The Size and
 * Padding overloads apply this per component, and the four-argument forms use separate X and Y
 * DPI. The methods keep no state, so they can be called in any order.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace ZenveNo.PrintWizard.Logic
{
    /// <summary>
    /// Inside this namespace the name Convert resolves to this class, which is why the Base64 calls
    /// below spell out System.Convert.
    /// </summary>
    public static class Convert
    {
        /// <summary>
        /// Dip 型に変換する。
        /// </summary>
        /// <param name="size"></param>
        /// <param name="dpi"></param>
        /// <param name="metric"></param>
        /// <returns></returns>
        public static double ToDips(double size, float dpi, Metric metric)
        {
            // Example: size 254, dpi 144 and a metric other than Millimeters give 254 / 25.4 = 10,
            // then 10 * 144 / 96 = 15. With Millimeters the same call gives 254 * 144 / 96 = 381.
            return (((metric == Metric.Millimeters) ? size : ToInch(size)) * dpi) / 96d;
        }

        /// <summary>
        /// Dip 型に変換する。
        /// </summary>
        /// <param name="size"></param>
        /// <param name="dpi"></param>
        /// <param name="metric"></param>
        /// <returns></returns>
        public static SizeF ToDips(Size size, float dpi, Metric metric)
        {
            double w = (((metric == Metric.Millimeters) ? size.Width : ToInch(size.Width)) * dpi) / 96d;
            double h = (((metric == Metric.Millimeters) ? size.Height : ToInch(size.Height)) * dpi) / 96d;

            // The doubles are narrowed to float for SizeF, so very large or very precise results
            // lose precision.
            return new SizeF((float)w, (float)h);
        }

        /// <summary>
        /// Dip 型に変換する。
        /// </summary>
        /// <param name="size"></param>
        /// <param name="dpiX"></param>
        /// <param name="dpiY"></param>
        /// <param name="metric"></param>
        /// <returns></returns>
        public static SizeF ToDips(Size size, float dpiX, float dpiY, Metric metric)
        {
            // Width uses dpiX and height uses dpiY, so each axis follows its own device
            // resolution.
            double w = (((metric == Metric.Millimeters) ? size.Width : ToInch(size.Width)) * dpiX) / 96d;
            double h = (((metric == Metric.Millimeters) ? size.Height : ToInch(size.Height)) * dpiY) / 96d;

            return new SizeF((float)w, (float)h);
        }

        /// <summary>
        /// Dip 型に変換する。
        /// </summary>
        /// <param name="padding"></param>
        /// <param name="dpi"></param>
        /// <param name="metric"></param>
        /// <returns></returns>
        public static System.Windows.Forms.Padding ToDips(System.Windows.Forms.Padding padding, float dpi, Metric metric)
        {
            double l = (((metric == Metric.Millimeters) ? padding.Left : ToInch(padding.Left)) * dpi) / 96d;
            double r = (((metric == Metric.Millimeters) ? padding.Right : ToInch(padding.Right)) * dpi) / 96d;
            double t = (((metric == Metric.Millimeters) ? padding.Top : ToInch(padding.Top)) * dpi) / 96d;
            double b = (((metric == Metric.Millimeters) ? padding.Bottom : ToInch(padding.Bottom)) * dpi) / 96d;

            // The (int) casts truncate toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
            // Padding's constructor takes left, top, right, bottom, hence t is passed before r.
            return new Padding((int)l, (int)t, (int)r, (int)b);
        }

        /// <summary>
        /// Dip 型に変換する。
        /// </summary>
        /// <param name="padding"></param>
        /// <param name="dpiX"></param>
        /// <param name="dpiY"></param>
        /// <param name="metric"></param>
        /// <returns></returns>
        public static System.Windows.Forms.Padding ToDips(System.Windows.Forms.Padding padding, float dpiX, float dpiY, Metric metric)
        {
            // Left and right follow dpiX, while top and bottom follow dpiY.
            double l = (((metric == Metric.Millimeters) ? padding.Left : ToInch(padding.Left)) * dpiX) / 96d;
            double r = (((metric == Metric.Millimeters) ? padding.Right : ToInch(padding.Right)) * dpiX) / 96d;
            double t = (((metric == Metric.Millimeters) ? padding.Top : ToInch(padding.Top)) * dpiY) / 96d;
            double b = (((metric == Metric.Millimeters) ? padding.Bottom : ToInch(padding.Bottom)) * dpiY) / 96d;

            return new Padding((int)l, (int)t, (int)r, (int)b);
        }

        /// <summary>
        /// ミリメートルをインチに変換する。
        /// </summary>
        /// <param name="mm"></param>
        /// <returns></returns>
        public static double ToInch(double mm)
        {
            // 25.4 millimetres make one inch, so 50.8 gives 2.
            return mm / 25.4;
        }

        /// <summary>
        /// インチをミリメートルに変換する。
        /// </summary>
        /// <param name="inch"></param>
        /// <returns></returns>
        public static double ToMm(double inch)
        {
            return inch * 25.4;
        }

        /// <summary>
        /// mm → 1/100 inch
        /// </summary>
        /// <param name="mm"></param>
        /// <returns></returns>
        public static double ToInch100(double mm)
        {
            // Example: 25.4 mm is 1 inch, which is 100 hundredths.
            return mm / 25.4 * 100d;
        }

        /// <summary>
        /// 指定したビットマップイメージを文字列データに変換する
        /// </summary>
        /// <param name="bitmap">変換するビットマップ</param>
        public static string ToString(Bitmap bitmap)
        {

            //ビットマップが設定されているか
            if (bitmap != null)
            {
                //メモリストリームを作成
                MemoryStream ms = new MemoryStream();
                //ビットマップをメモリストリームに保存
                bitmap.Save(ms, ImageFormat.Png);
                //メモリストリームをバイト配列に変換
                byte[] bytes = ms.ToArray();
                //バイト配列ストリームをBase64型文字列に変換し、戻り値へ。
                return System.Convert.ToBase64String(bytes);
            }
            else
                //ビットマップが設定されていない場合
                return null;

        }

        /// <summary>
        /// 文字列からビットマップイメージに変換する
        /// </summary>
        /// <param name="bitmapString">変換する文字列</param>
        public static Bitmap ToBitmap(string bitmapString)
        {
            //文字列が設定されているか
            if (bitmapString != null)
            {
                //文字列が空かを確認
                if (bitmapString.Length == 0)
                {
                    // An empty string yields null rather than an empty bitmap. Invalid Base64
                    // makes FromBase64String throw FormatException, and bytes that are not an
                    // image make the Bitmap constructor throw. GDI+ keeps reading from the
                    // MemoryStream while the bitmap lives, so the stream stays open.
                    return null;
                }

                //文字列をバイト配列に変換
                byte[] bytes = System.Convert.FromBase64String(bitmapString);

                //MemoryStreamオブジェクトに変換
                MemoryStream ms = new MemoryStream(bytes);

                //ビットマップに変換
                return new Bitmap(ms);
            }
            else
                //文字列が設定されていない場合
                return null;

        }

    }
}
