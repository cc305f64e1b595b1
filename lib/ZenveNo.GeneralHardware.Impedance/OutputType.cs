namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// The output of a reflex stimulus.
    /// </summary>
    public enum OutputType
    {
        Probe,
        ShoulderBox,
    }
}
