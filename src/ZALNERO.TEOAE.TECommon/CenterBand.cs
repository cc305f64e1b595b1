namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// The standard centre frequency bands, named by their centre in Hz.
    /// </summary>
    public enum CenterBand
    {
        _1000 = 1000,
        _1500 = 1500,
        _2000 = 2000,
        _3000 = 3000,
        _4000 = 4000
    }
}
