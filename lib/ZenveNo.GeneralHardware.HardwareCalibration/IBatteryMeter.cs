namespace ZenveNo.GeneralHardware.HardwareCalibration
{
    /// <summary>
    /// Programs the battery meter.
    /// </summary>
    public interface IBatteryMeter
    {
        void Program();
    }
}
