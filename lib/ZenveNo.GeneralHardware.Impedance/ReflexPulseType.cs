namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// The shape of the reflex stimulus.
    /// </summary>
    public enum ReflexPulseType
    {
        Step,
    }
}
