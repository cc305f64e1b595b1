namespace ZenveNo.PelviLio
{
    /// <summary>
    /// Linear or decade (log10) mapping of an axis.
    /// </summary>
    internal enum ScaleType
    {
        Normal,
        Logaritmic
    }
}
