namespace ZALNERO.HIT.HITCommon
{
    /// <summary>
    /// The standard a protocol follows; it decides the default levels, reference frequencies and
    /// limits of new test setups.
    /// </summary>
    public enum ProtocolType
    {
        MANUFACTURING = 0,
        IEC1983 = 1,
        ANSI_S3_21_2004 = 2,
        IEC805_Ed_2 = 3,
        IEC60318_1_Ed_1 = 4
    }
}
