namespace ZenveNo.GeneralHardware
{
    /// <summary>
    /// The device reported an error.
    /// </summary>
    public class HardwareErrorException : GeneralHardwareException
    {
        public HardwareErrorException(string message)
            : base(message)
        {
        }
    }
}
