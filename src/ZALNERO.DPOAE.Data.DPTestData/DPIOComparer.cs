using System.Collections.Generic;

namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// The dpio comparer.
    /// </summary>
    public class DPIOComparer : IComparer<DPTestLine>
    {
        /// <summary>
        /// The compare.
        /// </summary>
        /// <param name="x">
        /// The x.
        /// </param>
        /// <param name="y">
        /// The y.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        public int Compare(DPTestLine x, DPTestLine y)
        {
            { // Test for nulls, sorts nulls to the front
                // A null line sorts before any other line, and two nulls compare equal.
                if (x == null)
                {
                    if (y == null)
                    {
                        // Both could be null, they're equal
                        return 0;
                    }

                    return -1;
                }

                if (y == null)
                {
                    return 1;
                }
            }

            { // Both are not null, sort them so that the L1 are coherent.
                // Lines are grouped by L1 first; only lines with the same L1 go on to
                // DPTestLine.CompareTo.
                var compareL1 = x.L1.CompareTo(y.L1);

                if (compareL1 != 0)
                {
                    return compareL1;
                }
            }

            // CompareTo never returns 0 when FrequencyGuid and LevelGuid are both empty, so such
            // lines never compare equal here.
            return x.CompareTo(y);
        }
    }
}
