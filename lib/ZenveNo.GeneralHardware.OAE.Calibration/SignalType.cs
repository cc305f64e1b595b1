namespace ZenveNo.GeneralHardware.OAE.Calibration
{
    /// <summary>
    /// The signals of the DPOAE calibration.
    /// </summary>
    public enum SignalType
    {
        None,
        Tone,
    }
}
