namespace ZenveNo.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The impedance outputs.
    /// </summary>
    public enum OutputTransducer
    {
        Undefined,
        Probe,
        ContraPhone,
    }
}
