namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The device's calibration data: calibration mode, reading and saving.
    /// </summary>
    public interface ICalibrationManager
    {
        void SetCalibrationMode(bool calibrationModeOn);

        void Reload();

        void Save();

        /// <summary>
        /// The parts whose calibration could not be saved by the last Save.
        /// </summary>
        ErrorCodeSave ErrorCodeSave { get; set; }
    }
}
