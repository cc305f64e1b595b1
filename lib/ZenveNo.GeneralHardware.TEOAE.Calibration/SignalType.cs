namespace ZenveNo.GeneralHardware.TEOAE.Calibration
{
    /// <summary>
    /// The signals of the TEOAE calibration.
    /// </summary>
    public enum SignalType
    {
        ReferenceMeasurement,
        Offset,
        White,
    }
}
