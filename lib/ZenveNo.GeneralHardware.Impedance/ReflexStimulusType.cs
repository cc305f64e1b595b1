namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// The kind of reflex stimulus.
    /// </summary>
    public enum ReflexStimulusType
    {
    }
}
