namespace ZenveNo.GeneralHardware.Audiometer
{
    /// <summary>
    /// Which channels are routed to a monitor output.
    /// </summary>
    public enum MonitorRouting
    {
        Off,
        Both,
        Left,
        Right,
    }
}
