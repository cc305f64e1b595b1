namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// A group of diodes set together by a bit pattern (bit n: diode n on).
    /// </summary>
    public interface ILedGroup
    {
    }
}
