namespace ZALNERO.HIT.HITCommon
{
    /// <summary>
    /// Where the stimulus goes: the loudspeaker (levels in dB SPL) or the telecoil field (levels
    /// in tenths of mA/m).
    /// </summary>
    public enum SignalOutputTypes
    {
        dBSPL = 0,
        mAm = 1
    }
}
