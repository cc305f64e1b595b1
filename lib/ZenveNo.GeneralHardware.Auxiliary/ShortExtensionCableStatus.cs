namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// Whether the short extension cable is connected, as the device reports it.
    /// </summary>
    public enum ShortExtensionCableStatus : short
    {
        Absent = 0,
    }
}
