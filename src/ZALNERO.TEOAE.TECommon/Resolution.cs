namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// Enumerates resolution values.
    /// </summary>
    public enum Resolution
    {
        /// <summary>1 averages</summary>
        _1 = 1,

        /// <summary>2 averages</summary>
        _2 = 2,

        /// <summary>3 averages</summary>
        _3 = 3,

        /// <summary>6 averages</summary>
        _6 = 6,

        /// <summary>12 averages</summary>
        _12 = 12,

        /// <summary>24 averages</summary>
        _24 = 24,
    }
}
