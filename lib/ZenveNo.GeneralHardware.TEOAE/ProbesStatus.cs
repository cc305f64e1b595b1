namespace ZenveNo.GeneralHardware.TEOAE
{
    /// <summary>
    /// The state of the probe reported during a TEOAE test.
    /// </summary>
    public enum ProbesStatus
    {
        HasNotCheckedStatus,
        NoError,
        ProbeNotInserted,
        ProbeNotCalibrated,
    }
}
