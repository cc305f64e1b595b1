namespace ZenveNo.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// The age group of the client, which the wide band norms depend on.
    /// </summary>
    public enum Age
    {
        Adult,
        Child,
        Age0To2,
        Age2Up,
        GreaterThanSeven,
        LessThanOrEqualSeven,
    }
}
