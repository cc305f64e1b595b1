namespace ZenveNo.GeneralHardware.HardwareCalibration
{
    /// <summary>
    /// An input of the device, reached without calibration.
    /// </summary>
    public enum DirectInputTransducer
    {
    }
}
