namespace ZenveNo.GeneralHardware
{
    /// <summary>
    /// Another measurement is running on the hardware.
    /// </summary>
    public class MeasurementRunningException : GeneralHardwareException
    {
        public MeasurementRunningException()
            : base("Another measurement is running.")
        {
        }
    }
}
