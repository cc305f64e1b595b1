namespace ZenveNo.GeneralHardware.ABRIS
{
    /// <summary>
    /// The transducers of an ABRIS test; the probes have the numbers of TransducerTypeIA.
    /// </summary>
    public enum TransducerType
    {
        None = 0,
        TDH39 = 1,
        CIR55 = 2,
        EarTone3A = 3,
        EarCupSanibel = 4,
        DD45 = 5,
        Other = 6,
        Probe = 50,
    }
}
