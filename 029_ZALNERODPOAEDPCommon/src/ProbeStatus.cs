namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// Status of the otoacoustic probe
    /// </summary>
    public enum ProbeStatus
    {
        Undefined = 0,
        Open = 1,
        Blocked = 2,
        Leaking = 3,
        InEar = 4,
        /// <summary>
        /// Value 5 stays reserved so stored statuses keep their meaning.
        /// </summary>
        EarWax = 5, // No longer used
        NoProbe = 6,
    }
}
