namespace ZenveNo.GeneralHardware.Audiometer
{
    /// <summary>
    /// Where a monitor output of the device plays.
    /// </summary>
    public enum MonitorOutput
    {
    }
}
