namespace ZenveNo.GeneralHardware.HardwareCalibration
{
    /// <summary>
    /// Calibration of the talk-back input.
    /// </summary>
    public interface ITalkBackCalibration : IMeasurement
    {
        int Level { get; set; }

        short Offset { get; set; }

        short Thd { get; set; }

        float Gain { get; set; }
    }
}
