namespace ZenveNo.GeneralHardware.TEOAE
{
    /// <summary>
    /// The masking signal of a TEOAE test.
    /// </summary>
    public enum MaskingSignal
    {
    }
}
