namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// The text on the first function key.
    /// </summary>
    public enum TitanF1Text
    {
    }
}
