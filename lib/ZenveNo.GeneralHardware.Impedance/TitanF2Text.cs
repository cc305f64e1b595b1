namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// The text on the second function key.
    /// </summary>
    public enum TitanF2Text
    {
    }
}
