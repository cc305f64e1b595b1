namespace ZenveNo.GeneralHardware
{
    /// <summary>
    /// The program that the device's signal processor is booted with (IBoot).
    /// </summary>
    public enum MeasurementGroup
    {
        Memo,
        MS,
        OAE,
        TEOAE,
        External,
    }
}
