namespace ZenveNo.GeneralHardware.Audiometer.Calibration
{
    /// <summary>
    /// Whether the calibration levels are given in HL or in SPL.
    /// </summary>
    public enum LevelMode
    {
        Hl,
        Spl,
    }
}
