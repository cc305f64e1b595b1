namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>The type of subset norm data.</summary>
    public enum NormDataSettings
    {
        /// <summary>Norms are off</summary>
        Off = 0,

        /// <summary>1 percentile</summary>
        _1Perc = 1,

        /// <summary>5 percentile</summary>
        _5Perc = 2,

        /// <summary>10 percentile</summary>
        _10Perc = 3,

        /// <summary>90 percentile</summary>
        _90Perc = 4,

        /// <summary>95 percentile</summary>
        _95Perc = 5,

        /// <summary>99 percentile</summary>
        _99Perc = 6,
    }
}
