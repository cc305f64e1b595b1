namespace ZenveNo.GeneralHardware.ABRIS
{
    /// <summary>
    /// The probe transducers, by the numbers they have in TransducerType.
    /// </summary>
    public enum TransducerTypeIA
    {
        IoP = 50,
        IoWP_Probe = 51,
    }
}
