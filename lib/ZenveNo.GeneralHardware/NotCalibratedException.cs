namespace ZenveNo.GeneralHardware
{
    /// <summary>
    /// The output has no calibration (or maximum) for the signal asked for.
    /// </summary>
    public class NotCalibratedException : GeneralHardwareException
    {
        public NotCalibratedException(string message)
            : base(message)
        {
        }
    }
}
