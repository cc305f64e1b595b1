namespace ZenveNo.GeneralHardware
{
    /// <summary>
    /// How the hardware is reached.
    /// </summary>
    public enum ConnectionType
    {
        None,
        Usb,
        Bluetooth,
        Simulated,
    }
}
