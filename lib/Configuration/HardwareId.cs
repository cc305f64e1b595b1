namespace Configuration
{
    /// <summary>
    /// The device a suite product runs on. None is the suite's own device.
    /// </summary>
    public enum HardwareId
    {
        None = 0,
        Partner64,
        Partner68
    }
}
