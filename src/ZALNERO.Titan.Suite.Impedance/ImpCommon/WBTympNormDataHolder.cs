using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpCommon
{
    /// <summary>
    /// The normative range of wideband absorbance (lower and upper limit per frequency) drawn
    /// behind the absorbance curves. One table for infants (up to 24 months) and one for older
    /// clients; the narrow range is the 10th to 90th percentile, the wide range the 5th to 95th.
    /// The values are a plain built-in table (points x = frequency in Hz, y = absorbance 0..1);
    /// they are illustrative, not clinical norms.
    /// </summary>
    public class WBTympNormDataHolder
    {
        private static WBTympNormDataHolder instance;
        private static readonly object instanceLock = new object();

        /// <summary>
        /// The 1/3-octave frequencies (Hz) of the tables.
        /// </summary>
        public static readonly double[] Frequencies =
        {
            250, 315, 400, 500, 630, 800, 1000, 1250, 1600, 2000, 2500, 3150, 4000, 5000, 6300, 8000
        };

        private static readonly double[] adultLow =
        {
            0.03, 0.04, 0.06, 0.09, 0.13, 0.18, 0.26, 0.35, 0.45, 0.52, 0.55, 0.52, 0.42, 0.28, 0.15, 0.08
        };

        private static readonly double[] adultHigh =
        {
            0.18, 0.23, 0.30, 0.38, 0.47, 0.57, 0.68, 0.78, 0.86, 0.91, 0.93, 0.93, 0.90, 0.82, 0.70, 0.60
        };

        private static readonly double[] infantLow =
        {
            0.05, 0.07, 0.10, 0.14, 0.20, 0.27, 0.34, 0.40, 0.44, 0.45, 0.43, 0.38, 0.32, 0.25, 0.18, 0.12
        };

        private static readonly double[] infantHigh =
        {
            0.40, 0.48, 0.56, 0.65, 0.74, 0.82, 0.88, 0.92, 0.94, 0.94, 0.93, 0.90, 0.86, 0.78, 0.68, 0.58
        };

        /// <summary>
        /// How far the wide range reaches beyond the narrow one.
        /// </summary>
        private const double WideMargin = 0.05;

        private WBTympNormDataHolder()
        {
        }

        public static WBTympNormDataHolder Instance()
        {
            lock (instanceLock)
            {
                if (instance == null)
                    instance = new WBTympNormDataHolder();
                return instance;
            }
        }

        /// <summary>
        /// True for the age groups that use the infant table.
        /// </summary>
        public static bool IsInfant(AgeCategory age)
        {
            return age == AgeCategory.Neonate0m3m || age == AgeCategory.Young3m6m || age == AgeCategory.Infant7m24m;
        }

        /// <summary>
        /// The lower limit of the normative range; a new list on each call.
        /// </summary>
        public List<XYPoint> GetNormDataLowList(AgeCategory age, WBANormDataRange range)
        {
            double[] values = IsInfant(age) ? infantLow : adultLow;
            double margin = range == WBANormDataRange.Wide ? -WideMargin : 0.0;
            return ToPoints(values, margin);
        }

        /// <summary>
        /// The upper limit of the normative range; a new list on each call.
        /// </summary>
        public List<XYPoint> GetNormDataHighList(AgeCategory age, WBANormDataRange range)
        {
            double[] values = IsInfant(age) ? infantHigh : adultHigh;
            double margin = range == WBANormDataRange.Wide ? WideMargin : 0.0;
            return ToPoints(values, margin);
        }

        private static List<XYPoint> ToPoints(double[] values, double margin)
        {
            List<XYPoint> list = new List<XYPoint>(values.Length);
            for (int i = 0; i < values.Length; i++)
            {
                double y = values[i] + margin;
                if (y < 0.0) y = 0.0;
                if (y > 1.0) y = 1.0;
                list.Add(new XYPoint(Frequencies[i], y));
            }
            return list;
        }
    }
}
