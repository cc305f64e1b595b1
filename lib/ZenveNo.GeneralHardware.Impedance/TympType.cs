namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// The kind of pressure sweep.
    /// </summary>
    public enum TympType
    {
        Tympanometry = 0,
        Reversed = 1,
        ETFNonPerforated = 2,
    }
}
