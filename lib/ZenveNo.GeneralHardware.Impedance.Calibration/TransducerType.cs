namespace ZenveNo.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The transducers on the impedance outputs.
    /// </summary>
    public enum TransducerType
    {
        Unknown,
        Undefined,
        Probe,
        IowaProbe,
        Tdh39,
        Cir55,
        EarTone3A,
        EarTone5A,
        Hda200,
        Hda280,
        Dd45,
        Emulator,
    }
}
