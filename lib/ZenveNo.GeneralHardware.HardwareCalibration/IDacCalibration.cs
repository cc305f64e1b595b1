namespace ZenveNo.GeneralHardware.HardwareCalibration
{
    /// <summary>
    /// Calibration of the offset of the DAC.
    /// </summary>
    public interface IDacCalibration : IMeasurement
    {
        short DacOffset { get; set; }
    }
}
