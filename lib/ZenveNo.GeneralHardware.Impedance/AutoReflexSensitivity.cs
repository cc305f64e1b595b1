namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// How small a change the automatic reflex search takes for a reflex.
    /// </summary>
    public enum AutoReflexSensitivity
    {
        AutoReflexDefault,
        Sensitivity20,
        Maximum,
    }
}
