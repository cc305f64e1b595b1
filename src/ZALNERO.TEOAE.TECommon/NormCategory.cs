using System;
using System.Linq;

namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// Subsets to examine normative data from a different slice.
    /// 
    /// </summary>
    [Flags]
    public enum NormCategory
    {
        /// <summary>None</summary>
        None = 0x0,

        /// <summary>Adult males</summary>
        Male = 0x1,

        /// <summary>Adult females</summary>
        Female = 0x2,

        /// <summary>newborns</summary>
        Newborn = 0x4,

        /// <summary>
        /// Bitwise OR of Male, Female and Newborn (1 | 2 | 4 = 7); keep it in step if a category is
        /// added.
        /// </summary>
        All = 7
    }
}
