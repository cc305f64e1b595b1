namespace ZenveNo.GeneralHardware.Audiometer.Calibration
{
    /// <summary>
    /// Which free-field values of the standard are meant.
    /// </summary>
    public enum FreeFieldMode
    {
        Normal,
        Speaker,
    }
}
