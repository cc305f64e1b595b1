namespace ZenveNo.GeneralHardware
{
    /// <summary>
    /// Event codes that the device sends on its command channel.
    /// </summary>
    public enum StandardCommunicationEvents : ushort
    {
        TympometerData = 0x1418,
    }
}
