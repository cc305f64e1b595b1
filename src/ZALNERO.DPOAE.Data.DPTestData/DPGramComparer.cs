using System.Collections.Generic;

namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// The dp gram comparer.
    /// </summary>
    public class DPGramComparer : IComparer<DPTestLine>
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

                // Lines are ordered by F2 first; equal F2 falls through to CompareTo, which
                // compares F2 again when FrequencyGuid is set.
                var compareF2 = x.F2.CompareTo(y.F2);
                if (compareF2 != 0)
                {
                    return compareF2;
                }
            }

            return x.CompareTo(y);
        }
    }
}
