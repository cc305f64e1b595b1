using System;
using System.Globalization;

namespace Extensions
{
    /// <summary>
    /// Invariant-culture formatting of a double with a fixed number of decimals.
    /// </summary>
    public static class DoubleExtension
    {
        /// <summary>
        /// Rounds one digit past the target first and lets the format do the final rounding, so
        /// 1.2349 with 2 decimals gives "1.24"; decimals 0 gives a whole number.
        /// </summary>
        public static string ToString(this double val, int decimals)
        {
            val = Math.Round(val, decimals + 1);
            string format = "{0:0.0";
            if (decimals == 0)
                format = "{0:0}";
            else
            {
                for (int i = 1; i < decimals; i++)
                    format += "0";
                format += "}";
            }
            return String.Format(CultureInfo.InvariantCulture, format, val);
        }
    }
}
