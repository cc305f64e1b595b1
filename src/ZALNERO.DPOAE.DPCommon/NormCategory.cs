using System;

namespace ZALNERO.DPOAE.DPCommon
{
    [Flags]
    public enum NormCategory
    {
        /// <summary>
        /// Bits combine; All is the union of the three and must be updated when a category is
        /// added.
        /// </summary>
        None = 0,
        Male = 1,
        Female = 2,
        Newborn = 4,
        /// <summary>
        /// This must always be last!
        /// </summary>
        All = 1 + 2 + 4,
    }

    public delegate void NormDataHandler(object sender, NormCategory category);
}
