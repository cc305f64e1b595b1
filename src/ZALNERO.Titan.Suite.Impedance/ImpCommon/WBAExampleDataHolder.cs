/*
 * Serves fixed example absorbance curves, one per middle ear condition, together with the colour
 * and the long and short label each is drawn in. Three static dictionaries keyed by
 * WBAExampleCondition hold the values, colours and names, and the methods only look them up, so
 * the single instance carries no state of its own and every answer stays the same for the life of
 * the process. Curve values are paired by index with WBTympNormDataHolder.Frequencies, so both
 * tables must keep the same order and no curve may be longer than that array.
 */
using System.Collections.Generic;
using System.Drawing;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpCommon
{
    /// <summary>
    /// Typical wideband absorbance curves of middle ear conditions, shown as examples beside a
    /// measured absorbance. A plain built-in table: points x = frequency in Hz (the 1/3-octave
    /// frequencies of WBTympNormDataHolder), y = absorbance 0..1. The curves are illustrative
    /// shapes, not measured data.
    /// </summary>
    public class WBAExampleDataHolder
    {
        private static WBAExampleDataHolder instance;
        private static readonly object instanceLock = new object();

        /// <summary>
        /// Sixteen values per curve, one per entry of WBTympNormDataHolder.Frequencies in the same
        /// order: the first belongs to 250 Hz, the last to 8000 Hz. NoExample has no entry here,
        /// which is how GetExampleData yields an empty list for it.
        /// </summary>
        private static readonly Dictionary<WBAExampleCondition, double[]> curves = new Dictionary<WBAExampleCondition, double[]>
        {
            { WBAExampleCondition.NormalMiddleEar,           new double[] { 0.08, 0.11, 0.15, 0.20, 0.27, 0.35, 0.45, 0.55, 0.65, 0.72, 0.75, 0.74, 0.68, 0.55, 0.40, 0.30 } },
            { WBAExampleCondition.MiddleEarEffusion,         new double[] { 0.04, 0.05, 0.06, 0.07, 0.08, 0.10, 0.12, 0.14, 0.17, 0.20, 0.23, 0.25, 0.24, 0.20, 0.15, 0.12 } },
            { WBAExampleCondition.NegativeMiddleEarPressure, new double[] { 0.03, 0.05, 0.07, 0.10, 0.14, 0.20, 0.28, 0.38, 0.50, 0.62, 0.70, 0.72, 0.66, 0.52, 0.38, 0.28 } },
            { WBAExampleCondition.OssicularDiscontinuity,    new double[] { 0.15, 0.25, 0.40, 0.60, 0.85, 0.90, 0.70, 0.55, 0.55, 0.60, 0.65, 0.66, 0.60, 0.50, 0.38, 0.28 } },
            { WBAExampleCondition.Perforation,               new double[] { 0.45, 0.55, 0.62, 0.60, 0.50, 0.45, 0.50, 0.55, 0.60, 0.62, 0.62, 0.60, 0.55, 0.45, 0.35, 0.28 } },
            { WBAExampleCondition.Otosclerosis,              new double[] { 0.04, 0.06, 0.08, 0.11, 0.15, 0.22, 0.32, 0.45, 0.58, 0.68, 0.72, 0.72, 0.66, 0.54, 0.40, 0.30 } },
            { WBAExampleCondition.LooseProbeFit,             new double[] { 0.55, 0.48, 0.40, 0.34, 0.32, 0.35, 0.42, 0.50, 0.60, 0.68, 0.72, 0.72, 0.66, 0.54, 0.40, 0.30 } },
            { WBAExampleCondition.BlockedCanalOrProbe,       new double[] { 0.02, 0.02, 0.03, 0.03, 0.04, 0.04, 0.05, 0.05, 0.06, 0.06, 0.07, 0.07, 0.08, 0.08, 0.08, 0.08 } },
        };

        /// <summary>
        /// NoExample has no colour entry, so ExampleColor falls back to black for it and for any
        /// condition that is in the enum but not in this table.
        /// </summary>
        private static readonly Dictionary<WBAExampleCondition, Color> colors = new Dictionary<WBAExampleCondition, Color>
        {
            { WBAExampleCondition.NormalMiddleEar, Color.Green },
            { WBAExampleCondition.MiddleEarEffusion, Color.SaddleBrown },
            { WBAExampleCondition.NegativeMiddleEarPressure, Color.DarkOrange },
            { WBAExampleCondition.OssicularDiscontinuity, Color.Purple },
            { WBAExampleCondition.Perforation, Color.DeepPink },
            { WBAExampleCondition.Otosclerosis, Color.Teal },
            { WBAExampleCondition.LooseProbeFit, Color.Olive },
            { WBAExampleCondition.BlockedCanalOrProbe, Color.DimGray },
        };

        /// <summary>
        /// Each entry is a pair of long name and short name; index 0 feeds ExampleName and index 1
        /// feeds ExampleNameShort, so every array needs two elements. Unlike the other two tables,
        /// this one has an entry for NoExample.
        /// </summary>
        private static readonly Dictionary<WBAExampleCondition, string[]> names = new Dictionary<WBAExampleCondition, string[]>
        {
            { WBAExampleCondition.NoExample, new[] { "", "" } },
            { WBAExampleCondition.NormalMiddleEar, new[] { "Normal middle ear", "Normal" } },
            { WBAExampleCondition.MiddleEarEffusion, new[] { "Middle ear effusion", "Effusion" } },
            { WBAExampleCondition.NegativeMiddleEarPressure, new[] { "Negative middle ear pressure", "Neg. pressure" } },
            { WBAExampleCondition.OssicularDiscontinuity, new[] { "Ossicular discontinuity", "Discontinuity" } },
            { WBAExampleCondition.Perforation, new[] { "Tympanic membrane perforation", "Perforation" } },
            { WBAExampleCondition.Otosclerosis, new[] { "Otosclerosis", "Otosclerosis" } },
            { WBAExampleCondition.LooseProbeFit, new[] { "Loose probe fit", "Loose fit" } },
            { WBAExampleCondition.BlockedCanalOrProbe, new[] { "Blocked ear canal or probe", "Blocked" } },
        };

        private WBAExampleDataHolder()
        {
        }

        /// <summary>
        /// The lock is taken on every call, not only on first use, so concurrent first calls still
        /// create just one instance.
        /// </summary>
        public static WBAExampleDataHolder Instance()
        {
            lock (instanceLock)
            {
                if (instance == null)
                    instance = new WBAExampleDataHolder();
                return instance;
            }
        }

        /// <summary>
        /// The example curve of the condition; a new list on each call, empty for NoExample.
        /// </summary>
        public List<XYPoint> GetExampleData(WBAExampleCondition condition)
        {
            List<XYPoint> list = new List<XYPoint>();
            double[] values;
            // A condition without a curve skips the loop, and the caller gets an empty, non-null
            // list.
            if (curves.TryGetValue(condition, out values))
            {
                // i indexes both arrays: a curve with more than 16 values would throw
                // IndexOutOfRangeException at Frequencies[i], and one with fewer just gives fewer
                // points. Example: the NormalMiddleEar value at i = 6 becomes the point (1000,
                // 0.45).
                for (int i = 0; i < values.Length; i++)
                    list.Add(new XYPoint(WBTympNormDataHolder.Frequencies[i], values[i]));
            }
            return list;
        }

        /// <summary>
        /// The colour the example curve is drawn in; black for NoExample.
        /// </summary>
        public Color ExampleColor(WBAExampleCondition condition)
        {
            Color color;
            return colors.TryGetValue(condition, out color) ? color : Color.Black;
        }

        public string ExampleName(WBAExampleCondition condition)
        {
            string[] n;
            // A condition missing from names falls back to its enum identifier instead of
            // throwing.
            return names.TryGetValue(condition, out n) ? n[0] : condition.ToString();
        }

        public string ExampleNameShort(WBAExampleCondition condition)
        {
            string[] n;
            // Same fallback as ExampleName, reading the short label at index 1.
            return names.TryGetValue(condition, out n) ? n[1] : condition.ToString();
        }
    }
}
