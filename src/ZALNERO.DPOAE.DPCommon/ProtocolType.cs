namespace ZALNERO.DPOAE.DPCommon
{
    public delegate void GeneralValueHandler(object sender, object value);

    /// <summary>
    /// Protocol type for stop and stability criteria
    /// </summary>
    public enum ProtocolType
    {
        /// <summary>
        /// Undefined is -1 so that 0 is never a valid protocol.
        /// </summary>
        Undefined = -1,
        Custom = 1,
        ANSI_3_22_1993 = 2,
        ANSI_3_22_2003 = 3,
        IEC_60118_7_1983 = 4,
        IEC_60118_7_2005 = 5,
    }
}
