namespace ZenveNo.GeneralHardware.Common
{
    /// <summary>
    /// The transducers the device knows, across its outputs.
    /// </summary>
    public enum TransducerType
    {
        None,
        Probe,
        IowaProbe,
        TDH39,
        TDH39T,
        CIR55,
        EarTone3A,
        EarTone5A,
        HDA200,
        HDA280,
        EarCupSanibel,
        DD45,
    }
}
