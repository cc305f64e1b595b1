namespace ZenveNo.GeneralHardware.HardwareCalibration
{
    /// <summary>
    /// An output of the device, reached without calibration.
    /// </summary>
    public enum DirectOutputTransducer
    {
    }
}
