namespace ZenveNo.GeneralHardware
{
    /// <summary>
    /// The hardware is not connected.
    /// </summary>
    public class HardwareNotConnectedException : GeneralHardwareException
    {
        public HardwareNotConnectedException()
            : base("The hardware is not connected.")
        {
        }
    }
}
