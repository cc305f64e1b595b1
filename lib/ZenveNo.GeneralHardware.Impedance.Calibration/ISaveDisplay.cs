namespace ZenveNo.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// Saves the device's screen.
    /// </summary>
    public interface ISaveDisplay
    {
        void Save();
    }
}
