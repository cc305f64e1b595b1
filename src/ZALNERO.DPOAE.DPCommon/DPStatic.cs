/*
 * Holds application-wide static helpers: a settable suite name from which the message-box caption
 * is built, an ordered palette of eight colors for overlaying several measurements in one chart,
 * and a culture-independent formatter that prints a number with a fixed count of decimals.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;

namespace ZALNERO.DPOAE.DPCommon
{
    public class DPStatic
    {
        public static string SuiteName { get; set; }

        public static string MessageCaption 
        {
            get { return SuiteName + " - DPOAE"; }
        }

        /// <summary>
        /// Colors to use with many selected measurements displayed in the same chart
        /// </summary>
        private static readonly Color ChartHistory1 = Color.FromArgb(102, 102, 102); // 666666
        private static readonly Color ChartHistory2 = Color.FromArgb(102, 194, 165); // 66c2a5
        private static readonly Color ChartHistory3 = Color.FromArgb(231, 138, 195); // e78ac3
        private static readonly Color ChartHistory4 = Color.FromArgb(122, 0, 122); // purple
        private static readonly Color ChartHistory5 = Color.FromArgb(252, 141, 98); // fc8d62
        private static readonly Color ChartHistory6 = Color.FromArgb(166, 216, 84); // a6d854
        private static readonly Color ChartHistory7 = Color.FromArgb(141, 160, 203); // 8da0cb
        private static readonly Color ChartHistory8 = Color.FromArgb(204, 51, 255); // cc33ff

        /// <summary>
        /// Holds exactly eight colors in the order declared above, so valid indices run from 0 to
        /// 7.
        /// </summary>
        public static List<Color> overlayColors = new List<Color>()
        {
            ChartHistory1,
            ChartHistory2,
            ChartHistory3,
            ChartHistory4,
            ChartHistory5,
            ChartHistory6,
            ChartHistory7,
            ChartHistory8
        };

        public static string ToString(double val, int decimals)
        {
            // Rounds to one digit more than will be shown and lets the format round the rest; for
            // example 3.14159 with 2 decimals becomes 3.142 here and prints as 3.14.
            val = Math.Round(val, decimals + 1);
            string format = "{0:0.0";
            for (int i = 1; i < decimals; i++)
                format += "0";
            format += "}";
            // Zero decimals needs its own pattern because the pattern above always starts with one
            // fractional digit; the invariant culture keeps a dot as separator whatever the system
            // locale is.
            if (decimals == 0)
                format = "{0:0}";

            return String.Format(CultureInfo.InvariantCulture, format, val);
        }
    }
}
